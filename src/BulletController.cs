/*
 * Shows a one- or two-digit number right-aligned on two sprite renderers. SetValue starts a
 * coroutine that parses each character as a digit and uses that value as the index into sprites.
 */
using UnityEngine;
using System.Collections;

public class BulletController : MonoBehaviour {
	
	public SpriteRenderer n0;
	public SpriteRenderer n1;
	public Sprite[] sprites;
	public string bulletText="10";
	// Use this for initialization
	void Awake () {
		this.n0.renderer.enabled=true;
		this.n1.renderer.enabled=true;
	}
	
	public void Reset () {
		this.n0.renderer.enabled=true;
		this.n1.renderer.enabled=true;
	}
	void Start () {
		this.n0.renderer.enabled=true;
		this.n1.renderer.enabled=true;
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
		
		int length = score.Length;	
		if(length==2){
			this.n0.renderer.enabled=true;
			// Each character is parsed on its own, so it must be a decimal digit; '5' picks
			// sprites[5].
			this.n0.sprite = sprites[System.Convert.ToByte(string.Empty+score[0])];
			this.n1.renderer.enabled=true;
			this.n1.sprite = sprites[System.Convert.ToByte(string.Empty+score[1])];	
		}
		// A single digit goes in the right slot n1 and hides n0. Any other length, including
		// empty, leaves the previous sprites showing.
		if(length==1){
			this.n0.renderer.enabled=false;
			this.n1.renderer.enabled=true;
			this.n1.sprite = sprites[System.Convert.ToByte(string.Empty+score[0])];	
		}
		yield return null;
	}
}
