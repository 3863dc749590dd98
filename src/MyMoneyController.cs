/*
 * Displays a number of up to five digits with five sprite renderers, right-aligned: n4 holds the
 * last digit and leading unused slots are hidden. SetValue starts a coroutine that picks each
 * digit's sprite from sprites by its numeric value, so sprites must be ordered 0 to 9.
 */
using UnityEngine;
using System.Collections;
using System;

public class MyMoneyController : MonoBehaviour {

	public SpriteRenderer n0;
	public SpriteRenderer n1;
	public SpriteRenderer n2;
	public SpriteRenderer n3;
	public SpriteRenderer n4;
	public Sprite[] sprites;

	public string valueText = "100";
	
	
	// Use this for initialization
	void Awake () {
	
	}
	
	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}//End Update.

	/// <summary>
	/// Callers must pass only decimal digits, because Convert.ToByte throws FormatException on
	/// other characters such as a minus sign. A length of 0 or above 5 changes no renderer.
	/// </summary>
	public void SetValue(string value){
		StartCoroutine(ShowNumber(value));
	}
	
	/// <summary>
	/// Example: "345" has length 3, so n0 and n1 are hidden and n2, n3 and n4 show sprites[3],
	/// sprites[4] and sprites[5].
	/// </summary>
	IEnumerator ShowNumber(string score){
		int len = score.Length; 
		if(len==5){
			if(n0!=null){
				n0.renderer.enabled = true;
				// Concatenating with an empty string turns the char into a one-character string,
				// which Convert.ToByte parses as its digit value, giving the index into sprites.
				n0.sprite = sprites[Convert.ToByte(System.String.Empty + score[0])];
			}
			if(n1!=null){
				n1.renderer.enabled = true;
				n1.sprite = sprites[Convert.ToByte(System.String.Empty + score[1])];
			}
			if(n2!=null){
				n2.renderer.enabled = true;
				n2.sprite = sprites[Convert.ToByte(System.String.Empty + score[2])];
			}
			if(n3!=null){
				n3.renderer.enabled = true;
				n3.sprite = sprites[Convert.ToByte(System.String.Empty + score[3])];
			}
			if(n4!=null){
				n4.renderer.enabled = true;
				n4.sprite = sprites[Convert.ToByte(System.String.Empty + score[4])];
			}
		}//End if len==5.
		if(len==4){
			if(n0!=null){
				n0.renderer.enabled = false;
			}
			if(n1!=null){
				n1.renderer.enabled = true;
				n1.sprite = sprites[Convert.ToByte(System.String.Empty + score[0])];
			}
			if(n2!=null){
				n2.renderer.enabled = true;
				n2.sprite = sprites[Convert.ToByte(System.String.Empty + score[1])];
			}
			if(n3!=null){
				n3.renderer.enabled = true;
				n3.sprite = sprites[Convert.ToByte(System.String.Empty + score[2])];
			}
			if(n4!=null){
				n4.renderer.enabled = true;
				n4.sprite = sprites[Convert.ToByte(System.String.Empty + score[3])];
			}
		}//End if len==4.
		if(len==3){
			if(n0!=null){
				n0.renderer.enabled = false;
			}
			if(n1!=null){
				n1.renderer.enabled = false;
			}
			if(n2!=null){
				n2.renderer.enabled = true;
				n2.sprite = sprites[Convert.ToByte(System.String.Empty + score[0])];
			}
			if(n3!=null){
				n3.renderer.enabled = true;
				n3.sprite = sprites[Convert.ToByte(System.String.Empty + score[1])];
			}
			if(n4!=null){
				n4.renderer.enabled = true;
				n4.sprite = sprites[Convert.ToByte(System.String.Empty + score[2])];
			}
		}//End if len==3.
		if(len==2){
			if(n0!=null){
				n0.renderer.enabled = false;
			}
			if(n1!=null){
				n1.renderer.enabled = false;
			}
			if(n2!=null){
				n2.renderer.enabled = false;
			}
			if(n3!=null){
				n3.renderer.enabled = true;
				n3.sprite = sprites[Convert.ToByte(System.String.Empty + score[0])];
			}
			if(n4!=null){
				n4.renderer.enabled = true;
				n4.sprite = sprites[Convert.ToByte(System.String.Empty + score[1])];
			}
		}//End if len==2.
		if(len==1){
			if(n0!=null){
				n0.renderer.enabled = false;
			}
			if(n1!=null){
				n1.renderer.enabled = false;
			}
			if(n2!=null){
				n2.renderer.enabled = false;
			}
			if(n3!=null){
				n3.renderer.enabled = false;
			}
			if(n4!=null){
				n4.renderer.enabled = true;
				n4.sprite = sprites[Convert.ToByte(System.String.Empty + score[0])];
			}
		}//End if len==1.

		// The coroutine yields only after all renderers are set, so the digits change in the same
		// frame that SetValue is called.
		yield return null;
	}//End ShowNumber.

}
