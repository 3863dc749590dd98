/*
 * Draws a clock string such as "12:34" with four digit sprite renderers and one colon renderer.
 * SetClock does this through a coroutine, and SetText does the same work directly. Both act only
 * on five-character input and fill every slot except the colon, whose sprite is never changed.
 * Each digit picks its sprite from sprites by its numeric value.
 */
using UnityEngine;
using System.Collections;

public class ClockController : MonoBehaviour {
	public SpriteRenderer  n0;
	public SpriteRenderer  n1;
	public SpriteRenderer ncolon;
	public SpriteRenderer n3;
	public SpriteRenderer n4;
	
	public Sprite[] sprites;
	
	public string score="00:00";
	
	// Use this for initialization
	void Awake () {
		this.n0.renderer.enabled=true;
		this.n1.renderer.enabled=true;
		this.ncolon.renderer.enabled=true;
		this.n3.renderer.enabled=true;
		this.n4.renderer.enabled=true;
	}
	
	public void Reset () {
		this.n0.renderer.enabled=true;
		this.n1.renderer.enabled=true;
		this.ncolon.renderer.enabled=true;
		this.n3.renderer.enabled=true;
		this.n4.renderer.enabled=true;
	}
	
	public void SetClock(string score){
		StartCoroutine( SetScoreLeftToRight(score));
	}
	
	public void SetText(string text){
		this.n0.renderer.enabled=true;
		this.n1.renderer.enabled=true;
		this.ncolon.renderer.enabled=true;
		this.n3.renderer.enabled=true;
		this.n4.renderer.enabled=true;	
		
		int length = text.Length;	
		
		// Index 2 is skipped, so the colon is never parsed as a digit. For "09:45", n0 gets
		// sprites[0], n1 gets sprites[9], n3 gets sprites[4] and n4 gets sprites[5].
		if(length==5){
			this.n4.renderer.enabled=true;
			this.n4.sprite = sprites[System.Convert.ToByte(string.Empty+text[4])];
			this.n3.renderer.enabled=true;
			this.n3.sprite = sprites[System.Convert.ToByte(string.Empty+text[3])];
			this.n1.renderer.enabled=true;
			this.n1.sprite = sprites[System.Convert.ToByte(string.Empty+text[1])];
			this.n0.renderer.enabled=true;
			this.n0.sprite = sprites[System.Convert.ToByte(string.Empty+text[0])];			
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	IEnumerator SetScoreLeftToRight(string score){
		this.n0.renderer.enabled=true;
		this.n1.renderer.enabled=true;
		this.ncolon.renderer.enabled=true;
		this.n3.renderer.enabled=true;
		this.n4.renderer.enabled=true;	
		
		int length = score.Length;	
		
		// Other lengths keep the old sprites. All writes happen before the single yield, so the
		// display changes in the same frame that SetClock is called.
		if(length==5){
			this.n4.renderer.enabled=true;
			this.n4.sprite = sprites[System.Convert.ToByte(string.Empty+score[4])];
			this.n3.renderer.enabled=true;
			this.n3.sprite = sprites[System.Convert.ToByte(string.Empty+score[3])];
			this.n1.renderer.enabled=true;
			this.n1.sprite = sprites[System.Convert.ToByte(string.Empty+score[1])];
			this.n0.renderer.enabled=true;
			this.n0.sprite = sprites[System.Convert.ToByte(string.Empty+score[0])];			
		}
		yield return null;
	}
}
