/*
 * Runs one level: activates the level's scene object picked by MenuMain.currentLevel and sets a
 * kill target for it. Each frame it compares the kill count and death count held by
 * PlayerHealth.instance against that target. Levels 2, 3, 9 and 10 spawn an extra group of
 * dinosaurs when the kill count reaches 2, then another group 25 seconds later. Completion and
 * failure exclude each other through the CallOnce latch, so only the first to happen shows its
 * panel after a delay, and completion also raises the saved LevelsCompleted progress. The public
 * methods are UI handlers for restarting, loading scene 1, pausing through Time.timeScale and
 * toggling panels, and several of them request an ad from AdsManager.
 */
using UnityEngine;
using ControlFreak2;
using UnityEngine.UI;

public class GamManager : MonoBehaviour
{
    /// <summary>
    /// Reassigned in Awake to the child of level that matches the current level, and re-activated
    /// by Home before scene 1 loads.
    /// </summary>
    public GameObject levelsParent;
    public GameObject level;
    /// <summary>
    /// Static, so it keeps its value across scene loads. Start clears it and next sets it to true
    /// just before loading scene 1.
    /// </summary>
    public static bool isNext = false;
    /// <summary>
    /// Kill target for this level, set in Start from MenuMain.currentLevel. A level outside 1 to 10
    /// leaves it at 0, and then no completion branch in Update matches.
    /// </summary>
    int DinoToKill;
    bool isLevelComplete = false;
    bool isLevelFailed = false;
    /// <summary>
    /// Latch shared by the completion and failure checks in Update. Whichever sets it first wins,
    /// so the other panel and the progress write never follow.
    /// </summary>
    private bool CallOnce;

    //dino prefabs//
    public GameObject dino_1;
    public GameObject pos1_dino1;
    public GameObject dino_2;
    public GameObject pos2_dino2;
    public GameObject dino_3;
    public GameObject pos3_dino3;
    public GameObject dino_4;
    public GameObject pos4_dino4;
    public GameObject dino_5;
    public GameObject pos5_dino5;
    public GameObject dino_6;
    public GameObject pos6_dino6;

    public GameObject dino_7;
    public GameObject pos7_dino7;
    public GameObject dino_8;
    public GameObject pos8_dino8;

    /// <summary>
    /// Assigned in Start; PlayerHealth.effect reaches BloodFalse through it.
    /// </summary>
    public static GamManager instance;
    public GameObject bloodEffect;
    public GameObject completePanel;
    public GameObject FailPanel;
    public GameObject Pusepanal;
    public GameObject DinoContPanal;

    /// <summary>
    /// True once the level's extra group has spawned. Without it, Update would spawn a group every
    /// frame while the kill count stays at 2.
    /// </summary>
    private bool genrate;
    /// <summary>
    /// Set when the first extra group spawns and cleared by the matching dinolevel method, which
    /// spawns nothing if it is already false.
    /// </summary>
    private bool secondWaveDue;
    /// <summary>
    /// Overwritten in Start with the object tagged playerPos, so any value assigned in the
    /// Inspector is replaced.
    /// </summary>
    public GameObject playerPos;
    public GameObject Player;
    public GameObject SwitchGunPanal;
    public Text DinoCount;

    void Awake()
    {
        // Levels count from 1 and children from 0, so level 3 activates child index 2.
        // currentLevel must therefore lie between 1 and the number of children of level.
        levelsParent = level.transform.GetChild(MenuMain.currentLevel - 1).gameObject;
        levelsParent.SetActive(true);
    }

