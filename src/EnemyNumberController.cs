/*
 * Shows a number of one to three digits right-aligned across three sprite renderers. SetValue
 * starts a coroutine that parses each character as a digit and uses its value as an index into
 * sprites, hiding the unused slots on the left.
 */
using UnityEngine;
using System.Collections;

public class EnemyNumberController : MonoBehaviour {
	public SpriteRenderer  n0;
	public SpriteRenderer  n1;
	public SpriteRenderer n2;

	
	public Sprite[] sprites;
	
	public string valueText="100";
	
	// Use this for initialization
	void Awake () {
		this.n0.renderer.enabled=true;
		this.n1.renderer.enabled=true;
		this.n2.renderer.enabled=true;
	}
	
	public void Reset () {
		this.n0.renderer.enabled=true;
		this.n1.renderer.enabled=true;
		this.n2.renderer.enabled=true;
	}
	void Start () {
		this.n0.renderer.enabled=true;
		this.n1.renderer.enabled=true;
		this.n2.renderer.enabled=true;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void SetValue(string score){
		StartCoroutine( ShowNumber(score));
	}
	
	
	IEnumerator ShowNumber(string score){
		this.n0.renderer.enabled=true;
		this.n1.renderer.enabled=true;
		this.n2.renderer.enabled=true;	
		
		int length = score.Length;	
		// Each character must be a decimal digit, or Convert.ToByte throws.
		if(length==3){
			this.n0.renderer.enabled=true;
			this.n0.sprite = sprites[System.Convert.ToByte(string.Empty+score[0])];
			this.n1.renderer.enabled=true;
			this.n1.sprite = sprites[System.Convert.ToByte(string.Empty+score[1])];	
			this.n2.renderer.enabled=true;
			this.n2.sprite = sprites[System.Convert.ToByte(string.Empty+score[2])];	
		}
		// Two digits move into n1 and n2 and hide n0. For "42", n1 gets sprites[4] and n2 gets
		// sprites[2].
		if(length==2){
			this.n0.renderer.enabled=false;
			this.n1.renderer.enabled=true;
			this.n1.sprite = sprites[System.Convert.ToByte(string.Empty+score[0])];	
			this.n2.renderer.enabled=true;
			this.n2.sprite = sprites[System.Convert.ToByte(string.Empty+score[1])];
		}
		// One digit fills only n2. Any other length, including empty, leaves the previous sprites
		// visible.
		if(length==1){
			this.n0.renderer.enabled=false;
			this.n1.renderer.enabled=false;
			this.n2.renderer.enabled=true;
			this.n2.sprite = sprites[System.Convert.ToByte(string.Empty+score[0])];		
		}
		yield return null;
	}
}
