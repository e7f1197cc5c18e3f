/*
 * Shows Unity Ads placements and enforces a cooldown for each of three kinds: rewarded video (5
 * minutes), normal video (20 minutes) and revive (5 minutes). Awake reads each kind's availability
 * flag and last-watched time from SaveLoad. The result callbacks turn the flag off and stamp the
 * time, and UpdateStats writes both back. CheckOnTime runs at Start and on the home and game-over
 * events, and turns a flag back on once its cooldown has passed. GetTimeTill turns the same
 * cooldowns into minutes for display, while a coroutine keeps offering normal videos until a game
 * starts or a normal ad is used up.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using System;

public class Advertise : MonoBehaviour {
    public static Advertise adv;


    private SaveLoad sl;
    private UIOverseer uiOver;
    private LevelManager lm;

    /// <summary>
    /// Exposes the stamp of the last finished rewarded video, loaded from SaveLoad in Awake and
    /// replaced by SetTimeSeenAds.
    /// </summary>
    public DateTime TimeRewardAd
    {
        get { return timeRewardAd; }
    }

    

    
    

    // Grabe die DATETIMES aus *sl
    private DateTime timeRewardAd;
    private DateTime timeNormalAd;
    private DateTime timeReviveAd;

    

    /// <summary>
    /// Scratch values for CheckOnTime; each branch overwrites diff before reading it.
    /// </summary>
    private TimeSpan diff;
    private DateTime dt;

    /// <summary>
    /// Scratch values for GetTimeTill, overwritten on every call.
    /// </summary>
    private DateTime timeDummy;
    private TimeSpan timeDummyDiff;
    private double dummyCounter;

    //declare bool
    private string myGameId = "YOUR_UNITY_ADS_GAME_ID";
    /// <summary>
    /// True means that kind of ad may be shown; a used ad sets its flag false until CheckOnTime
    /// sees the cooldown pass. These initial values are replaced from SaveLoad in Awake.
    /// </summary>
    private bool rewardAd = true;
    private bool normalAd = true;
    private bool reviveAd = true;


    private Coroutine dummyCor;

	/// <summary>
	/// GetStats reads SaveLoad.sl right away, so that singleton must already be assigned when this
	/// Awake runs.
	/// </summary>
	void Awake () {
        adv = this;
        sl = SaveLoad.sl;

        Advertisement.Initialize(myGameId);
        GetStats();
    }

    void Start () {
        uiOver = UIOverseer.userInter;
        lm = LevelManager.lm;

        // Checks the saved stamps against the clock once at launch, so cooldowns that ran out
        // while the app was closed are lifted.
        CheckOnTime();

        LevelManager.homeEvent += CheckOnTime;
        LevelManager.gameOverEvent += CheckOnTime;
        LevelManager.startGameEvent += StopLooking;

        // The handle is kept so StopLooking can end this loop when a game starts.
        dummyCor = StartCoroutine(WaitForAD());
    }

    //================================ SETTINGS =============================

    private void GetStats()
    {
        timeRewardAd = sl.TimeReward;
        timeNormalAd = sl.TimeNormal;
        timeReviveAd = sl.TimeRevive;

        rewardAd = sl.RewardAd;
        normalAd = sl.NormalAd;
        reviveAd = sl.ReviveAd;
        
    }
    private void UpdateStats()
    {
        sl.TimeReward = timeRewardAd;
        sl.TimeNormal = timeNormalAd;
        sl.TimeRevive = timeReviveAd;

        sl.RewardAd = rewardAd;
        sl.NormalAd = normalAd;
        sl.ReviveAd = reviveAd;

        sl.SaveData();
    }

    // ================================ ADS ================================
    private void StopLooking()
    {
        StopCoroutine(dummyCor);
    }

    /// <summary>
    /// Tries a normal video once per second while normalAd is true. The loop ends when a finished
    /// or skipped normal ad sets normalAd false, or when StopLooking stops it; ShowAnAd also needs
    /// HighestCheck of at least 5 before anything is shown.
    /// </summary>
    IEnumerator WaitForAD()
    {
        while (normalAd)
        {
            ShowAnAd("video");
            yield return new WaitForSeconds(1f);
        }
        yield return null;
    }

    public void CheckOnTime()
    {
        // A flag comes back only when strictly more than its cooldown has passed. For example, a
        // normal ad stamped 25 minutes ago gives 25 > 20, so normalAd turns true and a normal
        // video is offered straight away.
        dt = DateTime.Now;

        if (!rewardAd)
        {
            diff = dt.Subtract(timeRewardAd);
            if (diff.TotalMinutes > 5)
            {
                rewardAd = true;
            }
        }
        if (!normalAd)
        {
            diff = dt.Subtract(timeNormalAd);
            if (diff.TotalMinutes > 20)
            {
                normalAd = true;
                ShowAnAd("video");
            }
        }
        if (!reviveAd)
        {
            diff = dt.Subtract(timeReviveAd);
            if (diff.TotalMinutes > 5)
            {
                reviveAd = true;
            }
        }
    }

    /// <summary>
    /// Stamps the current time for the named kind and then persists all stamps and flags; an
    /// unrecognised name stamps nothing but still saves.
    /// </summary>
    private void SetTimeSeenAds(string adName)
    {
        if (adName.Equals("video"))
        {
            timeNormalAd = DateTime.Now;
        }
        else if (adName.Equals("rewardedVideo"))
        {
            timeRewardAd = DateTime.Now;
        }
        else if (adName.Equals("revive"))
        {
            timeReviveAd = DateTime.Now;
        }
        UpdateStats();
    }
    
    public void ShowAnAd(string typeAd)
    {
        // An empty placement name is passed on as null.
        if (string.Equals(typeAd, string.Empty))
        {
            typeAd = null;
        }

        // Each branch sets the handler for its own placement. An ad shown without a handler gives
        // no reward and starts no cooldown.
        var options = new ShowOptions();

        // When the requested placement is ready, each kind is shown only if its flag is on; the
        // normal video also needs HighestCheck of 5 or more.
        if (Advertisement.IsReady(typeAd))
        {
            if (string.Equals(typeAd, "rewardedVideo"))
            {
                options.resultCallback = AdvertiseRewardCallBackHandler;

                if (rewardAd)
                {
                    Advertisement.Show(typeAd, options);
                }
            }
            else if (string.Equals(typeAd, "video"))
            {
                options.resultCallback = NormalRewardCallBackHandler;

                if (normalAd && lm.HighestCheck >=5)
                {
                    Advertisement.Show(typeAd, options);
                }
            }
            else if (string.Equals(typeAd, "revive"))
            {
                options.resultCallback = ReviveRewardCallBackHandler;

                if (reviveAd)
                {
                    Advertisement.Show(typeAd, options);
                }
            }
        }
        else if (Advertisement.IsReady("image"))
        {
            if (!string.Equals(typeAd, "video"))
            {
                Advertisement.Show("image", options);
            }
            // In place of a normal ad, the image ad keeps the normal ad's level gate and cooldown.
            else if (normalAd && lm.HighestCheck >= 5)
            {
                options.resultCallback = NormalRewardCallBackHandler;
                Advertisement.Show("image", options);
            }
        }
        else if (string.Equals(typeAd, "rewardedVideo"))
        {
            // Only a rewarded request with neither its placement nor the image ready tells the
            // player; the other kinds give no message.
            uiOver.ShowAndAdjustPanel("Sorry, there is no ad available. Try again later");
        }
    }

    /// <summary>
    /// Only a finished revive ad revives the player and starts the 5-minute revive cooldown;
    /// skipped or failed results change nothing.
    /// </summary>
    private void ReviveRewardCallBackHandler(ShowResult myResult)
    {
        switch (myResult)
        {
            case ShowResult.Finished:
                reviveAd = false;
                
                SetTimeSeenAds("revive");
                uiOver.UpdateTimerAds("revive");

                uiOver.Revived();
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }

    private void AdvertiseRewardCallBackHandler(ShowResult myResult)
    {
        switch (myResult)
        {
            case ShowResult.Finished:
                rewardAd = false;

                SetTimeSeenAds("rewardedVideo");
                uiOver.UpdateTimerAds("rewardedVideo");

                uiOver.ShowAndAdjustPanel("Gold received, thank you for watching.");
                // ChangeMoney subtracts its argument, so -1650 adds 1650 gold (200 becomes 1850);
                // it also refreshes the home gold display and saves.
                lm.ChangeMoney(-1650);

                break;
            case ShowResult.Skipped:
                uiOver.ShowAndAdjustPanel("You skipped the ad = no gold :(");
                break;
            case ShowResult.Failed:
                uiOver.ShowAndAdjustPanel("Sorry, there is no ad available. Try again later");
                break;
        }
    }

    /// <summary>
    /// A skipped normal ad starts the 20-minute cooldown just as a finished one does. Only a
    /// failure leaves normalAd on, so WaitForAD tries again a second later.
    /// </summary>
    private void NormalRewardCallBackHandler(ShowResult myResult)
    {
        switch (myResult)
        {
            case ShowResult.Finished:
                normalAd = false;

                SetTimeSeenAds("video");
                uiOver.UpdateTimerAds("video");

                break;
            case ShowResult.Skipped:
                normalAd = false;

                SetTimeSeenAds("video");
                uiOver.UpdateTimerAds("video");
                break;
            case ShowResult.Failed:

                break;
        }
    }


    
    /// <summary>
    /// Returns the whole minutes left on a kind's cooldown as text, "zero" once more than the
    /// cooldown has passed, or "Nothing" for an unknown name. It reads only the stamps, not the
    /// flags. Example: a revive stamp 2.4 minutes old gives 5 - 2.4 = 2.6, which rounds to "3".
    /// </summary>
    public string GetTimeTill(string typeOfAd)
    {       // *Time to Text
        timeDummy = DateTime.Now;

        if (typeOfAd.Equals("rewardedVideo"))
        {
            timeDummyDiff = timeDummy.Subtract(timeRewardAd);
            if (timeDummyDiff.TotalMinutes > 5)
            {
                return "zero";
            }
            dummyCounter = 5 - timeDummyDiff.TotalMinutes;
            dummyCounter = Mathf.Round((float)dummyCounter);
            return dummyCounter.ToString();
        }
        else if (typeOfAd.Equals("video"))
        {
            timeDummyDiff = timeDummy.Subtract(timeNormalAd);
            if (timeDummyDiff.TotalMinutes > 20)
            {
                return "zero";
            }
            dummyCounter = 20 - timeDummyDiff.TotalMinutes;
            dummyCounter = Mathf.Round((float)dummyCounter);
            return dummyCounter.ToString();
        }
        else if (typeOfAd.Equals("revive"))
        {
            timeDummyDiff = timeDummy.Subtract(timeReviveAd);
            if (timeDummyDiff.TotalMinutes > 5)
            {
                return "zero";
            }
            dummyCounter = 5 - timeDummyDiff.TotalMinutes;
            dummyCounter = Mathf.Round((float)dummyCounter);
            return dummyCounter.ToString();
        }

        return "Nothing";
    }
}
