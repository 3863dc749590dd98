/*
 * Runs one round of the shooting game. It spawns enemies from a fixed pool of five on a timer, and
 * keeps the ammo, health and kill counts. Polling coroutines mirror these counts to the HUD, and
 * the round ends on death or when kills reach EnemyTarget. GunController and other scripts read
 * and write its public fields through the static instance. Update watches GameOver and
 * GameComplete and uses endGame to handle the end only once: it plays audio, may show a Google
 * Mobile Ads interstitial, shows the results and saves money and level progress to PlayerPrefs.
 * ResumeGame resets the counters and restarts the timers for another round in the same scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainGameController : MonoBehaviour
{
    public static MainGameController instance;
    /// <summary>
    /// Kills needed to complete the round. Start copies it into TempEnemyTarget so ResumeGame can
    /// restore it.
    /// </summary>
    public int EnemyTarget = 40;    
    public int TempEnemyTarget;
    /// <summary>
    /// Current magazine count; GunController lowers it per shot and sets it to its defaultBullet
    /// after a reload.
    /// </summary>
    public int Bullet = 20;
    /// <summary>
    /// The spawn pool; CreateEnemy reads entries 0 to 4, so it needs at least five.
    /// </summary>
    public List<EnemyController> terrorist = new List<EnemyController>();
    public LevelName lvName;
    /// <summary>
    /// Counts CreateEnemy calls; spawning happens on each call whose count is a multiple of
    /// enemyTimeDelay.
    /// </summary>
    private int countTimer = 0;
    
    public int CountEnemyDie = 0;    
    /// <summary>
    /// Last Bullet value sent to BulletUI; UpdateBulletUI redraws only when Bullet differs from it.
    /// </summary>
    public int tempBulletTotal = 0;    
    public int Money = 0;
    public int HeadShot = 0;
    public bool GameOver = false;
    public bool GameComplete = false;
    public GameObject upperAnchor;
    public GameObject lowwerAnchor;
    public GameObject gameOverMenu;
    public GameObject gameComplete;
    
    public GameObject EnemyConsole;
    public BulletController BulletUI;    
    public EnemyNumberController EnemyUI;
    public HealthController HealthUI;
    
    public AudioClip[] radioClip;
    public AudioClip ctWin;
    public AudioClip terWin;
    public AudioClip dead;
    
    /// <summary>
    /// Seconds between spawn attempts, since CreateEnemy runs once a second. It is used as a
    /// divisor, so zero throws a DivideByZeroException.
    /// </summary>
    public int enemyTimeDelay = 3;
    /// <summary>
    /// Last kill count drawn by UpdateEnemyUI. Starting at EnemyTarget instead of 0 makes the first
    /// comparison differ while no kills exist yet, so the full remaining count is drawn at once.
    /// </summary>
    private int tempEnemyCountStat = 0;
    
    public int playerHealth = 100;
    /// <summary>
    /// Last health value sent to the HUD. Starting at 0 makes the first poll draw 100 without
    /// flashing blood.
    /// </summary>
    private int tempPlayerHealthTotal = 0;
    public GameObject shortGun;
    public GameObject longGun;
    public GameObject shortGunGUI;
    public GameObject longGunGUI;
    
    public GameObject crossEnemy;
    
    public GUINumberController hpValue;
    public GUINumberController enemyKillValue;
    public GUINumberController headShotValue;
    public GUINumberController bonusCashValue;
    
    //For Google Mobile Ads
    private GoogleMobileAds.Api.InterstitialAd interstitial;
    public string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
    /// <summary>
    /// Latches once the round has ended so Update runs the end handling only once; ResumeGame
    /// clears it.
    /// </summary>
    private bool endGame = false;
    
    /// <summary>
    /// Clamps negative health to 0 on write; code that writes the playerHealth field directly skips
    /// the clamp.
    /// </summary>
    public int PlayerHealth
    {
        get
        {
            return playerHealth;
        }
        set
        {
            playerHealth = value;
            if(playerHealth < 0)
            {
                playerHealth = 0;
            }
        }
    }
    
    void Awake()
    {
        instance = this;
        tempEnemyCountStat = EnemyTarget;       
        crossEnemy.SetActive(true);
    }
    
    void Start ()
    {
        // Starts loading the interstitial at round start so it may be ready at the end; it is
        // shown only when IsLoaded reports true.
        RequestInterstitial();
        
        TempEnemyTarget = EnemyTarget;
        // The GunType preference, which defaults to the short gun, decides which gun object and
        // gun HUD are active.
        if(PlayerPrefs.GetString("GunType", "shortgun") == "shortgun")
        {
            shortGun.SetActive(true);
            longGun.SetActive(false);
            shortGunGUI.SetActive(true);
            longGunGUI.SetActive(false);
        }
        else
        {
            shortGun.SetActive(false);
            longGun.SetActive(true);
            shortGunGUI.SetActive(false);
            longGunGUI.SetActive(true);
        }
        crossEnemy.SetActive(true);
        
        gameOverMenu.SetActive(false);
        EnemyConsole.SetActive(true);
        // CreateEnemy runs every second after a one-second delay; the three HUD coroutines poll at
        // their own intervals until the round ends.
        InvokeRepeating("CreateEnemy", 1.0f, 1.0f);
        this.StartCoroutine(UpdateEnemyUI(0.01f));
        this.StartCoroutine(UpdatePlayerHealth(0.08f));
        this.StartCoroutine(UpdateBulletUI(0.1f));
    }
    
    public void ResumeGame()
    {
        GameOver = false;
        GameComplete = false;
        Money = 0;
        CountEnemyDie = 0;
        HeadShot = 0;
        playerHealth = 100;
        Bullet = 20;
        
        gameOverMenu.SetActive(false);
        EnemyConsole.SetActive(true);
        upperAnchor.SetActive(true);
        lowwerAnchor.SetActive(true);
        crossEnemy.SetActive(true);
        
        if(PlayerPrefs.GetString("GunType", "shortgun") == "shortgun")
        {
            shortGun.SetActive(true);
            longGun.SetActive(false);
            shortGunGUI.SetActive(true);
            longGunGUI.SetActive(false);
        }
        else
        {
            shortGun.SetActive(false);
            longGun.SetActive(true);
            shortGunGUI.SetActive(false);
            longGunGUI.SetActive(true);
        }        
        
        // Cancelling first keeps spawning on a single repeating timer.
        CancelInvoke("CreateEnemy");
        InvokeRepeating("CreateEnemy", 1.0f, 1.0f);
        this.StartCoroutine(UpdateEnemyUI(0.01f));
        this.StartCoroutine(UpdatePlayerHealth(0.08f));
        this.StartCoroutine(UpdateBulletUI(0.1f));
        endGame = false;
        // Restores the target saved in Start.
        EnemyTarget = TempEnemyTarget;
    }
    
    /// <summary>
    /// Shows the result panel and hides gameplay objects, then fills the statistics counters and
    /// starts the cash count-up. It adds this round's Money to the TotalMoney preference. It also
    /// records the level as CurrentLevel, which GUIGameController's ResumeGame reads to reload the
    /// same scene.
    /// </summary>
    private void IsGameOver()
    {
        gameOverMenu.SetActive(true);
        EnemyConsole.SetActive(false);
        upperAnchor.SetActive(false);
        lowwerAnchor.SetActive(false);
        shortGun.SetActive(false);
        longGun.SetActive(false);
        crossEnemy.SetActive(false);
        
        enemyKillValue.SetValue(CountEnemyDie.ToString());
        headShotValue.SetValue(HeadShot.ToString());
        hpValue.SetValue(playerHealth.ToString());
        this.StartCoroutine(ShowCashBonus());
        
        PlayerPrefs.SetInt("TotalMoney", PlayerPrefs.GetInt("TotalMoney", 0) + Money);
        if(lvName == LevelName.Level1)
        {
            PlayerPrefs.SetString("CurrentLevel", "LV1");
        }
        else if(lvName == LevelName.Level2)
        {
            PlayerPrefs.SetString("CurrentLevel", "LV2");
        }
        else if(lvName == LevelName.Level3)
        {
            PlayerPrefs.SetString("CurrentLevel", "LV3");
        }
        else if(lvName == LevelName.Level4)
        {
            PlayerPrefs.SetString("CurrentLevel", "LV4");
        }
        else if(lvName == LevelName.Level5)
        {
            PlayerPrefs.SetString("CurrentLevel", "LV5");
        }
        else if(lvName == LevelName.Level6)
        {
            PlayerPrefs.SetString("CurrentLevel", "LV6");
        }
        else if(lvName == LevelName.Level7)
        {
            PlayerPrefs.SetString("CurrentLevel", "LV7");
        }
        else if(lvName == LevelName.Level8)
        {
            PlayerPrefs.SetString("CurrentLevel", "LV8");
        }
    }
    
    /// <summary>
    /// Counts the shown bonus up in steps of 100, 1000 or 10000, chosen by how much remains.
    /// Example: Money 2500 starts at 100, steps by 1000 to 1100 and 2100, then by 100 to 2500. The
    /// last step can overshoot Money, and values from 100000 up never set a start.
    /// </summary>
    IEnumerator ShowCashBonus()
    {
        bonusCashValue.SetValue("0");
        
        yield return new WaitForSeconds(1.0f);
        // Zero or negative Money is shown directly without counting.
        if(Money > 0)
        {
            int shownBonus = 0;
            int bonusStep = 100;
            if(Money < 1001)
            {
                shownBonus = 0;
            }
            else if(Money > 1000 && Money < 10000)
            {
                shownBonus = 100;
            } 
            else if(Money > 9999 && Money <= 99999)
            {
                shownBonus = 1000;
            }
            int tempScore = 0;
            // Each pass picks its step from the amount still remaining: up to 1000 steps by 100,
            // up to 9999 by 1000, and up to 99999 by 10000. Above 99999 the previous step is kept.
            while(shownBonus < Money)
            {   
                tempScore = Money - shownBonus;
            
                if(tempScore < 1001)
                {
                    bonusStep = 100;
                }
                else if(tempScore > 1000 && tempScore < 10000)
                {
                    bonusStep = 1000;
                } 
                else if(tempScore > 9999 && tempScore <= 99999)
                {
                    bonusStep = 10000;
                }            
                shownBonus += bonusStep;            
                bonusCashValue.SetValue(shownBonus.ToString());
                yield return new WaitForSeconds(0.1f);
            }
        }
        else
        {
            bonusCashValue.SetValue(Money.ToString());
        }
    }
    
    /// <summary>
    /// Records CurrentLevel and unlocks the next level by setting its LVn preference to 1; Level8
    /// sets its own key.
    /// </summary>
    private void IsGameComplete()
    {
        if(lvName == LevelName.Level1)
        {
            PlayerPrefs.SetString("CurrentLevel", "LV1");
            PlayerPrefs.SetInt("LV2",1);
        }
        else if(lvName == LevelName.Level2)
        {
            PlayerPrefs.SetString("CurrentLevel", "LV2");
            PlayerPrefs.SetInt("LV3",1);
        }
        else if(lvName == LevelName.Level3)
        {
            PlayerPrefs.SetString("CurrentLevel", "LV3");
            PlayerPrefs.SetInt("LV4",1);
        }
        else if(lvName == LevelName.Level4)
        {
            PlayerPrefs.SetString("CurrentLevel", "LV4");
            PlayerPrefs.SetInt("LV5",1);
        }
        else if(lvName == LevelName.Level5)
        {
            PlayerPrefs.SetString("CurrentLevel", "LV5");
            PlayerPrefs.SetInt("LV6",1);
        }
        else if(lvName == LevelName.Level6)
        {
            PlayerPrefs.SetString("CurrentLevel", "LV6");
            PlayerPrefs.SetInt("LV7",1);
        }
        else if(lvName == LevelName.Level7)
        {
            PlayerPrefs.SetString("CurrentLevel", "LV7");
            PlayerPrefs.SetInt("LV8",1);
        }
        else if(lvName == LevelName.Level8)
        {
            PlayerPrefs.SetString("CurrentLevel", "LV8");
            PlayerPrefs.SetInt("LV8",1);
        }
    }
    
    // Update is called once per frame
    void Update()
    {
        // Once endGame is latched nothing below runs again, so the end sequence cannot repeat
        // every frame.
        if(endGame)
        {
            return;
        }
        // Death path: plays the dead clip if the source is idle, shows the interstitial if it is
        // loaded, shows the results, then switches to terWin after a pause.
        if(GameOver)
        {
            endGame = true;
            if(!audio.isPlaying)
            {
                audio.clip = dead;
                audio.Play();
            }
            if (this.interstitial.IsLoaded()) {
                this.interstitial.Show();
            }
            IsGameOver();
            this.StartCoroutine(PlayGameOverSound());
        }
        
        // Completion runs as a coroutine so the win banner can stay up for 2.5 s before the
        // results appear.
        if(GameComplete)
        {
            endGame = true;
            this.StartCoroutine(ShowGameComplete());
        }
    }
    
    /// <summary>
    /// Waits 1 s and stops whatever is playing. After another 0.2 s, it plays terWin if the source
    /// is idle.
    /// </summary>
    IEnumerator PlayGameOverSound()
    {
        yield return new WaitForSeconds(1.0f);
        if(audio.isPlaying)
        {
            audio.Stop();
        }
        yield return new WaitForSeconds(0.2f);
        if(!audio.isPlaying)
        {
            audio.clip = terWin;
            audio.Play();
        }
    }
    
    //Google Android
    private void RequestInterstitial() {
        this.interstitial = new GoogleMobileAds.Api.InterstitialAd(adUnitId);
        GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
        this.interstitial.LoadAd(request);
    }
    
    /// <summary>
    /// Plays ctWin, shows the complete banner for 2.5 s, and then shows the interstitial with a
    /// one-in-three chance. Random.Range(1,4) returns 1, 2 or 3, and only 1 shows it. Next come the
    /// results and saved progress. IsGameComplete runs after IsGameOver, so its preference writes
    /// come last.
    /// </summary>
    public IEnumerator ShowGameComplete()
    {
        crossEnemy.SetActive(false);
        if(!audio.isPlaying)
        {
            audio.clip = ctWin;
            audio.Play();
        }
        
        gameComplete.SetActive(true);
        yield return new WaitForSeconds(2.5f);
        gameComplete.SetActive(false);
        
        if(Random.Range(1,4) == 1)
        {
            if (this.interstitial.IsLoaded()) {
                this.interstitial.Show();
            }
        }
        
        IsGameOver();
        IsGameComplete();
    }
    
    /// <summary>
    /// Polls Bullet every time seconds and redraws the ammo counter only on a change; the loop
    /// stops once GameOver is set.
    /// </summary>
    public IEnumerator UpdateBulletUI(float time)
    {
        while(!GameOver)
        {
            if(tempBulletTotal != Bullet)
            {
                tempBulletTotal = Bullet;
                BulletUI.SetValue(tempBulletTotal.ToString());
            }
            yield return new WaitForSeconds(time);
        }
    }
    
    /// <summary>
    /// Redraws the remaining-enemy count when the kill count changes. Remaining is EnemyTarget
    /// minus CountEnemyDie, so 40 minus 37 shows 3. At 0 or below it shows 0 and sets GameComplete,
    /// which Update turns into the win sequence.
    /// </summary>
    public IEnumerator UpdateEnemyUI(float time)
    {
        while(!GameOver || !GameComplete)
        {
        	if(tempEnemyCountStat != CountEnemyDie)
           	{
                tempEnemyCountStat = CountEnemyDie;
                int enemyTotal = EnemyTarget - CountEnemyDie;
                if(enemyTotal <= 0)
                {
                    EnemyUI.SetValue("0");
                    GameComplete = true;
                }
                else
                {
                    EnemyUI.SetValue(enemyTotal.ToString());
                }
            }
            yield return new WaitForSeconds(time);
        }
    }
    
    /// <summary>
    /// Called once a second by InvokeRepeating. On every enemyTimeDelay-th call (counts 3, 6, 9
    /// with the default of 3), it plays a random radio clip half the time and revives a dead enemy.
    /// The enemy is found by scanning one of five fixed orders, chosen at random. radioClip needs
    /// at least seven clips, since Random.Range(0,7) returns 0 to 6.
    /// </summary>
    void CreateEnemy()
    {
        if(GameOver || GameComplete)
        {
            return;
        }
        
        countTimer++;
        int tempDelayRemainder = countTimer%enemyTimeDelay;
        
        int tempOrderChoice = Random.Range(1,6);      
        int[] tempSpawnOrder;
        if(tempOrderChoice == 1)
        {
            tempSpawnOrder = new int[]{1,2,3,4,5};
        }
        else if(tempOrderChoice == 2)
        {
            tempSpawnOrder = new int[]{2,1,5,3,4};
        }
        else if(tempOrderChoice == 3)
        {
            tempSpawnOrder = new int[]{4,1,5,2,3};
        }
        else if(tempOrderChoice == 4)
        {
            tempSpawnOrder = new int[]{5,2,1,4,3};
        }
        else
        {
            tempSpawnOrder = new int[]{3,1,5,4,2};
        }
        
        if(tempDelayRemainder == 0)
        {
            if(Random.Range(1,3) == 1)
            {
                audio.PlayOneShot(radioClip[Random.Range(0,7)]);
            }
            
            // Scans the pool in the chosen order and revives the first enemy whose Die is true
            // through SetCreateAttributes. If none is dead, the first pass ends with totalLoop at
            // 6. The second pass then clears loop on its first check but still finishes checking
            // its order before the while exits, so nothing spawns that tick.
            bool loop = true;
            int totalLoop = 1;
            while(loop)
            {
                foreach (int val in tempSpawnOrder)
                {
                    if(val == 1)
                    {
                        if(terrorist[0].Die)
                        {
                            loop = false;
                            terrorist[0].SetCreateAttributes();
                            break;
                        }
                    }
                    else if(val == 2)
                    {
                        if(terrorist[1].Die)
                        {
                            loop = false;
                            terrorist[1].SetCreateAttributes();
                            break;
                        }
                    }
                    else if(val == 3)
                    {
                        if(terrorist[2].Die)
                        {
                            loop = false;
                            terrorist[2].SetCreateAttributes();
                            break;
                        }
                    }
                    else if(val == 4)
                    {
                        if(terrorist[3].Die)
                        {
                            loop = false;
                            terrorist[3].SetCreateAttributes();
                            break;
                        }
                    }
                    else if(val == 5)
                    {
                        if(terrorist[4].Die)
                        {
                            loop = false;
                            terrorist[4].SetCreateAttributes();
                            break;
                        }
                    }
                    if(totalLoop > 5)
                    {
                        loop = false;
                    }
                    totalLoop++;
                }
            }
        }
    }
    
    /// <summary>
    /// Polls playerHealth every time seconds. On a change it ends the round at 0 or below through
    /// DisplayPlayerHealth, flashes blood through GunController when health is not 100, and redraws
    /// the health counter. The loop stops once GameOver is set.
    /// </summary>
    IEnumerator UpdatePlayerHealth(float time)
    {
        while(!GameOver)
        {
            if(tempPlayerHealthTotal != playerHealth)
            {
                DisplayPlayerHealth();
                tempPlayerHealthTotal = playerHealth;
                if(playerHealth != 100)
                {
                    GunController.instance.ShowBlood(true);
                }
                HealthUI.SetValue(playerHealth.ToString());
                if(playerHealth < 0)
                {
                    GameOver = true;
                }
            }
            yield return new WaitForSeconds(time);
        }
    }
    
    /// <summary>
    /// Health at or below zero sets GameOver, and Update starts the death sequence on its next
    /// frame.
    /// </summary>
    private void DisplayPlayerHealth()
    {
        if(playerHealth <= 0)
        {
            GameOver = true;
        }
    }
}
