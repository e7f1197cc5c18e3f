/*
 * Holds the player's stock, gold, scores, ad timestamps and flags and the music setting for the
 * whole session. It reads them from a binary file under Application.persistentDataPath and writes
 * them back when the application quits. Awake loads before the singleton check, so the first
 * instance survives scene loads as sl and any later one is destroyed. SaveController is the record
 * that is actually serialized, and SaveControllerBinder limits which types LoadData will create
 * from the file. Other code reads and changes the values through the properties between load and
 * save.
 */
using UnityEngine;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System;

public class SaveLoad : MonoBehaviour
{
    public static SaveLoad sl;

    private int gold;
    private int highscore;
    private int highestCheck;

    /// <summary>
    /// Shield, nuke and check start at 3 and stay there when no save file exists or it cannot be
    /// read.
    /// </summary>
    private int shield = 3;
    private int nuke = 3;
    private int check = 3;

    /// <summary>
    /// The three DateTime fields stay at default(DateTime) until they are loaded or set through
    /// their properties.
    /// </summary>
    private DateTime timeReward;
    private DateTime timeNormal;

    private DateTime timeRevive;

    private bool rewardAd;
    private bool normalAd;
    private bool reviveAd;

    private bool music;

	void Awake()
    {
        // Each instance loads, including a duplicate that is destroyed right after.
        LoadData();
		if(sl == null)
        {
            DontDestroyOnLoad(gameObject);
            sl = this;
        }else
        {
            Destroy(gameObject);
        }
        
    }

    //Save data with the Serializable file
        public void SaveData()
    {
        BinaryFormatter bf = new BinaryFormatter();
        // File.Create replaces any existing save; the path must match the one LoadData reads.
        FileStream file = File.Create(Application.persistentDataPath + "/switchGame.dat");

        // Only this serializable record goes into the file, so each value is first set on a fresh
        // instance.
        SaveController s = new SaveController();

        s.SetShield(shield);
        s.SetNuke(nuke);
        s.SetCheck(check);
        s.SetGold(gold);
        s.SetHighscore(highscore);
        s.SetHighestCheck(highestCheck);
        // Each value added to the file needs a field and accessors in SaveController, plus a line
        // here and one in LoadData.
        s.SetTimeNormal(timeNormal);
        s.SetTimeReward(timeReward);
        s.SetTimeRevive(timeRevive);

        s.SetNormalAd(normalAd);
        s.SetRewardAd(rewardAd);
        s.SetReviveAd(reviveAd);

        s.SetMusic(music);

        bf.Serialize(file, s);
        file.Close();
    }

    //Load data with the Serializable file
    public void LoadData()
    {
        // Without a save file nothing is assigned, and all fields keep their initial values.
        if (File.Exists(Application.persistentDataPath + "/switchGame.dat"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            // With the binder, any type it does not accept makes Deserialize fail with
            // SerializationException.
            bf.Binder = new SaveControllerBinder();
            FileStream file = File.Open(Application.persistentDataPath + "/switchGame.dat", FileMode.Open);

            // A corrupt or foreign file throws here, before any field has been assigned, and then
            // the field defaults stay in place.
            SaveController s;
            try
            {
                // Only SerializationException and InvalidCastException are caught; other exception
                // types propagate to the caller.
                s = (SaveController)bf.Deserialize(file);
            }
            catch (Exception e) when (e is SerializationException || e is InvalidCastException)
            {
                // Returning here leaves every field as it was, including values from an earlier
                // successful load.
                return;
            }
            finally
            {
                // The finally block closes the stream both after a good read and after the early
                // return.
                file.Close();
            }

            //LOAD ALGORITHM;
            shield = s.GetShield();
            nuke = s.GetNuke();
            check = s.GetCheck();
            gold = s.GetGold();
            highscore = s.GetHighscore();
            highestCheck = s.GetHighestCheck();
            timeNormal = s.GetTimeNormal();
            timeReward = s.GetTimeReward();
            timeRevive = s.GetTimeRevive();
            normalAd = s.GetNormalAd();
            rewardAd = s.GetRewardAd();
            reviveAd = s.GetReviveAd();

            music = s.GetMusic();

        }
    }


    private void OnApplicationQuit()
    {
        // Within this class, saving happens only here, so values changed during a session reach
        // the file on quit.
        SaveData();
    }

    //GETTERS AND SETTERS//
    public int Shield
    {
        get
        {
            return shield;
        }

        set
        {
            shield = value;
        }
    }

    /// <summary>
    /// The properties store any value with no range check, and SaveData writes it as given.
    /// </summary>
    public int Nuke
    {
        get
        {
            return nuke;
        }

        set
        {
            nuke = value;
        }
    }

    public int Check
    {
        get
        {
            return check;
        }

        set
        {
            check = value;
        }
    }

    public int Gold
    {
        get
        {
            return gold;
        }

        set
        {
            gold = value;
        }
    }

    public int Highscore
    {
        get
        {
            return highscore;
        }

        set
        {
            highscore = value;
        }
    }

    public int HighestCheck
    {
        get
        {
            return highestCheck;
        }

        set
        {
            highestCheck = value;
        }
    }

    public DateTime TimeNormal
    {
        get
        {
            return timeNormal;
        }

        set
        {
            timeNormal = value;
        }
    }

    public DateTime TimeReward
    {
        get
        {
            return timeReward;
        }

        set
        {
            timeReward = value;
        }
    }

    public DateTime TimeRevive
    {
        get
        {
            return timeRevive;
        }

        set
        {
            timeRevive = value;
        }
    }

    public bool RewardAd
    {
        get
        {
            return rewardAd;
        }

        set
        {
            rewardAd = value;
        }
    }

    public bool NormalAd
    {
        get
        {
            return normalAd;
        }

        set
        {
            normalAd = value;
        }
    }

    public bool ReviveAd
    {
        get
        {
            return reviveAd;
        }

        set
        {
            reviveAd = value;
        }
    }

    public bool Music
    {
        get
        {
            return music;
        }

        set
        {
            music = value;
        }
    }
}

//Only lets the save file deserialize into the save types
sealed class SaveControllerBinder : SerializationBinder
{
    /// <summary>
    /// Accepts a type by its full name only, ignoring the assembly name, and returns SaveController
    /// or DateTime. Any other name throws SerializationException, which LoadData catches.
    /// </summary>
    public override Type BindToType(string assemblyName, string typeName)
    {
        if (typeName == typeof(SaveController).FullName)
        {
            return typeof(SaveController);
        }
        if (typeName == typeof(DateTime).FullName)
        {
            return typeof(DateTime);
        }
        throw new SerializationException("Unexpected type in save file: " + typeName);
    }
}



//All the infos we want to save inside "switchGame.dat"
[System.Serializable]
class SaveController
{
    /// <summary>
    /// The private field names are written into the file with their values, so renaming one breaks
    /// the match with files already written.
    /// </summary>
    private int shield;
    private int nuke;
    private int check;

