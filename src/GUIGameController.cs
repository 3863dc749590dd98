/*
 * Runs the two sprite buttons of the pause and game-over menu. Each frame it finds which button
 * collider lies under a touch or click, using a zero-length 2D raycast from uiCamera. It swaps
 * that button's sprite, then either reloads the current level's gameplay scene or loads the main
 * menu. On Android, iPhone and WP8 players the touch phases split the work: Began shows the
 * pressed sprite and plays the click, and Ended restores the normal sprite and acts. On other
 * platforms a single mouse-down does both at once.
 */
using UnityEngine;

public class GUIGameController : MonoBehaviour
{    
    public Camera uiCamera;
    public GameObject BtnResume;
    public GameObject BtnExit;
    /// <summary>
    /// Update uses index 0 as the normal sprite and index 1 as the pressed sprite, so both arrays
    /// need at least two entries.
    /// </summary>
    public Sprite[] spritesBtnResume = new Sprite[2];
    public Sprite[] spritesBtnExit = new Sprite[2];    
    private SpriteRenderer useBtnResumeRenderer;
    private SpriteRenderer useBtnExitRenderer;    
    /// <summary>
    /// Buttons are matched by the name of the collider's GameObject, so a button renamed in the
    /// scene no longer matches any case below.
    /// </summary>
    private string hitObjName;
    public AudioClip clickSound;
    
    void Start()
    {
        // The explicit cast needs each button's renderer to be a SpriteRenderer; any other
        // renderer type makes it throw an InvalidCastException.
        useBtnResumeRenderer = (SpriteRenderer)BtnResume.renderer;
        useBtnExitRenderer = (SpriteRenderer)BtnExit.renderer;
    }
    
    void Update()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer  || Application.platform == RuntimePlatform.WP8Player)
        {
            if (Input.touchCount > 0)
            {
                // Every active touch is handled in the same frame, so two fingers can press both
                // buttons at once.
                for (int i = 0; i < Input.touchCount; i++)
                {
                    Touch touch = Input.touches[i];
                    
                    if (touch.phase == TouchPhase.Began)
                    {                        
                        // A ray with direction Vector2.zero tests only the point itself, so this
                        // returns the 2D collider containing the touch's world position.
                        RaycastHit2D hit = Physics2D.Raycast(uiCamera.ScreenToWorldPoint(touch.position), Vector2.zero);
                        if (hit.collider != null)
                        {
                            hitObjName = hit.collider.name;
                            switch(hitObjName)
                            {                            
                            case "BtnResume":
                                useBtnResumeRenderer.sprite = spritesBtnResume[1];                    
                                audio.PlayOneShot(clickSound);
                                break;
                            case "BtnExit":
                                useBtnExitRenderer.sprite = spritesBtnExit[1];                   
                                audio.PlayOneShot(clickSound);
                                break;
                            }
                        }
                    }
                    else if(touch.phase == TouchPhase.Ended)
                    {
                        // The action fires for whichever button lies under the lifted finger,
                        // wherever the touch began.
                        RaycastHit2D hit = Physics2D.Raycast(uiCamera.ScreenToWorldPoint(touch.position), Vector2.zero);
                        if (hit.collider != null)
                        {
                            hitObjName = hit.collider.name;
                            switch(hitObjName)
                            {                            
                            case "BtnResume":
                                useBtnResumeRenderer.sprite = spritesBtnResume[0];       
                                ResumeGame();
                                break;
                            case "BtnExit":
                                useBtnExitRenderer.sprite = spritesBtnExit[0];
                                ExitGame();
                                break;
                            }
                        }
                    }
                    
                }             
            }
        }
        else
        {
            // Mouse input has no pressed state: the normal sprite is set and the action runs on
            // the same down event, and only Resume plays the click here.
            if (Input.GetMouseButtonDown(0))
            {            
                RaycastHit2D hit = Physics2D.Raycast(uiCamera.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
                if (hit.collider != null)
                {
                    hitObjName = hit.collider.name;
                    switch(hitObjName)
                    {                            
                    case "BtnResume":
                        useBtnResumeRenderer.sprite = spritesBtnResume[0];
                        audio.PlayOneShot(clickSound);
                    
                        ResumeGame();
                        break;
                    case "BtnExit":
                        useBtnExitRenderer.sprite = spritesBtnExit[0];
                    
                        ExitGame();
                        break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Maps the CurrentLevel preference to its gameplay scene, with LV1 when the preference is
    /// unset. For example, LV1 loads GamePlay and LV3 loads GamePlayLV3. A value outside LV1 to LV8
    /// loads nothing. MainGameController writes this preference when a round ends.
    /// </summary>
    public void ResumeGame()
    {        
        if(PlayerPrefs.GetString("CurrentLevel", "LV1") == "LV1")
        {
            Application.LoadLevel("GamePlay");
        }
        else if(PlayerPrefs.GetString("CurrentLevel", "LV1") == "LV2")
        {
            Application.LoadLevel("GamePlayLV2");
        }
        else if(PlayerPrefs.GetString("CurrentLevel", "LV1") == "LV3")
        {
            Application.LoadLevel("GamePlayLV3");
        }
        else if(PlayerPrefs.GetString("CurrentLevel", "LV1") == "LV4")
        {
            Application.LoadLevel("GamePlayLV4");
        }
        else if(PlayerPrefs.GetString("CurrentLevel", "LV1") == "LV5")
        {
            Application.LoadLevel("GamePlayLV5");
        }
        else if(PlayerPrefs.GetString("CurrentLevel", "LV1") == "LV6")
        {
            Application.LoadLevel("GamePlayLV6");
        }
        else if(PlayerPrefs.GetString("CurrentLevel", "LV1") == "LV7")
        {
            Application.LoadLevel("GamePlayLV7");
        }
        else if(PlayerPrefs.GetString("CurrentLevel", "LV1") == "LV8")
        {
            Application.LoadLevel("GamePlayLV8");
        }
    }
    public void ExitGame()
    {
        Application.LoadLevel("MainMenu");
    }
}
