/*
 * Each test starts a game through SceneTests and types commands with Do, then checks the returned
 * text or the live scene objects such as the level manager, the cubes and the save object. Launch
 * with a save action first runs and quits a game to seed the save. Launch and Restart both reuse
 * the test's own data folder, so each run loads whatever the run before it saved. That is how
 * purchases, highscores, checkpoints, cooldowns and settings are checked across a quit. Time moves
 * forward through "wait" commands, so the seconds given decide where in a wave each assertion
 * falls.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of shared/JOBS.md, typed into the game scene as a player would.
/// </summary>
public class JobTests : SceneTests
{
    [Fact]
    public void J1_LaunchShowsSavedProgressOnHome()
    {
        // Seeding highest checkpoint 10 makes the level list offer 0, 5 and 10. The rest of a
        // fresh save shows 3 shields, 3 nukes, 3 checks and 0 gold.
        Launch(save => save.HighestCheck = 10);

        string screen = scene.Screen();

        Assert.Equal(new[] { 3, 3, 3, 0 }, new[] { scene.levelManager.IntShield, scene.levelManager.IntNuke, scene.levelManager.IntCheck, scene.levelManager.Gold });
        Assert.Contains("[home] highscore \"Highscore: 0\" gold \"Gold: 0\" ad timer \"Ad in zero minute(s)\" levels (lvl:0*, lvl:5, lvl:10) [start]", screen);
        // Sound and music start off on a first launch; J15 switches them on.
        Assert.Contains("[sound: sound off]", screen);
        Assert.Contains("music off", screen);
    }

    [Fact]
    public void J2_StartBuildsTheStage()
    {
        Launch();

        // The screen is captured right after start, so the wave reads 0 and all four cubes are
        // still counted.
        string screen = Do("start");
        // Positions are read before the wait. Every cube is placed at z 24, and two seconds later
        // exactly two are below 24.
        Vector3[] placed = Cubes().Select(c => c.transform.position).ToArray();
        Do("wait 2");

        Assert.Contains("[in game] wave \"0\" enemies \"4\" [prev] [next] [nuke count \"3\"] [shield count \"3\"]", screen);
        Assert.Contains("[tutorial]", screen);
        Assert.All(placed, p => Assert.Equal(24, p.z));
        Assert.Equal(2, Cubes().Count(c => c.transform.position.z < 24));
    }

    [Fact]
    public void J3_ArrowsAndTouchZonesTurnThePlayerOnlyWhilePlaying()
    {
        Launch();
        // Before start the arrows must not turn the player, so the heading stays 0 to three
        // decimals.
        Do("press left", "wait 0.5", "release left", "wait 0.1");
        Assert.Equal(0, Heading(), 3);

        Do("start", "press left", "wait 0.3");
        // A left turn makes Heading negative, so the angles are negated to compare them as
        // positive numbers.
        double slow = -Heading();
        Do("wait 0.2");
        double before = -Heading();
        Do("wait 0.5");
        double fast = -Heading() - before;
        Do("release left", "wait 0.1");
        double stopped = Heading();
        Do("wait 0.5");

        // The first 0.3 s turn only 12 to 19 degrees. The half second from 0.5 s to 1.0 s turns
        // about 117.5 degrees, which is 235 degrees a second, so turning speeds up while the key
        // is held.
        Assert.InRange(slow, 12, 19);
        Assert.InRange(fast, 0.5 * 235 - 1, 0.5 * 235 + 1);
        // From 0.1 s after release the heading must not change for the next half second.
        Assert.Equal(stopped, Heading(), 3);

        Do("touch right", "wait 0.2");
        double touched = Heading() - stopped;
        Do("lift right", "wait 0.1");
        double lifted = Heading();
        Do("wait 0.5");

        // Holding the right touch zone for 0.2 s turns 8 to 13 degrees the positive way, and
        // lifting it stops the turn like releasing a key.
        Assert.InRange(touched, 8, 13);
        Assert.Equal(lifted, Heading(), 3);
    }

    [Fact]
    public void J4_ColourButtonsCycleTheBeamWithWrap()
    {
        Launch();
        // Before start the colour buttons are hidden, and Command reports that instead of
        // pressing.
        Assert.Contains("The next button is not on screen.", Do("next"));

        Do("start", "next", "next");
        string red = Do("next", "prev");
        string white = Do("next");

        Assert.Equal(0, scene.levelManager.IntBeam);
        Assert.Contains("beam red with end effect; floor health \"100\" tint (0.95, 0.84, 0.52)", red);
        Assert.Contains("beam white", white);
        // Colour index 0 is white: a white cube shows its mesh and hides its sprite child, and
        // every other colour does the reverse.
        Assert.All(Cubes(), c => Assert.Equal(ColourOf(c) == 0, c.GetComponent<MeshRenderer>().enabled));
        Assert.All(Cubes(), c => Assert.Equal(ColourOf(c) != 0, c.spriteHoody.GetComponent<SpriteRenderer>().enabled));
        // Color is compared field by field with exact floats, so this tint must match the game's
        // constant exactly.
        Assert.Equal(new Color(0.36f, 0.41f, 0.47f, 1), scene.floor.health.GetComponent<UnityEngine.UI.Text>().color);

        // After game over a next press must leave the beam index at 0.
        scene.levelManager.GameOver();
        Do("next");
        Assert.Equal(0, scene.levelManager.IntBeam);
    }

    [Fact]
    public void J5_BeamOfTheCubesColourKillsIt()
    {
        Launch();
        Do("sound", "start");
        // The front cube is the one at x 0. The beam is cycled to its colour because only the
        // matching colour hurts a cube.
        EnemyBehviour front = Cubes().Single(c => c.transform.position.x == 0);
        BeamOnColourOf(front);

        string screen = Do("wait 3.5");

        Assert.False(front.gameObject.activeSelf);
        // One kill gives 10 gold. The sound is counted only because "sound" was typed before start
        // to switch it on.
        Assert.Equal(10, scene.levelManager.Gold);
        Assert.Contains("enemies \"3\"", screen);
        Assert.Contains("CubeSound played x1", screen);
        // ColourOf indexes GetColors, so this array follows the same order. The death effect must
        // be gone one second later.
        string effect = new[] { "WhiteDeath", "GreenDeath", "BlueDeath", "RedDeath" }[ColourOf(front)];
        Assert.Contains("effects: " + effect + " (0.0, ", screen);
        Assert.DoesNotContain("effects:", Do("wait 1"));
    }

    [Fact]
    public void J6_LastCubeEndsTheWaveAndTheNextStageFollows()
    {
        // Picking level 10 brings the rotating obstacle group, whose easy child is shown and
        // already turned two seconds in.
        Launch(save => save.HighestCheck = 10);
        Do("pick 10", "start", "wait 2");
        GameObject rotating = scene.spawner.obstacleParents[0];
        Assert.True(rotating.GetComponent<RotateMe>().easy.activeSelf);
        Assert.NotEqual(Quaternion.identity, rotating.transform.rotation);

        string screen = Do("wait 6", "shield", "wait 6", "nuke");

        // By the nuke at 12 s no cube is left, so the wave is over and the counter already shows
        // wave 11.
        Assert.Contains("[in game] wave \"11\" enemies \"0\"", screen);
        Assert.Contains("[end of wave] next wave in \"7\"", screen);
        Assert.Equal(11, scene.levelManager.Level);
        // The gold is read from the SaveLoad object rather than the level manager.
        Assert.Equal(140, scene.saveLoad.Gold);
        // The end of the wave hides the easy child and resets the group's rotation to identity.
        Assert.False(rotating.GetComponent<RotateMe>().easy.activeSelf);
        Assert.Equal(Quaternion.identity, rotating.transform.rotation);
        // The countdown reads 7 and then 4 three seconds later. After 4.1 more seconds it is gone
        // and the next wave brings 13 cubes.
        Assert.Contains("next wave in \"4\"", Do("wait 3"));

        screen = Do("wait 4.1");
        Assert.DoesNotContain("[end of wave]", screen);
        Assert.Contains("enemies \"13\"", screen);
    }

    [Fact]
    public void J7_ACubeReachingThePlayerCostsHealthUnlessShielded()
    {
        Launch();
        // With no input, the floor health falls from 100 to 90 and the enemy count from 4 to 2 by
        // 12.9 s.
        Assert.Contains("floor health \"90\"", Do("start", "wait 12.9"));
        Assert.Equal(2, scene.levelManager.EnemyCount);

        string screen = Do("shield", "wait 5");

        // With the shield up, five more seconds cost no health and the level has not moved past 1.
        Assert.Contains("floor health \"90\"", screen);
        Assert.Equal(1, scene.levelManager.Level);
    }

    [Fact]
    public void J8_GameOverShowsTheEndScreenAndKeepsTheHighscore()
    {
        Launch(save => save.HighestCheck = 5);
        // Level 5 without input reaches game over by 32 s, when the end screen is read.
        Do("pick 5", "start", "wait 30");

        string screen = Do("wait 2");

        // No check was spent, so 3 remain, and level 5 beats the old highscore of 0.
        Assert.Contains("[end] gold \"Gold: 100\" level \"Lvl: 5\" checks \"3 Checks\" new highscore \"New Highscore: 5\" [revive] levels (lvl:0*, lvl:5) [restart] [home]", screen);
        Assert.DoesNotContain("cubes:", screen);
        Assert.DoesNotContain("[floor]", screen);

        // The new highscore is kept across a restart.
        Restart();
        Assert.Contains("highscore \"Highscore: 5\"", scene.Screen());
    }

    [Fact]
    public void J9_ClaimingACheckpointAddsItsLevelOnce()
    {
        Launch(save => save.HighestCheck = 5);
        Do("pick 5", "start");
        // The level is set directly so that game over sees level 10, which is 5 above the highest
        // checkpoint 5, and a checkpoint is offered.
        scene.levelManager.Level = 10;
        scene.levelManager.GameOver();
        Assert.Contains("checkpoint \"Checkpoint lvl 10 available\" [claim]", scene.Screen());

        string screen = Do("claim");
        scene.overseer.SetCheck();

        // Claiming spends one check, 3 to 2, adds lvl:10 to the list and removes the claim button.
        Assert.Contains("checks \"2 Checks\"", screen);
        Assert.Contains("levels (lvl:0*, lvl:5, lvl:10)", screen);
        Assert.DoesNotContain("[claim]", screen);
        Assert.Equal(10, scene.levelManager.HighestCheck);
        // Both the raised highest checkpoint and the spent check survive a restart.
        Restart();
        Assert.Equal(new[] { 10, 2 }, new[] { scene.levelManager.HighestCheck, scene.levelManager.IntCheck });
    }

    [Fact]
    public void J10_ReviveResumesAtTheLevelWithHalfHealth()
    {
        Launch();
        Do("start", "wait 1");
        scene.levelManager.GameOver();

        string screen = Do("revive");

        // Revive plays an ad. Once the ad reports Finished, the same wave restarts with 4 cubes
        // and half of the 100 floor health.
        Assert.Contains("ad shown: revive Finished", screen);
        Assert.Contains("[in game] wave \"0\" enemies \"4\"", screen);
        Assert.DoesNotContain("[end]", screen);
        Assert.Contains("floor health \"50\"", screen);
        // After a restart the 5-minute revive cooldown is still running, so a second game over
        // shows the timer and hides the revive button.
        Restart();
        Do("start");
        scene.levelManager.GameOver();
        Assert.Contains("revive timer \"Revive availbe in 5 minute(s)\"", scene.Screen());
        Assert.Contains("The revive button is not on screen.", Do("revive"));
    }

    [Fact]
    public void J11_HomeLeavesTheEndScreenRefreshed()
    {
        Launch();
        // The nuke at 2 s kills the two cubes released by then, giving 20 gold at 10 a kill.
        Do("start", "wait 2", "nuke");
        scene.levelManager.GameOver();

        string screen = Do("home");

        Assert.Contains("[home] highscore \"Highscore: 0\" gold \"Gold: 20\" ad timer \"Ad in zero minute(s)\" levels (lvl:0*)", screen);
        Assert.DoesNotContain("[end]", screen);
        Assert.DoesNotContain("[in game]", screen);
        // Going home also resets the player's heading to 0 and switches the beam off.
        Assert.Contains("player heading 0°, beam off", screen);
    }

    [Fact]
    public void J12_NukeKillsReleasedCubesAndShieldBlocksDamage()
    {
        Launch();
        Do("sound", "start", "wait 1.5");

        string screen = Do("nuke");

        // The nuke count drops from 3 to 2, and two of the four cubes are gone from both the count
        // and the scene.
        Assert.Contains("nuke count \"2\"", screen);
        Assert.Contains("NukeSound played x1", screen);
        Assert.Contains("effects: Nuke", screen);
        Assert.Equal(2, scene.levelManager.EnemyCount);
        Assert.Equal(2, Cubes().Length);

        // The shield goes up 12.5 s in, before health was lost in J7, so health stays 100 and the
        // shield count ends at 2. Three nuke presses with 2 left end at 0, not below.
        Do("wait 11", "shield", "wait 7");
        Assert.Contains("floor health \"100\"", Do("nuke", "nuke", "nuke"));
        Assert.Equal(0, scene.levelManager.IntNuke);
        Assert.Equal(2, scene.levelManager.IntShield);
    }

    [Fact]
    public void J13_ShopSellsForGoldAndThePurchaseSurvivesAQuit()
    {
        Launch(save => save.Gold = 5000);

        string shop = Do("shop");
        string bought = Do("buy shield");
        string gone = Do("wait 4.1");

        Assert.Contains("shield price \"1500 gold\" nuke price \"2200 gold\" check price \"2500 gold\"", shop);
        // Starting from 5000, the shield at 1500 leaves 3500. The check at 2500 then leaves 1000,
        // which is below the nuke's 2200, so that buy is refused.
        Assert.Contains("gold \"Gold: 3500\"", bought);
        Assert.Contains("shield message \"Purchase Completed\"", bought);
        // Each purchase message clears itself within 4.1 s.
        Assert.DoesNotContain("message", gone);
        Assert.Contains("check message \"Purchase Completed\"", Do("buy check"));
        Assert.Contains("nuke message \"Not enough gold\"", Do("wait 4.1", "buy nuke"));
        Restart();
        // After a restart there is one more shield and one more check on the starting 3, no extra
        // nuke, and 1000 gold.
        Assert.Equal(new[] { 4, 3, 4, 1000 }, new[] { scene.levelManager.IntShield, scene.levelManager.IntNuke, scene.levelManager.IntCheck, scene.levelManager.Gold });
    }

    [Fact]
    public void J14_ARewardedAdGivesGoldThenCoolsDown()
    {
        Launch();
        // On a fresh save the reward is available at once.
        Assert.Contains("[ads] reward timer \"Available in zero minute(s)\"", Do("ads"));

        string screen = Do("watch ad");
        // A second watch during the 5-minute cooldown shows no ad, and neither does ShowAnAd with
        // an empty placement.
        string again = Do("watch ad");

        Assert.Contains("ad shown: rewardedVideo Finished", screen);
        Assert.Contains("[confirmation] message \"Gold received, thank you for watching.\"", screen);
        Assert.Contains("reward timer \"Available in 5 minute(s)\"", screen);
        Assert.DoesNotContain("ad shown", again);
        scene.advertise.ShowAnAd("");
        Assert.DoesNotContain("ad shown", scene.Screen());
        // The 1650 reward gold is read on the screen after the ads panel is closed.
        Assert.Contains("gold \"Gold: 1650\"", Do("close ads"));
    }

    [Fact]
    public void J15_SoundToggleIsKeptAfterAQuit()
    {
        Launch();

        // Switching sound on also starts the music, and both are still on after a restart.
        string screen = Do("sound");
        Restart();

        Assert.Contains("[sound: sound on]", screen);
        Assert.Contains("music playing", screen);
        Assert.Contains("[sound: sound on]", scene.Screen());
        Assert.Contains("music playing", scene.Screen());
    }

    [Fact]
    public void J16_QuitWritesTheSaveAndOnlySaveDataIsRead()
    {
        Launch();
        Do("ads", "watch ad");
        string file = Path.Combine(dataPath, "switchGame.dat");
        // The file is deleted after the reward. It exists after the restart and still holds 1650
        // gold, so quitting writes the save again.
        File.Delete(file);

        Restart();

        Assert.True(File.Exists(file));
        Assert.Equal(1650, scene.levelManager.Gold);
        // A list and a date are written with BinaryFormatter in place of the save. Each launch
        // must ignore them and start from 3 shields and 0 gold, with the scene's SaveLoad as the
        // shared instance.
        foreach (object other in new object[] { new System.Collections.Generic.List<int> { 1 }, DateTime.Now })
        {
            using (FileStream foreign = File.Create(file))
            {
                new BinaryFormatter().Serialize(foreign, other);
            }
            Launch();
            Assert.Same(scene.saveLoad, SaveLoad.sl);
            Assert.Equal(new[] { 3, 0 }, new[] { scene.levelManager.IntShield, scene.levelManager.Gold });
            // The restart after each foreign file loads 3 shields again, so the quit wrote a
            // readable save over it.
            Restart();
            Assert.Equal(3, scene.levelManager.IntShield);
        }
    }

    [Fact]
    public void J17_CheatsRaiseHighscoreAndCheckpointTo80()
    {
        Launch();
        // Cheats typed before start raise the highscore to 80 and extend the checkpoint list to
        // lvl:80 once the game ends.
        Do("cheats", "start");
        scene.levelManager.GameOver();

        string screen = Do("home");

        Assert.Contains("highscore \"Highscore: 80\"", screen);
        Assert.Contains("lvl:75, lvl:80)", screen);
    }
}

/// <summary>
/// J18, the nearest-face demo, on its own scene.
/// </summary>
public class HighlightTests
{
    [Fact]
    public void J18_OnlyTheFaceUnderTheProbeIsBlue()
    {
        // This scene is built directly instead of through SceneTests, so it has no save folder.
        var demo = new HighlightScene(0);
        Vector3 start = demo.probe.transform.position;

        demo.Command("wait 4");

        ProBuilder2.Common.pb_Object plane = demo.Plane;
        Vector3 probe = demo.probe.transform.position;
        int blue = Assert.Single(demo.BlueFaces());
        // The blue face's corners are its distinct vertex indices, moved into world space by the
        // plane's position.
        Vector3[] corners = plane.faces[blue].distinctIndices.Select(i => plane.transform.position + plane.vertices[i]).ToArray();
        Assert.Equal(625, plane.faces.Length);
        Assert.NotEqual(start.x, probe.x);
        // After 4 s the probe has moved along x and lies inside the x and z bounds of the single
        // blue face, which is 2 units wide.
        Assert.InRange(probe.x, corners.Min(c => c.x), corners.Max(c => c.x));
        Assert.InRange(probe.z, corners.Min(c => c.z), corners.Max(c => c.z));
        Assert.Equal(2, corners.Max(c => c.x) - corners.Min(c => c.x), 3);
        Assert.Contains("camera at (25.00, 40.00, 0.00), looking down 65°", demo.Screen());
    }
}
