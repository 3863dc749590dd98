/*
 * Runs the main menu: each frame it raycasts the tapped or clicked screen point onto 2D colliders
 * and dispatches on the hit collider's name. Play moves from the level panel to the gun panel
 * through Next. A gun choice in BuyGun charges money and starts PlayingGame, which waits two
 * seconds and loads the scene for the chosen level. State is shared through PlayerPrefs: the
 * LV1–LV6 unlock flags, CurrentLevel, GunType and TotalMoney. Start must run first, since it
 * caches the button renderers that Update writes to.
 */
using UnityEngine;
using System.Collections;

public class MainMenuController : MonoBehaviour {

	/// <summary>
	/// Converts touch and mouse screen positions into world points for the 2D raycasts, so it must
	/// be the camera that renders the buttons.
	/// </summary>
	public Camera uiCamera;
	public GameObject BtnNext;
	public GameObject BtnPlay;
	public GameObject BtnExit;
	public GameObject BtnLevel1;
	public GameObject BtnLevel2;
	public GameObject BtnLevel3;
	public GameObject BtnLevel4;
	public GameObject BtnLevel5;
	public GameObject BtnLevel6;
	public GameObject LockLevel1;
	public GameObject LockLevel2;
	public GameObject LockLevel3;
	public GameObject LockLevel4;
	public GameObject LockLevel5;
	public GameObject LockLevel6;
	public GameObject LevelMenu;
	public GameObject GunMenu;
	public GameObject Gun1;
	public GameObject Gun2;
	public GameObject Gun3;
	public GameObject Gun4;
	public GameObject Gun5;
	public GameObject Gun6;
	public GameObject MoneyNotEnough;
	public GameObject LoadingGame;
	public MyMoneyController myMoney;
	
	/// <summary>
	/// Cached once in Start from the three button objects; Update swaps their sprites for press
	/// feedback.
	/// </summary>
	SpriteRenderer useBtnNextRenderer;
	SpriteRenderer useBtnPlayRenderer;
	SpriteRenderer useBtnExitRenderer;
	string hitObjName;
	/// <summary>
	/// Index 1 is the pressed look shown on touch down, and index 0 is the normal look restored on
	/// release or click.
	/// </summary>
	public Sprite[] spritesBtnNext = new Sprite[2];
	public Sprite[] spritesBtnPlay = new Sprite[2];
	public Sprite[] spritesBtnExit = new Sprite[2];
	public AudioClip clickSound;
	// Use this for initialization
	void Start () {
		// The casts require each button's renderer to be a SpriteRenderer; another renderer type
		// makes the cast throw.
		useBtnNextRenderer = (SpriteRenderer)BtnNext.renderer;
		useBtnPlayRenderer = (SpriteRenderer)BtnPlay.renderer;
		useBtnExitRenderer = (SpriteRenderer)BtnExit.renderer;
		// Runs before the panels are set, so the lock icons and CurrentLevel match the saved flags
		// as soon as the level panel appears.
		SetCurrentLevel();
		LevelMenu.SetActive(true);
		GunMenu.SetActive(false);
		MoneyNotEnough.SetActive(false);
		LoadingGame.SetActive(false);
	}

