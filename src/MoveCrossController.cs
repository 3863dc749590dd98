/*
 * Moves a crosshair to follow the pointer while the button is held and flashes the shot textures
 * when bullets remain; it disables itself once MainGameController reports game over.
 */
using UnityEngine;
using System.Collections;

public class MoveCrossController : MonoBehaviour {

	Vector3 pos;
	bool down;
	public GUITexture crossEnemy;
	public Texture2D[] crossTexture;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(MainGameController.instance.GameOver){
			gameObject.SetActive(false);
			return;
		}
		if(Input.GetMouseButtonDown(0) || Input.GetMouseButton(0)){
			down = true;
			if(MainGameController.instance.Bullet>0){
				StartCoroutine(Shooting());
			}
		}
		if(Input.GetMouseButtonUp(0)){
			down = false;
		}
		if(down){
			// The position is in viewport fractions; y is clamped to 0.09–0.94, so a pointer at
			// the very top sits at 0.94.
			float u = Mathf.Clamp(Input.mousePosition.y/Screen.height, 0.09f, 0.94f);
			transform.position = new Vector3(Input.mousePosition.x/Screen.width, u, 10f);
		}
	}
	IEnumerator Shooting(){
		crossEnemy.texture = crossTexture[1];
		yield return new WaitForSeconds(0.1f);
		crossEnemy.texture = crossTexture[2];
		yield return new WaitForSeconds(0.05f);
		crossEnemy.texture = crossTexture[0];
	}
}
