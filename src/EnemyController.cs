/*
 * Runs one enemy through respawn, walking, shooting and death. SetCreateAttributes clears bDie to
 * start it. Update then steps the enemy along its direction and tests mouse clicks against its
 * colliders. A CheckPoint trigger stops the walk and starts a loop that drains player health.
 * Enough damage runs a death sequence that pays money, floats a label and sets bDie again.
 * Bullets, health, money and counters are read from and written to the MainGameController
 * singleton.
 */
using UnityEngine;
using System.Collections;

public class EnemyController : MonoBehaviour {
	/// <summary>
	/// Starts true, so Update does nothing until SetCreateAttributes clears it.
	/// </summary>
	public bool bDie=true;
	public Animator animator;
	public GameObject fire;	
	
	public GameObject text;
	bool stopCheckPoint;
	
	public StartDirection direction = StartDirection.MoveRight;
	Animator playerAnimator;
	
	public int life=100;
	
	/// <summary>
	/// Set when the death sequence begins, while bDie is set only when it ends. Between the two,
	/// hits are ignored and the shooting loop stops draining health.
	/// </summary>
	bool dead;
    public bool Die{
		get{return bDie;}
		set{bDie=value;}
		}
	
	// HeadShot
	Vector3 posObj;
	public GameObject bloodAction;
	bool isHeadShot=false;
	SpriteRenderer useTextRenderer;
	public Sprite[] spriteText=new Sprite[2];
	// Shoting
	public float shootDelayFirstTime=2;
	// Sound Shooting
	public AudioClip shootSound;	
	// Dead 
	public float deadYPosition=0.22f;
	
	void Awake(){
		posObj=this.transform.position;
	}
	// Use this for initialization
	void Start () {	
		playerAnimator = this.gameObject.GetComponent<Animator>();
		playerAnimator.SetBool("bRun",true);
		
		useTextRenderer=(SpriteRenderer)text.renderer;
	}
	
	// Update is called once per frame
	void Update () {
		if(bDie) return;
		if(MainGameController.instance.GameOver){
			fire.SetActive(false);
			playerAnimator.SetBool("bRun",false);
			playerAnimator.SetBool("bHappy",true);
			

		}
		// A held button also starts ShootEnemy each frame, but that coroutine acts only on the
		// frame of the press.
		if(Input.GetMouseButtonDown(0) || Input.GetMouseButton(0))
		{			
		StartCoroutine(ShootEnemy());
		}
		
		// Each frame starts a new RunLeft or RunRight coroutine that moves the enemy once, at 0.2
		// units per second in camera space. The trailing wait does not slow the movement.
		if(direction == StartDirection.MoveLeft){	
			StartCoroutine(RunLeft());
		}
		if(direction == StartDirection.MoveRight){
			StartCoroutine(RunRight());
		}
			
	}
	
	
	IEnumerator RunLeft(){
		if(direction == StartDirection.MoveLeft && !stopCheckPoint){
			transform.rotation = Quaternion.AngleAxis( 180, Vector3.up );
			text.transform.rotation = Quaternion.AngleAxis(0, Vector3.up);
			transform.Translate(Vector3.left*Time.deltaTime*0.2f,Camera.main.transform);
			yield return new WaitForSeconds(0.1f);			
		}
	}
	
	IEnumerator RunRight(){
		if(direction == StartDirection.MoveRight && ! stopCheckPoint){
			transform.rotation = Quaternion.AngleAxis( 0, Vector3.up );			
			transform.Translate(Vector3.right*Time.deltaTime*0.2f,Camera.main.transform);
			yield return new WaitForSeconds(0.1f);			
		}
	}
	
	void OnTriggerEnter2D(Collider2D incoming)
	{
		if(incoming.gameObject.tag == "CheckPoint"){
			playerAnimator.SetBool("bRun",false);
			StartCoroutine(ShootingHero(0.1f));
			stopCheckPoint = true;

			}
		

	}
	