    void Start()
    {
        DinoContPanal.SetActive(true);
        // Kill targets by level: for example, level 2 needs 8 kills and level 10 needs 11.
        if (MenuMain.currentLevel == 1)
        {
            DinoToKill = 5;
        }
        else if (MenuMain.currentLevel == 2)
        {
            DinoToKill = 8;
        }
        else if (MenuMain.currentLevel == 3)
        {
            DinoToKill = 7;
        }
        else if (MenuMain.currentLevel == 4)
        {
            DinoToKill = 5;
        }
        else if (MenuMain.currentLevel == 5)
        {
            DinoToKill = 5;
        }
        else if (MenuMain.currentLevel == 6)
        {
            DinoToKill = 5;
        }
        else if (MenuMain.currentLevel == 7)
        {
            DinoToKill = 5;
        }
        else if (MenuMain.currentLevel == 8)
        {
            DinoToKill = 5;
        }
        else if (MenuMain.currentLevel == 9)
        {
            DinoToKill = 8;
        }
        else if (MenuMain.currentLevel == 10)
        {
            DinoToKill = 11;
        }
        instance = this;
        isNext = false;
        // From level 3 on, when SelectedGun is 0, the gun-switch panel opens 3 seconds in through
        // ChangeGunPanel. The line below keeps it hidden until then.
        if (MenuMain.currentLevel >= 3 && MenuMain.SelectedGun == 0)
        {
            Invoke("ChangeGunPanel", 3f);
        }
        SwitchGunPanal.SetActive(false);
        isLevelComplete = false;
        isLevelFailed = false;
        CallOnce = false;
        // All end-of-level and pause panels start hidden, whatever their state in the scene.
        completePanel.SetActive(false);
        FailPanel.SetActive(false);
        Pusepanal.SetActive(false);
        // The scene needs an object tagged playerPos, and the player is placed on it once, at
        // start.
        playerPos = GameObject.FindGameObjectWithTag("playerPos");
        Player.transform.position = playerPos.transform.position;
    }
    void Update()
    {
        // Shown as kills over target, for example "3 / 8". PlayerHealth.instance must already be
        // set by the first Update.
        DinoCount.text = PlayerHealth.instance.counter.ToString() + " / " + DinoToKill.ToString();

        // The extra group depends on the kill count equalling exactly 2, so it spawns on the frame
        // the second kill lands. After that, genrate blocks any repeat for the rest of the level.
        if(genrate == false)
        {
            if(MenuMain.currentLevel == 3 )
            {
                if(PlayerHealth.instance.counter == 2)
                {
                Instantiate(dino_4, pos4_dino4.transform.position, pos4_dino4.transform.rotation);
                Instantiate(dino_1, pos1_dino1.transform.position, pos1_dino1.transform.rotation);
                    secondWaveDue = true;
                    genrate = true;
                    // A second wave follows 25 seconds later only while secondWaveDue is still true.
                    Invoke("dinolevel3", 25);
                }

            }
            else if(MenuMain.currentLevel == 2)
            {
                if(PlayerHealth.instance.counter == 2)
                {
                    Instantiate (dino_3, pos3_dino3.transform.position, pos3_dino3.transform.rotation);
                    Instantiate(dino_5, pos5_dino5.transform.position, pos5_dino5.transform.rotation);
                    Instantiate(dino_6, pos6_dino6.transform.position, pos6_dino6.transform.rotation);
                    genrate = true;
                    secondWaveDue = true;
                    Invoke("dinolevel2", 25);
                }
            }
            else if(MenuMain.currentLevel == 10)
            {
                if(PlayerHealth.instance.counter == 2)
                {
                    Instantiate (dino_3, pos3_dino3.transform.position, pos3_dino3.transform.rotation);
                    Instantiate(dino_5, pos5_dino5.transform.position, pos5_dino5.transform.rotation);
                    Instantiate(dino_6, pos6_dino6.transform.position, pos6_dino6.transform.rotation);
                    secondWaveDue = true;
                    genrate = true;
                    Invoke("dinolevel10", 25);
                    print(PlayerHealth.instance.counter + "julde karo");
                }
            }
            else if(MenuMain.currentLevel == 9)
            {
                if(PlayerHealth.instance.counter == 2)
                {
                    Instantiate (dino_4, pos4_dino4.transform.position, pos4_dino4.transform.rotation);
                    Instantiate(dino_1, pos1_dino1.transform.position, pos1_dino1.transform.rotation);
                    Instantiate(dino_2, pos2_dino2.transform.position, pos2_dino2.transform.rotation);
                    secondWaveDue = true;
                    genrate = true;
                    Invoke("dinolevel9", 25);
                }
            }
        }
        // Each completion branch fires once: when the kill count equals the target and no failure
        // is latched. It then shows the complete panel 6 seconds later.
        if (MenuMain.currentLevel == 1 && PlayerHealth.instance.counter == DinoToKill && CallOnce == false && isLevelFailed == false )
        {
            isLevelComplete = true;
            CallOnce = true;
            // Progress only rises when the stored count is behind this level, so replaying a
            // completed level does not push it further.
            if(PlayerPrefs.GetInt("LevelsCompleted") < MenuMain.currentLevel){
                 // Progress rises by one rather than jumping to the level number. For example,
                 // with 1 stored and level 3 won, the stored value becomes 2.
                 PlayerPrefs.SetInt("LevelsCompleted", PlayerPrefs.GetInt("LevelsCompleted") + 1);
            }      
            Invoke("Panals", 6);          
            // Only level 1 also writes 2 under the key level1.
            PlayerPrefs.SetInt("level1", 2);
        }
        if (MenuMain.currentLevel == 2 && PlayerHealth.instance.counter == DinoToKill && CallOnce == false && isLevelFailed == false)
        {
            isLevelComplete = true;
            CallOnce = true;
            if(PlayerPrefs.GetInt("LevelsCompleted") < MenuMain.currentLevel){
                 PlayerPrefs.SetInt("LevelsCompleted", PlayerPrefs.GetInt("LevelsCompleted") + 1);
            } 
            Invoke("Panals", 6);
        }
        if (MenuMain.currentLevel == 3 && PlayerHealth.instance.counter == DinoToKill && CallOnce == false && isLevelFailed == false)
        {
            isLevelComplete = true;
            CallOnce = true;
            if(PlayerPrefs.GetInt("LevelsCompleted") < MenuMain.currentLevel){
                 PlayerPrefs.SetInt("LevelsCompleted", PlayerPrefs.GetInt("LevelsCompleted") + 1);
            }
            Invoke("Panals", 6);
        }
        if (MenuMain.currentLevel == 4 && PlayerHealth.instance.counter == DinoToKill && CallOnce == false && isLevelFailed == false)
        {
            isLevelComplete = true;
            CallOnce = true;
            if(PlayerPrefs.GetInt("LevelsCompleted") < MenuMain.currentLevel){
                 PlayerPrefs.SetInt("LevelsCompleted", PlayerPrefs.GetInt("LevelsCompleted") + 1);
            }
            Invoke("Panals", 6);
        }
        if (MenuMain.currentLevel == 5 && PlayerHealth.instance.counter == DinoToKill && CallOnce == false && isLevelFailed == false)
        {
            isLevelComplete = true;
            CallOnce = true;
            // Level 5 writes 5 directly instead of incrementing, unless progress is already past it.
            if(PlayerPrefs.GetInt("LevelsCompleted") < 5){
                 PlayerPrefs.SetInt("LevelsCompleted", 5);
            }
            Invoke("Panals", 6);
        }
        if (MenuMain.currentLevel == 6 && PlayerHealth.instance.counter == DinoToKill && CallOnce == false && isLevelFailed == false)
        {
            isLevelComplete = true;
            CallOnce = true;
            if(PlayerPrefs.GetInt("LevelsCompleted") < MenuMain.currentLevel){
                 PlayerPrefs.SetInt("LevelsCompleted", PlayerPrefs.GetInt("LevelsCompleted") + 1);
            }
            Invoke("Panals", 6);
        }
        if (MenuMain.currentLevel == 7 && PlayerHealth.instance.counter == DinoToKill && CallOnce == false && isLevelFailed == false)
        {
            isLevelComplete = true;
            CallOnce = true;
            if(PlayerPrefs.GetInt("LevelsCompleted") < MenuMain.currentLevel){
                 PlayerPrefs.SetInt("LevelsCompleted", PlayerPrefs.GetInt("LevelsCompleted") + 1);
            }
            Invoke("Panals", 6);
        }
        if (MenuMain.currentLevel == 8 && PlayerHealth.instance.counter == DinoToKill && CallOnce == false && isLevelFailed == false)
        {
            isLevelComplete = true;
            CallOnce = true;
            if(PlayerPrefs.GetInt("LevelsCompleted") < MenuMain.currentLevel){
                 PlayerPrefs.SetInt("LevelsCompleted", PlayerPrefs.GetInt("LevelsCompleted") + 1);
            }
            Invoke("Panals", 6);
        }
        if (MenuMain.currentLevel == 9 && PlayerHealth.instance.counter == DinoToKill && CallOnce == false && isLevelFailed == false)
        {
            isLevelComplete = true;
            CallOnce = true;
            if(PlayerPrefs.GetInt("LevelsCompleted") < MenuMain.currentLevel){
                 PlayerPrefs.SetInt("LevelsCompleted", PlayerPrefs.GetInt("LevelsCompleted") + 1);
            }
            Invoke("Panals", 6);
        }
        if (MenuMain.currentLevel == 10 && PlayerHealth.instance.counter == DinoToKill && CallOnce == false && isLevelFailed == false)
        {
            isLevelComplete = true;
            CallOnce = true;
            // Level 10 sets progress to 10 without comparing it with the stored value.
            PlayerPrefs.SetInt("LevelsCompleted", 10);
            Invoke("Panals", 6);
        }
       
        // die counts calls to PlayerHealth.Fail made with health at or below zero. The first such
        // count, if no completion is latched, shows the fail panel 4 seconds later.
        if (PlayerHealth.instance.die >= 1 && CallOnce == false && isLevelComplete == false)
        {
            isLevelFailed = true;
            CallOnce = true;
            Invoke("FailPanal", 4);
        }

        if (PlayerHealth.instance.blood == false)
        {
        }

    }
    public void Restart() 
    {
        // Reloads the active scene through the legacy Application API and requests an
        // interstitial.
        Application.LoadLevel(Application.loadedLevel);
        AdsManager.Instance.ShowInterstitial();
    }

