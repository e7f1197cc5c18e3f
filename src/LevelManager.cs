/*
 * Holds the run state, the current beam index and the persisted stats: level, remaining enemies,
 * gold, high score and item counts. It loads the stats from SaveLoad in Start and saves them on a
 * wave end, on game over and on every gold change. It raises the static start-game, home,
 * next-wave and game-over events that other scripts subscribe to. EnemyDied leads from a kill to a
 * wave end: it lowers the enemy count, pays 10 gold, and at exactly zero advances the level and
 * fires nextWaveEvent.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour {

    public static LevelManager lm;

    SpawnArrangement sa;
    UIOverseer userInter;
    private SaveLoad sl;
    Dictionary<int, Color> dicColor;

    private int level;
    private int enemyCount;
    private int gold;
    private int highscore;
    private int highestCheck;


    private int intShield = 1;
    private int intNuke = 1;
    private int intCheck = 1;
    /// <summary>
    /// Beam index 0 to 3, keyed like dicColor; ChangeColorEvent keeps it in step with
    /// InputBehaviour.
    /// </summary>
    private int intBeam = 1;

    Color myBlue = new Color(0, 84f / 255f, 255f / 255f, 1);
    Color myRed = new Color(255f / 255f, 10f / 255f, 10f / 255f, 1);
	
    public delegate void gameOverDelegate();
    public static event gameOverDelegate gameOverEvent;

    public delegate void nextWaveDelegate();
    public static event nextWaveDelegate nextWaveEvent;

    public delegate void homeDelegate();
    public static event homeDelegate homeEvent;

    public delegate void startGameDelegate();
    public static event startGameDelegate startGameEvent;

	void Awake() {
        lm = this;

        // Index-to-colour table shared with enemies through GetColors; callers get this same
        // dictionary, not a copy.
        dicColor = new Dictionary<int, Color>
	    {
	        {0, Color.white},
	        {1, Color.green},
            {2, Color.blue},
            {3, Color.red}
	    };
    }
	
	void Start () {
        userInter = UIOverseer.userInter;
        sa = SpawnArrangement.sa;
        sl = SaveLoad.sl;

        InputBehaviour.ChangeColorEvent += ListenBeam;

        // Persisted values replace the initial item counts of 1.
        GetStats();
    }

    void ListenBeam(int intBeam_)
    {
        intBeam = intBeam_;
    }

    public int EnemyCount
    {
        get { return enemyCount; }
        set { enemyCount = value; }
    }

    public int Level
    {
        set { level = value; }
        get { return level; }
    }

    public int IntBeam
    {
        get { return intBeam; }
        set { intBeam = value; }
    }

    public int Highscore
    {
        get { return highscore; }
        set { highscore = value; }
    }

    public int Gold
    {
        get { return gold; }
    }

    //===============

    public int IntShield
    {
        get { return intShield; }
    }

    public int IntNuke
    {
        get { return intNuke; }
    }

    public int IntCheck
    {
        get { return intCheck; }
    }

    public int HighestCheck 
    { 
        set { highestCheck = value; }
        get { return highestCheck; } 
    }

    public void AddNuke(int amount)
    {
        intNuke += amount;
    }

    public void AddShield(int amount)
    {
        intShield += amount;
    }

    public void AddCheck(int amount)
    {
        intCheck += amount;
    }

    //==================

    

    public void EnemyDied(int count)
    {
        // Gold rises by 10 per call whatever count is. The wave ends only when the count lands
        // exactly on zero; for example, 3 remaining with count 1 leaves 2.
        enemyCount -= count;
        userInter.UpdateEnemyCountText(enemyCount);

        gold += 10;


        if (enemyCount == 0)
        {
            level++;
            userInter.UpdateWaveText(level);
            AfterWave();
        }
    }

    private void AfterWave()
    {
        UpdateStats();

        if (nextWaveEvent != null)
        {
            nextWaveEvent();
        }
    }

    public void StartNextWave()
    {
        // Spawning for the new wave uses the level that EnemyDied has already incremented.
        sa.TheJournal(level);
    }

    
    public Dictionary<int, Color> GetColors()
    {
        return dicColor;
    }

    public void GameOver()
    {
        // Stats are saved before any listener runs.
        UpdateStats();

        if (gameOverEvent != null)
        {
            gameOverEvent();
        }
            
    }
    
    
    public void GetStats()
    {
        gold = sl.Gold;

        intNuke = sl.Nuke;
        intShield = sl.Shield;
        intCheck = sl.Check;

        highestCheck = sl.HighestCheck;
        highscore = sl.Highscore; 
    }

    public void UpdateStats()
    {
        sl.Gold = gold;

        sl.Nuke = intNuke;
        sl.Shield = intShield;
        sl.Check = intCheck;

        sl.HighestCheck = highestCheck;
        sl.Highscore = highscore;
        sl.SaveData();
    }

    public void ChangeMoney(int amount)
    {
        // A positive amount spends gold and a negative one adds it; for example,
        // ChangeMoney(-1650) adds 1650.
        gold -= amount;

        userInter.UpdateGoldHome();
        UpdateStats();
    }

    // =======================START END=========================

    public void Home()
    {
        // An event with no subscribers is null, so each raise is guarded.
        if (homeEvent != null)
            homeEvent();
    }

    public void StartGame()
    {
        if (startGameEvent != null)
            startGameEvent();
    }
}
