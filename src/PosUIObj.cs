using UnityEngine;

/// <summary>
/// Also runs in edit mode, so objects stay pinned while laying out the scene.
/// </summary>
[ExecuteInEditMode()]
public class PosUIObj : MonoBehaviour {

	public Camera uiCam;
	/// <summary>
	/// X and y are viewport fractions of uiCam, 0 to 1; z is unused, and depth is fixed at 10
	/// units.
	/// </summary>
	public Vector3 Pos = Vector3.zero;

	// Use this for initialization
	void Awake () {
		if(uiCam!=null){
			transform.position = uiCam.ViewportToWorldPoint(new Vector3(Pos.x,Pos.y,10));
		}
	}//End Awake.
	
	// Update is called once per frame
	void Update () {
		// Repositioned every frame so placement follows screen size and aspect changes.
		if(uiCam!=null){
			transform.position = uiCam.ViewportToWorldPoint(new Vector3(Pos.x,Pos.y,10));
		}
	}//End Update.
}
