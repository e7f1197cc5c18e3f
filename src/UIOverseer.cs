/*
 * Drives the game's screens (home, in-game HUD, end-of-wave countdown, game over, ads and a timed
 * confirmation panel) by reading and writing values on LevelManager. Awake caches the static
 * instances of LevelManager, SpawnArrangement and Advertise as they stand at that moment. Start
 * then subscribes to LevelManager and PowerUps events, so game-over, next-wave and home signals
 * switch canvases here. Starting levels and checkpoints move in steps of five, and both dropdowns
 * list every step up to HighestCheck. The wave countdown and the panel timer run as coroutines
 * held in fields so they can be stopped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIOverseer : MonoBehaviour
{

    /// <summary>
    /// Static handle to this component, set in Awake so other scripts can call it.
    /// </summary>
    public static UIOverseer userInter;

    private SpawnArrangement sa;
    private LevelManager lm;
    private Advertise adv;

    public GameObject ingameCanvas;
    public Text waveText;
    public Text enemyCountText;
    public Text randomGenerText;

    // GameOver variables
    public GameObject endCanvas;
    public Text amountCheckText;
    public Text goldText;
    public Text endWaveText;
    public GameObject highscore;
    Text highscoreText;

    public GameObject checkpointAvailable;
    Text checkPointAvailableText;

    public GameObject setChckBtn;

    public GameObject dropdownMenu2;
    Dropdown dd2;

    /// <summary>
    /// Lets SetCheck run only once per game-over screen; starting or reviving a run clears it.
    /// </summary>
    bool oneCheck = false;
    /// <summary>
    /// Checkpoint level offered on the end screen, HighestCheck plus five.
    /// </summary>
    int toCount;

    public Text reviveText;
    public GameObject reviveBtn;

    //End of Wave
    public GameObject endWaveCanvas;
    public Text counterNextText;
    /// <summary>
    /// Length of the end-of-wave countdown; counterNext is the live value and is set back to this
    /// after each countdown or an interrupted one.
    /// </summary>
    float originalCounter = 7f;
    float counterNext;

    // MainMenu variables
    public GameObject homeCanvas;
    public Text timeToMandatoryText;
    /// <summary>
    /// Seconds the confirmation panel stays up; the Orginal field is the value it resets to.
    /// </summary>
    float deactivateTimer = 3f;
    float deactivateOrginalTimer = 3f;
    public Text goldText2;
    public Text highscoreText2;
    public GameObject dropMenu;
    Dropdown dd;


    /// <summary>
    /// Option list reused by SetDropMenu and rebuilt each time.
    /// </summary>
    List<Dropdown.OptionData> myDropData;
    Dropdown.OptionData myOptionDummy;

    /// <summary>
    /// The dropdown whose value picked the current run's starting level.
    /// </summary>
    Dropdown dummyDrop;

    int amountOptions;

    public GameObject adCanvas;
    public GameObject confimationPanel;
    public Text timeToRewardAdText;

    public Text confirText;

    public Text shieldBtnText;

    public Text nukeBtnText;

    public GameObject tutCanvas;

    Coroutine myNextWaveCor;
    Coroutine panelCor;

    private void Awake()
    {
        userInter = this;
        sa = SpawnArrangement.sa;
        lm = LevelManager.lm;
        adv = Advertise.adv;
    }

    // Use this for initialization
    void Start()
    {
        // These subscriptions are the only path shown by which game over, wave end and return home
        // reach this class.
        LevelManager.gameOverEvent += GameOver;
        LevelManager.nextWaveEvent += SetEndWaveScreen;
        LevelManager.homeEvent += Home;
        
        PowerUps.ShieldEvent += Shield;
        PowerUps.NukeEvent += Nuke;

        // Requires both objects to carry a Text component.
        highscoreText = highscore.GetComponent<Text>();
        checkPointAvailableText = checkpointAvailable.GetComponent<Text>();

        counterNext = originalCounter;

        dd = dropMenu.GetComponent<Dropdown>();
        dd2 = dropdownMenu2.GetComponent<Dropdown>();
        myDropData = new List<Dropdown.OptionData>();

        // Needs dd and dd2 set above, because SetDropMenu clears both.
        SetHomeScreen();
    }
    
    private void GameOver()
    {
        endCanvas.SetActive(true);
        endWaveCanvas.SetActive(false);
        // A stopped coroutine never reaches its own reset, so the counter is reset here; otherwise
        // the next countdown would start from a partial value.
        if(myNextWaveCor != null)
        {
            StopCoroutine(myNextWaveCor);
            counterNext = originalCounter;
        }
        SetGeneratedText(false);
        SetEndScreen();
    }

    private void SetEndWaveScreen()
    {
        endWaveCanvas.SetActive(true);
        // Kept so GameOver can stop the countdown if the player dies during it.
        myNextWaveCor = StartCoroutine(CounterNextWave());
        
    }

    private void Home()
    {
        SetBack();
        ingameCanvas.SetActive(false);
        homeCanvas.SetActive(true);
        SetHomeScreen();
    }

    private void Nuke()
    {
        nukeBtnText.text = lm.IntNuke.ToString();

    }

    private void Shield()
    {
        shieldBtnText.text = lm.IntShield.ToString();
    }

    public void SetCheats()
    {
        lm.Highscore = 80;
        lm.HighestCheck = 80;
    }

    public void ButtonStartGame(bool home)
    {
        // Home start reads the home dropdown; a restart from the end screen first hides the end
        // screen pieces and reads the second dropdown.
        if (home)
        {
            dummyDrop = dd;
            
        }
        else
        {
            SetBack();
            dummyDrop = dd2;
        }
        lm.StartGame();
        // The dropdown index times five is the start level: index 3 gives level 15, passed to both
        // the spawner and LevelManager.
        sa.TheJournal(dummyDrop.value*5);
        lm.Level = dummyDrop.value * 5;
        SetIngameScreen();
        homeCanvas.SetActive(false);
        ingameCanvas.SetActive(true);

        oneCheck = false;

    }

    public void Revived()
    {
        SetBack();
        lm.StartGame();
        // Reviving resumes at the level already stored rather than at a dropdown choice.
        sa.TheJournal(lm.Level);
        SetIngameScreen();
        homeCanvas.SetActive(false);
        ingameCanvas.SetActive(true);
        oneCheck = false;
        PlayerMechanics.pm.Revived();
    }

    public void UpdateWaveText(int wave_)
    {
        waveText.text = wave_.ToString();
    }


    public void UpdateEnemyCountText(int enemyCount_)
    {
        enemyCountText.text = enemyCount_.ToString();
    }

    private void SetIngameScreen()
    {
        waveText.text = lm.Level.ToString();

        Nuke();
        Shield();

        // Only switches the generated-wave label on (level 75 shows it, 70 does not); GameOver
        // switches it off.
        if (lm.Level > 70)
        {
            SetGeneratedText(true);

        }
    }

    public void SetGeneratedText(bool act)
    {
        randomGenerText.gameObject.SetActive(act);
    }

    private void SetHomeScreen()
    {
        SetDropMenu(true);
        highscoreText2.text = "Highscore: " + lm.Highscore.ToString();
        goldText2.text = "Gold: " + lm.Gold.ToString();
       
        UpdateTimerAds("video");

    }



    private void SetEndScreen()
    {
        // False fills only the end-screen dropdown.
        SetDropMenu(false);

        goldText.text = "Gold: " + lm.Gold.ToString();
        endWaveText.text = "Lvl: " + lm.Level.ToString();
        amountCheckText.text = lm.IntCheck.ToString() + " Checks";

        UpdateTimerAds("revive");

        // NewHighscore also stores and saves the new score, so it must run once per game over.
        if (NewHighscore())
        {
            highscore.SetActive(true);
            highscoreText.text = "New Highscore: " + lm.Highscore.ToString();
        }        

        if (CheckpointAvail())
        {
            checkpointAvailable.SetActive(true);
            setChckBtn.SetActive(true);
            // With HighestCheck 20, the offer reads level 25.
            toCount = lm.HighestCheck + 5;
            checkPointAvailableText.text = "Checkpoint lvl " + toCount.ToString() + " available";
        }
    }

    private bool NewHighscore()
    {
        // A level equal to the highscore is not a new highscore.
        if (lm.Highscore < lm.Level)
        {
            lm.Highscore = lm.Level;
            lm.UpdateStats();
            return true;
        }
        else
        {
            return false;
        }
    }

    private bool CheckpointAvail()
    {
        if (lm.IntCheck > 0)
        {
            // With HighestCheck 10 the player needs at least one check and a level of 15 or more.
            if(lm.Level >= lm.HighestCheck + 5)
            {
                return true;
            }
            return false;
        }
        return false;
    }

    private void SetBack()
    {
        highscore.SetActive(false);
        checkpointAvailable.SetActive(false);
        endCanvas.SetActive(false);
        endWaveCanvas.SetActive(false);
        setChckBtn.SetActive(false);
        reviveBtn.SetActive(false);
        reviveText.gameObject.SetActive(false);
    }

    public void SetCheck()
    {
        if (!oneCheck)
        {
            // Moves the checkpoint up one step, spends one check, then rebuilds the end dropdown
            // so the new level can be picked and saves.
            lm.HighestCheck = lm.HighestCheck + 5;
            lm.AddCheck(-1);
            amountCheckText.text = lm.IntCheck.ToString() + " Checks";
            setChckBtn.SetActive(false);
            checkpointAvailable.SetActive(false);
            SetDropMenu(false);
            oneCheck = true;
            lm.UpdateStats();
        }
    }

    private IEnumerator CounterNextWave()
    {
        // Counts down by frame time; the label shows the rounded value, so 6.4 seconds reads 6.
        while (counterNext > 0)
        {
            counterNext -= Time.deltaTime;
            counterNextText.text = Mathf.Round(counterNext).ToString();
            yield return null;
        }

        // Reset before the next wave starts so the following countdown is full length.
        counterNext = originalCounter;
        endWaveCanvas.SetActive(false);
        lm.StartNextWave();
        

        yield return null;
    }

    

    private void SetDropMenu(bool home)
    {
        // Integer division: HighestCheck 12 gives 2, and the inclusive loop below builds lvl:0,
        // lvl:5 and lvl:10.
        amountOptions = lm.HighestCheck / 5;
        myDropData.Clear();
        // Both dropdowns are emptied but only one is refilled, so the other stays empty until it
        // is rebuilt.
        dd.ClearOptions();
        dd2.ClearOptions();
        

        for (int x = 0; x <= amountOptions; x++)
        {
            myOptionDummy = new Dropdown.OptionData("lvl:" + (x * 5).ToString());
            myDropData.Add(myOptionDummy);
        }
        if (home)
        {
            dd.AddOptions(myDropData);
        }
        else
        {
            dd2.AddOptions(myDropData);
        }

    }

    public void UpdateGoldHome()
    {
        goldText2.text = "Gold: " + lm.Gold.ToString();
    }
    
    public void ShowAndAdjustPanel(string newText)
    {
        confirText.text = newText;
        // A new message restarts the panel's time instead of sharing it with the last one.
        if (panelCor != null)
        {
            StopCoroutine(panelCor);
        }
        // Restores the full three seconds for the new message.
        deactivateTimer = deactivateOrginalTimer;
        panelCor = StartCoroutine(ActDeSomething(confimationPanel));
    }

    private IEnumerator ActDeSomething(GameObject myPanel)
    {
        myPanel.SetActive(true);
        // Counts frame time until the shared timer runs out, then hides the panel.
        while (deactivateTimer > 0)
        {
            deactivateTimer -= Time.deltaTime;
            yield return null;
        }
        myPanel.SetActive(false);
        // Reset so the next call starts from the full duration.
        deactivateTimer = deactivateOrginalTimer;
        yield return null;
    }

    public void ShowAdCanvas(bool show)
    {
        if (show)
        {
            adCanvas.SetActive(true);
            // Advertise's CheckOnTime is called before the reward timer text is read.
            adv.CheckOnTime();
            UpdateTimerAds("rewardedVideo");
        }
        else
        {
            adCanvas.SetActive(false);
            UpdateTimerAds("video");
        }
    }

    public void UpdateTimerAds(string typeofAd)
    {
        // Any string other than these three leaves the UI unchanged.
        if (typeofAd.Equals("rewardedVideo"))
        {
            timeToRewardAdText.text = "Available in " + adv.GetTimeTill("rewardedVideo") + " minute(s)";
        }
        else if (typeofAd.Equals("video"))
        {
            timeToMandatoryText.text = "Ad in " + adv.GetTimeTill("video") + " minute(s)";
        }
        else if (typeofAd.Equals("revive"))
        {
            // The string "zero" from GetTimeTill means revive is ready, so the button is shown
            // instead of the wait text.
            if (adv.GetTimeTill("revive").Equals("zero"))
            {
                reviveBtn.SetActive(true);
            }
            else
            {
                reviveText.text = "Revive availbe in " + adv.GetTimeTill("revive") + " minute(s)";
                reviveText.gameObject.SetActive(true);
            }
        }
    }

}