	IEnumerator ShootingHero(float waitTime) {

		bool fActive=true;
		yield return new WaitForSeconds(this.shootDelayFirstTime);
		fire.SetActive(true);
		while(!bDie){
			if(dead){
				fire.SetActive(false);
				break;				
			}
			if(!MainGameController.instance.GameOver){
				float rntTime = Random.Range(0.5f,1.5f);
 				if(fActive){
					fire.SetActive(!fActive);
					fActive=false;
				}else
				{
					fire.SetActive(!fActive);
					fActive=true;
				}
				this.audio.PlayOneShot(shootSound);
				yield return new WaitForSeconds( rntTime );		
				
				if(!dead){
				// The integer Random.Range excludes its upper bound, so each shot removes 2 to 5
				// health, every 0.5 to 1.5 seconds.
				int rntHealthAttack = Random.Range(2,6);
				MainGameController.instance.PlayerHealth=MainGameController.instance.PlayerHealth-rntHealthAttack;
								
				}
			}else{
				// Game over ends the loop and sets bDie, which stops Update.
				fire.SetActive(false);
				bDie=true;
				break;			
			}	
		}
	}
	
	
	IEnumerator ShootEnemy(){
		if(MainGameController.instance.Bullet>0 && Input.GetMouseButtonDown(0)){		
		Vector2 mousePosition= Camera.main.ScreenToWorldPoint(Input.mousePosition);
		Collider2D hitCollider = Physics2D.OverlapPoint( mousePosition );
		
		Vector3 posBlood = this.transform.position;
		bool shootTarget=false;
		
		// The hit collider must have the same name as this enemy and is told apart by tag. A body
		// hit takes 20 of the 100 life, so five body hits kill. A head hit takes 101, so one
		// always kills.
		if (hitCollider != null && hitCollider.name==this.gameObject.name && !dead) {
			if(hitCollider.transform.tag=="EnemyBody"){
			life=life-20;
			shootTarget=true;
			isHeadShot=false;
			if(life<=0){ 
				StartCoroutine(ShowHeadShot(isHeadShot));	
				}
			}

			if(hitCollider.transform.tag=="EnemyHead"){
			life=life-101;			
			shootTarget=true;
			isHeadShot=true;			
			MainGameController.instance.HeadShot=MainGameController.instance.HeadShot+1;
			StartCoroutine(ShowHeadShot(isHeadShot));
			}
			

		}
		// Blood appears at the click point after 0.02 s, keeping the enemy's z, and is hidden 0.1
		// s later.
		yield return new WaitForSeconds( 0.02f );	
		if(shootTarget){
			
			bloodAction.SetActive(true);
			posBlood.x=mousePosition.x;
			posBlood.y=mousePosition.y;
			bloodAction.transform.position=posBlood;
		}		
			
		yield return new WaitForSeconds( 0.1f );	
		bloodAction.SetActive(false);
		}
	}
	
	IEnumerator ShowHeadShot(bool isHeadShot){
		dead=true;
		MainGameController.instance.CountEnemyDie++;
		fire.SetActive(false);
		animator=this.gameObject.GetComponent("Animator") as Animator;
		animator.SetBool("bDead",true);
		
		this.gameObject.transform.position= 
			new Vector3(this.gameObject.transform.position.x,
			            this.gameObject.transform.position.y-this.deadYPosition,
						this.gameObject.transform.position.z);
		
		if(isHeadShot){		
			// spriteText[1] is the head-shot label, worth 200 money; spriteText[0] is the
			// body-kill label, worth 100.
			useTextRenderer.sprite=spriteText[1];	
			MainGameController.instance.Money=MainGameController.instance.Money+200;
		}else
		{	
			useTextRenderer.sprite=spriteText[0];	
			MainGameController.instance.Money=MainGameController.instance.Money+100;			
		}
			
		text.SetActive(true);
	int cntTime=0;	
		Vector3 posText = text.transform.position;
		posText.x=this.gameObject.transform.position.x;
		// The label rises 0.1 units every 0.1 s for ten steps, one unit in total. The later y -= 1
		// returns it to its starting height.
		while(cntTime<10){
			posText.y+=0.1f;
			text.transform.position=posText;	
			cntTime++;
			yield return new WaitForSeconds( 0.1f );		
		}
		yield return new WaitForSeconds( 0.1f );
		posText.y-=1;
		text.transform.position=posText;
		text.SetActive(false);		
		yield return new WaitForSeconds(1);
		this.gameObject.SetActive(false);
		// Setting bDie last ends the ShootingHero loop and leaves Update idle.
		bDie=true;
		

	}
	
	public void SetCreateAttributes(){
		 isHeadShot=false;		
		text.SetActive(false);
	
		dead=false;
		bDie=false;
		stopCheckPoint=false;
		
		// posObj is captured in Awake. If its x and y are both zero, it is treated as unset and
		// replaced with the current position before the enemy moves back to it.
		if(posObj.x==0 && posObj.y==0){
			posObj=this.transform.position;
		}
		
		this.transform.position=posObj;
		this.gameObject.SetActive(true);
		animator=this.gameObject.GetComponent("Animator") as Animator;
		animator.SetBool("bDead",false);
		animator.SetBool("bRun",true);
		life=100;
	}
	
}