	/// <summary>
	/// Locks all six frames, then unlocks each one whose LVn flag is 1. Every match overwrites
	/// CurrentLevel, so it ends on the last unlocked level in order. LV1 defaults to 1, so level 1
	/// is unlocked unless saved otherwise. Example: LV2 = 1, LV3 = 0, LV4 = 1 gives CurrentLevel
	/// LV4, with frames 1, 2 and 4 unlocked.
	/// </summary>
	private void SetCurrentLevel(){
		LockLevel1.SetActive(true);
		LockLevel2.SetActive(true);
		LockLevel3.SetActive(true);
		LockLevel4.SetActive(true);
		LockLevel5.SetActive(true);
		LockLevel6.SetActive(true);
		// Every menu start sets the gun back to shortgun; only BuyGun with ids 2 to 6 writes
		// longgun.
		PlayerPrefs.SetString("GunType","shortgun");
		if(PlayerPrefs.GetInt("LV1",1) == 1){
			PlayerPrefs.SetString("CurrentLevel","LV1");
			LockLevel1.SetActive(false);
		}
		if(PlayerPrefs.GetInt("LV2",0) == 1){
			PlayerPrefs.SetString("CurrentLevel","LV2");
			LockLevel2.SetActive(false);
		}
		if(PlayerPrefs.GetInt("LV3",0) == 1){
			PlayerPrefs.SetString("CurrentLevel","LV3");
			LockLevel3.SetActive(false);
		}
		if(PlayerPrefs.GetInt("LV4",0) == 1){
			PlayerPrefs.SetString("CurrentLevel","LV4");
			LockLevel4.SetActive(false);
		}
		if(PlayerPrefs.GetInt("LV5",0) == 1){
			PlayerPrefs.SetString("CurrentLevel","LV5");
			LockLevel5.SetActive(false);
		}
		if(PlayerPrefs.GetInt("LV6",0) == 1){
			PlayerPrefs.SetString("CurrentLevel","LV6");
			LockLevel6.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Mobile players use the touch path with separate press and release phases; every other
		// platform, including the editor, uses the single-click mouse path below.
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WP8Player ){
			if(Input.touchCount > 0){
				// Each touch is handled on its own, so two fingers on two buttons both fire.
				for(int i = 0; i < Input.touchCount; i++) {
					Touch touch = Input.touches[i];
					// A press gives only feedback, the pressed sprite and the click sound; the
					// action waits for the release. Locked frames stay silent because they recheck
					// their LV flag.
					if(touch.phase == TouchPhase.Began) {
						// A zero direction makes the 2D raycast a point test that returns the
						// collider under the touched world point.
						RaycastHit2D hit = Physics2D.Raycast(uiCamera.ScreenToWorldPoint(touch.position), Vector2.zero);
						if(hit.collider!=null) {
							hitObjName = hit.collider.name;
							switch (hitObjName){
							case "BtnNext":
								useBtnNextRenderer.sprite = spritesBtnNext[1];
								audio.PlayOneShot(clickSound);
								break;
							case "BtnPlay":
								useBtnPlayRenderer.sprite = spritesBtnPlay[1];
								audio.PlayOneShot(clickSound);
								break;
							case "BtnExit":
								useBtnExitRenderer.sprite = spritesBtnExit[1];
								audio.PlayOneShot(clickSound);
								break;
							case "Frame1":
								audio.PlayOneShot(clickSound);
								break;
							case "Frame2":
								if(PlayerPrefs.GetInt("LV2",0) == 1){
									audio.PlayOneShot(clickSound);
								}
								break;
							case "Frame3":
								if(PlayerPrefs.GetInt("LV3",0) == 1){
									audio.PlayOneShot(clickSound);
								}
								break;
							case "Frame4":
								if(PlayerPrefs.GetInt("LV4",0) == 1){
									audio.PlayOneShot(clickSound);
								}
								break;
							case "Frame5":
								if(PlayerPrefs.GetInt("LV5",0) == 1){
									audio.PlayOneShot(clickSound);
								}
								break;
							case "Frame6":
								if(PlayerPrefs.GetInt("LV6",0) == 1){
									audio.PlayOneShot(clickSound);
								}
								break;
							case "Gun1":
								audio.PlayOneShot(clickSound);
								break;
							case "Gun2":
								audio.PlayOneShot(clickSound);
								break;
							case "Gun3":
								audio.PlayOneShot(clickSound);
								break;
							case "Gun4":
								audio.PlayOneShot(clickSound);
								break;
							case "Gun5":
								audio.PlayOneShot(clickSound);
								break;
							case "Gun6":
								audio.PlayOneShot(clickSound);
								break;
							}
						}
					} else if(touch.phase == TouchPhase.Ended) {
						// The release raycasts again at the lift position, so an action fires only
						// if the finger lifts over a button, whichever button that is.
						RaycastHit2D hit = Physics2D.Raycast(uiCamera.ScreenToWorldPoint(touch.position), Vector2.zero);
						if(hit.collider!=null) {
							hitObjName = hit.collider.name;
							switch (hitObjName){
							case "BtnNext":
								useBtnNextRenderer.sprite = spritesBtnNext[0];
								Next();
								break;
							case "BtnPlay":
								useBtnPlayRenderer.sprite = spritesBtnPlay[0];
								StartCoroutine(PlayingGame());
								break;
							case "BtnExit":
								useBtnExitRenderer.sprite = spritesBtnExit[0];
								ExitGame();
								break;
							// Frame1 skips the unlock check, so level 1 can be chosen even when
							// LV1 is saved as 0.
							case "Frame1":
								PlayerPrefs.SetString("CurrentLevel","LV1");
								Next();
								break;
							case "Frame2":
								if(PlayerPrefs.GetInt("LV2",0) == 1){
									PlayerPrefs.SetString("CurrentLevel","LV2");
									Next();
								}
								break;
							case "Frame3":
								if(PlayerPrefs.GetInt("LV3",0) == 1){
									PlayerPrefs.SetString("CurrentLevel","LV3");
									Next();
								}
								break;
							case "Frame4":
								if(PlayerPrefs.GetInt("LV4",0) == 1){
									PlayerPrefs.SetString("CurrentLevel","LV4");
									Next();
								}
								break;
							case "Frame5":
								if(PlayerPrefs.GetInt("LV5",0) == 1){
									PlayerPrefs.SetString("CurrentLevel","LV5");
									Next();
								}
								break;
							case "Frame6":
								if(PlayerPrefs.GetInt("LV6",0) == 1){
									PlayerPrefs.SetString("CurrentLevel","LV6");
									Next();
								}
								break;
							// Gun frames map to ids 1 to 6; BuyGun decides the price and whether
							// the game starts.
							case "Gun1":
								BuyGun(1);
								break;
							case "Gun2":
								BuyGun(2);
								break;
							case "Gun3":
								BuyGun(3);
								break;
							case "Gun4":
								BuyGun(4);
								break;
							case "Gun5":
								BuyGun(5);
								break;
							case "Gun6":
								BuyGun(6);
								break;
							}
						}
					}
				}
			}
		} else {
			// A click acts at button-down, so feedback and action happen together and the sprite
			// is set straight to its normal look. BtnExit plays no click sound on this path.
			if (Input.GetMouseButtonDown(0)){
				RaycastHit2D hit = Physics2D.Raycast(uiCamera.ScreenToWorldPoint(Input.mousePosition),Vector2.zero);
				if(hit.collider!=null){
					hitObjName = hit.collider.name;
					switch (hitObjName){
					case "BtnNext":
						useBtnNextRenderer.sprite = spritesBtnNext[0];
						audio.PlayOneShot(clickSound);
						Next();
						break;
					case "BtnPlay":
						useBtnPlayRenderer.sprite = spritesBtnPlay[0];
						audio.PlayOneShot(clickSound);
						StartCoroutine(PlayingGame());
						break;
					case "BtnExit":
						useBtnExitRenderer.sprite = spritesBtnExit[0];
						ExitGame();
						break;
					case "Frame1":
						PlayerPrefs.SetString("CurrentLevel","LV1");
						audio.PlayOneShot(clickSound);
						Next();
						break;
					case "Frame2":
						if(PlayerPrefs.GetInt("LV2",0) == 1){
							PlayerPrefs.SetString("CurrentLevel","LV2");
							audio.PlayOneShot(clickSound);
							Next();
						}
						break;
					case "Frame3":
						if(PlayerPrefs.GetInt("LV3",0) == 1){
							PlayerPrefs.SetString("CurrentLevel","LV3");
							audio.PlayOneShot(clickSound);
							Next();
						}
						break;
					case "Frame4":
						if(PlayerPrefs.GetInt("LV4",0) == 1){
							PlayerPrefs.SetString("CurrentLevel","LV4");
							audio.PlayOneShot(clickSound);
							Next();
						}
						break;
					case "Frame5":
						if(PlayerPrefs.GetInt("LV5",0) == 1){
							PlayerPrefs.SetString("CurrentLevel","LV5");
							audio.PlayOneShot(clickSound);
							Next();
						}
						break;
					case "Frame6":
						if(PlayerPrefs.GetInt("LV6",0) == 1){
							PlayerPrefs.SetString("CurrentLevel","LV6");
							audio.PlayOneShot(clickSound);
							Next();
						}
						break;
					case "Gun1":
						audio.PlayOneShot(clickSound);
						BuyGun(1);
						break;
					case "Gun2":
						audio.PlayOneShot(clickSound);
						BuyGun(2);
						break;
					case "Gun3":
						audio.PlayOneShot(clickSound);
						BuyGun(3);
						break;
					case "Gun4":
						audio.PlayOneShot(clickSound);
						BuyGun(4);
						break;
					case "Gun5":
						audio.PlayOneShot(clickSound);
						BuyGun(5);
						break;
					case "Gun6":
						audio.PlayOneShot(clickSound);
						BuyGun(6);
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Gun 1 is free and keeps shortgun; guns 2 to 6 cost 9000, 49000, 65000, 79000 and 94000 and
	/// all set longgun. With enough money the price is subtracted and PlayingGame starts; otherwise
	/// the not-enough notice shows and the menu stays. Example: TotalMoney 50000 choosing gun 3
	/// leaves 1000. Ids outside 1 to 6 do nothing.
	/// </summary>
	private void BuyGun(int gunId){
		// A missing TotalMoney key counts as 0, so on a fresh install only gun 1 can be chosen.
		int totalMoney = PlayerPrefs.GetInt("TotalMoney",0);
		if(gunId == 1){
			PlayerPrefs.SetString("GunType","shortgun");
			StartCoroutine(PlayingGame());
			return;
		}
		if(gunId == 2){
			if(totalMoney >= 9000){
				// Each purchase writes only TotalMoney and GunType, so the price is taken every
				// time this gun is chosen.
				PlayerPrefs.SetInt("TotalMoney",totalMoney-9000);
				PlayerPrefs.SetString("GunType","longgun");
				StartCoroutine(PlayingGame());
			} else {
				StartCoroutine(ShowMoneyNotEnough());
			}
			return;
		}
		if(gunId == 3){
			if(totalMoney >= 49000){
				PlayerPrefs.SetInt("TotalMoney",totalMoney-49000);
				PlayerPrefs.SetString("GunType","longgun");
				StartCoroutine(PlayingGame());
			} else {
				StartCoroutine(ShowMoneyNotEnough());
			}
			return;
		}
		if(gunId == 4){
			if(totalMoney >= 65000){
				PlayerPrefs.SetInt("TotalMoney",totalMoney-65000);
				PlayerPrefs.SetString("GunType","longgun");
				StartCoroutine(PlayingGame());
			} else {
				StartCoroutine(ShowMoneyNotEnough());
			}
			return;
		}
		if(gunId == 5){
			if(totalMoney >= 79000){
				PlayerPrefs.SetInt("TotalMoney",totalMoney-79000);
				PlayerPrefs.SetString("GunType","longgun");
				StartCoroutine(PlayingGame());
			} else {
				StartCoroutine(ShowMoneyNotEnough());
			}
			return;
		}
		if(gunId == 6){
			if(totalMoney >= 94000){
				PlayerPrefs.SetInt("TotalMoney",totalMoney-94000);
				PlayerPrefs.SetString("GunType","longgun");
				StartCoroutine(PlayingGame());
			} else {
				StartCoroutine(ShowMoneyNotEnough());
			}
			return;
		}

	}
	/// <summary>
	/// Shows the notice for two seconds of scaled game time, then hides it.
	/// </summary>
	IEnumerator ShowMoneyNotEnough(){
		MoneyNotEnough.SetActive(true);
		yield return new WaitForSeconds(2);
		MoneyNotEnough.SetActive(false);
	}
	/// <summary>
	/// Swaps the level panel for the gun panel and shows the saved money, capped at 99999 because
	/// MyMoneyController draws at most five digits. Example: 123456 is shown as 99999, while 4200
	/// passes through as 4200.
	/// </summary>
	private void Next(){
		LevelMenu.SetActive(false);
		GunMenu.SetActive(true);
		int money = PlayerPrefs.GetInt("TotalMoney",0);
		if(money>99999){
			myMoney.SetValue("99999");
		} else {
			myMoney.SetValue(money.ToString());
		}
	}
	/// <summary>
	/// Loads the scene for CurrentLevel at once: LV1 maps to GamePlay and LVn maps to GamePlayLVn.
	/// A missing key counts as LV1, and any other value loads nothing. LV7 and LV8 are mapped
	/// although this menu only writes LV1 to LV6.
	/// </summary>
	public void PlayGame(){
		if(PlayerPrefs.GetString("CurrentLevel","LV1") == "LV1"){
			Application.LoadLevel("GamePlay");
		}else if(PlayerPrefs.GetString("CurrentLevel","LV1") == "LV2"){
			Application.LoadLevel("GamePlayLV2");
		}else if(PlayerPrefs.GetString("CurrentLevel","LV1") == "LV3"){
			Application.LoadLevel("GamePlayLV3");
		}else if(PlayerPrefs.GetString("CurrentLevel","LV1") == "LV4"){
			Application.LoadLevel("GamePlayLV4");
		}else if(PlayerPrefs.GetString("CurrentLevel","LV1") == "LV5"){
			Application.LoadLevel("GamePlayLV5");
		}else if(PlayerPrefs.GetString("CurrentLevel","LV1") == "LV6"){
			Application.LoadLevel("GamePlayLV6");
		}
		else if(PlayerPrefs.GetString("CurrentLevel","LV1") == "LV7"){
			Application.LoadLevel("GamePlayLV7");
		}
		else if(PlayerPrefs.GetString("CurrentLevel","LV1") == "LV8"){
			Application.LoadLevel("GamePlayLV8");
		}
	}
	/// <summary>
	/// Hides the gun panel and shows the loading panel, waits two seconds, then loads the same
	/// scene PlayGame would for CurrentLevel.
	/// </summary>
	IEnumerator PlayingGame(){
		GunMenu.SetActive(false);
		LoadingGame.SetActive(true);
		yield return new WaitForSeconds(2);
		if(PlayerPrefs.GetString("CurrentLevel","LV1") == "LV1"){
			Application.LoadLevel("GamePlay");
		}else if(PlayerPrefs.GetString("CurrentLevel","LV1") == "LV2"){
			Application.LoadLevel("GamePlayLV2");
		}else if(PlayerPrefs.GetString("CurrentLevel","LV1") == "LV3"){
			Application.LoadLevel("GamePlayLV3");
		}else if(PlayerPrefs.GetString("CurrentLevel","LV1") == "LV4"){
			Application.LoadLevel("GamePlayLV4");
		}else if(PlayerPrefs.GetString("CurrentLevel","LV1") == "LV5"){
			Application.LoadLevel("GamePlayLV5");
		}else if(PlayerPrefs.GetString("CurrentLevel","LV1") == "LV6"){
			Application.LoadLevel("GamePlayLV6");
		}
		else if(PlayerPrefs.GetString("CurrentLevel","LV1") == "LV7"){
			Application.LoadLevel("GamePlayLV7");
		}
		else if(PlayerPrefs.GetString("CurrentLevel","LV1") == "LV8"){
			Application.LoadLevel("GamePlayLV8");
		}
	}

	/// <summary>
	/// Application.Quit ends a player build; in the editor it has no effect.
	/// </summary>
	public void ExitGame(){
		Application.Quit();
	}
}
