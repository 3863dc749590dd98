/*
 * Controls the on-screen gun. While the left button or a touch is held, the gun follows the
 * pointer. Each new press fires and lowers MainGameController.instance.Bullet by one. When the
 * magazine is empty, a frame-by-frame reload animation plays and then refills it. Start empties
 * the magazine and starts a reload, so each round opens with that animation. MainGameController
 * calls ShowBlood when player health changes, which flashes a blood overlay on the side the gun is
 * on. The object deactivates itself once GameOver is set.
 */
using UnityEngine;
using System.Collections;

public class GunController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so MainGameController can reach the gun without a reference.
    /// </summary>
    public static GunController instance;
    
    /// <summary>
    /// True from a press until the button is released, and gates the pointer-following code.
    /// </summary>
    private bool down = false;    
    /// <summary>
    /// Keeps a second ReloadAnim from starting while one runs. It is cleared at the end of
    /// ReloadAnim or on disable.
    /// </summary>
    private bool isReloading = false;
    public GUITexture playerGun;
    public Texture2D gunTexture;    
    public Texture2D[] reloadTexture;
    public Texture shootGunTexture;
    public int defaultBullet = 20;    
    private bool bBloodDisplay = false;
    public GameObject BloodTop;
    public GameObject BloodRight;
    public GameObject BloodLeft;
    
    public AudioClip shootSound;
    public AudioClip reloadSound;
    public AudioClip[] gunReload;
    
    public bool BloodDisplay
    {
        get
        {
            return bBloodDisplay;
        }
        set
        {
            bBloodDisplay = value;
        }
    }
    
    void Awake()
    {
        instance = this;
    }
    
    void Start ()
    {
        // Relies on MainGameController.instance having been set in its own Awake.
        MainGameController.instance.Bullet = 0;
        isReloading = true;
        StartCoroutine(ReloadAnim());
    }
    
    // Update is called once per frame
    void Update ()
    {
        if(MainGameController.instance.GameOver)
        {            
            gameObject.SetActive(false);
            return;
        }
        // GetMouseButton is true on the down frame as well, so this branch runs every frame the
        // button is held. ShootAnim fires only on the down frame, so holding the button does not
        // auto-fire.
        if(Input.GetMouseButtonDown(0) || Input.GetMouseButton(0))
        {
            down = true;
            if(MainGameController.instance.Bullet > 0)
            {
                StartCoroutine(ShootAnim());
            }
            else
            {
                // Holding the button with an empty magazine starts one reload; the flag stops
                // later frames from stacking more.
                if(!isReloading)
                {
                    isReloading = true;
                    StartCoroutine(ReloadAnim());
                }
            }
        }
        
        if(Input.GetMouseButtonUp(0))
        {
            down = false;
        }
        
        if(down)
        {         
            // Position is given in 0 to 1 screen fractions. x is the pointer's fraction of screen
            // width plus an offset. y is (pointer y + 100 pixels) divided by screen height, then
            // clamped. Example with the short gun on a 1000-pixel-high screen: pointer y 300 gives
            // 0.4, which is clamped to 0.55. An unset GunType preference counts as the short gun.
            if(PlayerPrefs.GetString("GunType", "shortgun") == "shortgun")
            {
                //0.55 - 0.73
                float tempY = Mathf.Clamp((Input.mousePosition.y + 100) / Screen.height,0.55f, 0.73f);
                transform.position = new Vector3(Input.mousePosition.x / Screen.width + 0.2f, tempY, 12);
            }
            else
            {
                //0.0f - 0.7f
                float tempY = Mathf.Clamp((Input.mousePosition.y + 100) / Screen.height, 0.0f, 0.7f);
                
                transform.position = new Vector3(Input.mousePosition.x / Screen.width + 0.08f, tempY, 12);
            }
        }
    }
    
    IEnumerator ShootAnim()
    {
        // Only the press frame fires, so one shot costs one bullet. The shooting texture shows for
        // 0.05 s before the idle texture returns.
        if(Input.GetMouseButtonDown(0))
        {
            audio.PlayOneShot(shootSound);
            playerGun.texture = shootGunTexture;
            MainGameController.instance.Bullet -= 1;
            yield return new WaitForSeconds(0.05f);
            playerGun.texture = gunTexture;
        }        
    }
    
    /// <summary>
    /// Steps through reloadTexture at 0.05 s per frame. If no other sound is playing, it plays the
    /// four gunReload clips at frames 5, 10, 19 and 30, and frames 10, 19 and 30 add a 0.03 s
    /// pause. For every clip to play, reloadTexture needs at least 31 frames and gunReload at least
    /// four entries. Bullet is refilled to defaultBullet only after the last frame.
    /// </summary>
    IEnumerator ReloadAnim()
    {
        for(int i = 0; i < reloadTexture.Length; i++)
        {
            playerGun.texture = reloadTexture[i];
            if(!audio.isPlaying)
            {
                if(i == 5)
                {
                    audio.PlayOneShot(gunReload[0]);
                }
                else if(i == 10)
                {
                    audio.PlayOneShot(gunReload[1]);
                    yield return new WaitForSeconds(0.03f);
                }
                else if(i == 19)
                {
                    audio.PlayOneShot(gunReload[2]);
                    yield return new WaitForSeconds(0.03f);
                }
                else if(i == 30)
                {
                    audio.PlayOneShot(gunReload[3]);
                    yield return new WaitForSeconds(0.03f);
                }                    
            }
            yield return new WaitForSeconds(0.05f);
        }
        
        playerGun.texture = gunTexture;
        MainGameController.instance.Bullet = defaultBullet;          
        isReloading = false;        
    }
    /// <summary>
    /// Deactivation stops the reload coroutine, so the flag is cleared for the next reload.
    /// </summary>
    void OnDisable()
    {
        isReloading = false;
    }
    public void ShowBlood(bool isShow)
    {
        StartCoroutine(DisplayPlayerBlood(isShow));
    }    
    /// <summary>
    /// Picks one overlay from the gun's x: between 0.4 and 0.6 shows BloodTop, below 0.4 shows
    /// BloodRight, and above 0.6 shows BloodLeft. An x of exactly 0.4 or 0.6 shows none. An overlay
    /// is shown only when show differs from bBloodDisplay. Either way, all three overlays are
    /// hidden after 0.2 s and the flag is cleared.
    /// </summary>
    IEnumerator DisplayPlayerBlood(bool show)
    {
        if(show != bBloodDisplay)
        {
            bBloodDisplay = true;           
            Vector3 newPos = gameObject.transform.position;
            if(newPos.x > 0.4f && newPos.x < 0.6f)
            {
                BloodTop.SetActive(true);
            }
            else  if(newPos.x < 0.4)
            {
                BloodRight.SetActive(true);
            }
            else if(newPos.x > 0.6)
            {
                BloodLeft.SetActive(true);
            }
        }
        yield return new WaitForSeconds(0.2f);
        bBloodDisplay = false;
        
        BloodTop.SetActive(false);
        BloodRight.SetActive(false);
        BloodLeft.SetActive(false);
    }
}