    void ChangeGunPanel()
    {
        SwitchGunPanal.SetActive(true);
        AdsManager.Instance.ShowInterstitial();
    }
    public void next() 
    {
        isNext = true;
        // Scene build index 1 is the target for both next and Home.
        Application.LoadLevel(1);
        AdsManager.Instance.ShowInterstitial();
    }
    public void Home()
    {
        FailPanel.SetActive(false);
        completePanel.SetActive(false);
        levelsParent.SetActive(true);
        Application.LoadLevel(1);
        AdsManager.Instance.ShowInterstitial();
    }
    public void Puse()
    {
        Pusepanal.SetActive(true);
        DinoContPanal.SetActive(false);
        // A time scale of 0 also holds pending Invoke calls, so the delayed panels and second-wave
        // spawns wait until Resume.
        Time.timeScale = 0;
        AdsManager.Instance.PauseAd_Unity_Heyzapp_admob_applovin_Startapp();
    }
    public void Resume() 
    {
        Pusepanal.SetActive(false);
        DinoContPanal.SetActive(true);
        // Restores a time scale of exactly 1, not whatever value was in use before the pause.
        Time.timeScale = 1;
    }

    public void BloodTrue()
    {
        bloodEffect.SetActive(true);
        print("showblood");
    }
    public void BloodFalse()
    {
        bloodEffect.SetActive(false);
        print("showbloodFalse");
    }
    public void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.dinohunter");
    }

    /// <summary>
    /// Runs 6 seconds after completion: it swaps the counter panel for the complete panel and
    /// requests the completion ad.
    /// </summary>
    void Panals()
    {
        
        completePanel.SetActive(true);
         DinoContPanal.SetActive(false);
        AdsManager.Instance.CompleteAd_Unity_Admob_Applovin_StartAppIntertitial();
    }
    /// <summary>
    /// Runs 4 seconds after failure and does the same swap with the fail panel.
    /// </summary>
    void FailPanal()
    {
        FailPanel.SetActive(true);
        DinoContPanal.SetActive(false);
        AdsManager.Instance.FailAd_Heyzapp_Admob_Unity_Applovin_Startapp();
    }

    /// <summary>
    /// Closes the panel that ChangeGunPanel opened.
    /// </summary>
    public void GunNotice()
    {
        SwitchGunPanal.SetActive(false);
    }

    /// <summary>
    /// Second group for level 2, using the same three prefabs at the same points as the first.
    /// genrate ends true, so Update spawns nothing more.
    /// </summary>
    void dinolevel2()
    {
        if(secondWaveDue == true )
        {
            genrate = false;
        Instantiate (dino_3, pos3_dino3.transform.position, pos3_dino3.transform.rotation);
        Instantiate(dino_5, pos5_dino5.transform.position, pos5_dino5.transform.rotation);
        Instantiate(dino_6, pos6_dino6.transform.position, pos6_dino6.transform.rotation);
        print(PlayerHealth.instance.counter + "julde karo");
        genrate = true;
        secondWaveDue = false;
        }
    }

    /// <summary>
    /// Level 3's second group uses dino_2, dino_7 and dino_8, which differ from its first group.
    /// </summary>
    void dinolevel3()
    {
        if(secondWaveDue == true )
        {
        Instantiate (dino_2, pos2_dino2.transform.position, pos2_dino2.transform.rotation);
        Instantiate(dino_7, pos7_dino7.transform.position, pos7_dino7.transform.rotation);
        Instantiate(dino_8, pos8_dino8.transform.position, pos8_dino8.transform.rotation);
          print(PlayerHealth.instance.counter + "julde karo");
        secondWaveDue = false;
        }
    }
     /// <summary>
     /// Level 9's second group repeats its first: dino_4, dino_1 and dino_2.
     /// </summary>
     void dinolevel9()
    {
        if(secondWaveDue == true )
        {
        Instantiate (dino_4, pos4_dino4.transform.position, pos4_dino4.transform.rotation);
        Instantiate(dino_1, pos1_dino1.transform.position, pos1_dino1.transform.rotation);
        Instantiate(dino_2, pos2_dino2.transform.position, pos2_dino2.transform.rotation);
         print(PlayerHealth.instance.counter + "julde karo");
        secondWaveDue = false;
        }
    }
   /// <summary>
   /// Level 10 spawns each of its three prefabs twice at the same points, six dinosaurs in all.
   /// </summary>
   void dinolevel10()
     {
        if(secondWaveDue == true )
        {
        Instantiate (dino_3, pos3_dino3.transform.position, pos3_dino3.transform.rotation);
        Instantiate(dino_5, pos5_dino5.transform.position, pos5_dino5.transform.rotation);
        Instantiate(dino_6, pos6_dino6.transform.position, pos6_dino6.transform.rotation);

        Instantiate (dino_3, pos3_dino3.transform.position, pos3_dino3.transform.rotation);
        Instantiate(dino_5, pos5_dino5.transform.position, pos5_dino5.transform.rotation);
        Instantiate(dino_6, pos6_dino6.transform.position, pos6_dino6.transform.rotation);
         secondWaveDue = false;
        }
   }

}