    private int gold;
    private int highscore;

    private int highestCheck;

    private DateTime timeReward;
    private DateTime timeNormal;
    private DateTime timeRevive;

    private bool rewardAd;
    private bool normalAd;
    private bool reviveAd;

    private bool music;

    public int GetShield()
    {
        return shield;
    }

    public int GetNuke()
    {
        return nuke;
    }

    public int GetCheck()
    {
        return check;
    }

    public int GetGold()
    {
        return gold;
    }

    public int GetHighscore()
    {
        return highscore;
    }

    public int GetHighestCheck()
    {
        return highestCheck;
    }

    public DateTime GetTimeNormal()
    {
        return timeNormal;
    }

    public DateTime GetTimeReward()
    {
        return timeReward;
    }

    public DateTime GetTimeRevive()
    {
        return timeRevive;
    }

    public bool GetNormalAd()
    {
        return normalAd;
    }

    public bool GetRewardAd()
    {
        return rewardAd;
    }

    public bool GetReviveAd()
    {
        return reviveAd;
    }

    public bool GetMusic()
    {
        return music;
    }

    //SAVE ALL INFOS IN A FUNCTION

    //Not part of the save and load string
    public void SaveAll(int shield_, int nuke_, int check_, int gold_, int highscore_, int highestCheck_, DateTime timeReward_, DateTime timeNormal_, DateTime timeRevive_, bool rewardAd_, bool normalAd_, bool reviveAd_, bool music_)
    {
        // The parameters go shield to highestCheck, then the reward, normal and revive times, then
        // the reward, normal and revive flags; same-typed arguments compile in any order, so they
        // must be passed in exactly this order.
        shield = shield_;
        nuke = nuke_;
        check = check_;
        gold = gold_;
        highscore = highscore_;
        highestCheck = highestCheck_;
        timeNormal = timeNormal_;
        timeRevive = timeRevive_;
        timeReward = timeReward_;
        normalAd = normalAd_;
        rewardAd = rewardAd_;
        reviveAd = reviveAd_;
        music = music_;
    }


    //SETTERS

    public void SetShield(int shield_)
    {
        shield = shield_;
    }

    public void SetNuke(int nuke_)
    {
        nuke = nuke_;
    }

    public void SetCheck(int check_)
    {
        check = check_;
    }

    public void SetGold(int gold_)
    {
        gold = gold_;
    }

    public void SetHighscore(int highscore_)
    {
        highscore = highscore_;
    }

    public void SetHighestCheck(int highestCheck_)
    {
        highestCheck = highestCheck_;
    }

    /// <summary>
    /// The setters store values with no checks; SaveData fills every field through them before
    /// serializing.
    /// </summary>
    public void SetTimeNormal(DateTime timeNormal_)
    {
        timeNormal = timeNormal_;
    }

    public void SetTimeReward(DateTime timeReward_)
    {
        timeReward = timeReward_;
    }

    public void SetTimeRevive(DateTime timeRevive_)
    {
        timeRevive = timeRevive_;
    }

    public void SetNormalAd(bool norm)
    {
        normalAd = norm;
    }

    public void SetReviveAd(bool rev)
    {
        reviveAd = rev;
    }

    public void SetRewardAd(bool rew)
    {
        rewardAd = rew;
    }

    public void SetMusic(bool music_)
    {
        music = music_;
    }
}
