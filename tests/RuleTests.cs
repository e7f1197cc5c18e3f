/*
 * Each test isolates one rule behind the jobs: a cube's health under the beam, obstacle cover, the
 * checkpoint gate, the object pool, ad gates and cooldowns, a single SaveLoad, generated stages
 * and moving obstacles. Several tests set state directly, such as the level before GameOver or an
 * obstacle child, to reach a branch without playing through to it. Launch with a save action
 * reuses the test's data folder, so a later Launch keeps what earlier runs saved.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// The rules the jobs rest on, and their branches.
/// </summary>
public class RuleTests : SceneTests
{
    [Fact]
    public void OnlyAReleasedCubeIsHurtAndTheWrongColourHealsIt()
    {
        Launch();
        Do("start");
        EnemyBehviour waiting = Cubes().Last();
        // The last cube is still waiting right after start, so a hit leaves it at 100.
        waiting.GettingHit(50);
        Assert.Equal(100, waiting.Health);

        Do("wait 0.1");
        EnemyBehviour released = Cubes().First();
        // Next is pressed until the beam's colour differs from the released cube's.
        while (scene.levelManager.IntBeam == ColourOf(released))
        {
            Do("next");
        }
        released.GettingHit(50);
        // A wrong-colour hit of 50 heals by half of that, so 100 becomes 125. The matching colour
        // then takes the full 50 off, leaving 75.
        Assert.Equal(125, released.Health);
        BeamOnColourOf(released);
        released.GettingHit(50);
        Assert.Equal(75, released.Health);
    }

    [Fact]
    public void AnObstacleInFrontKeepsTheCubeBehindSafe()
    {
        Launch();
        Do("start");
        // The easy child is switched on by hand. The beam then stops at (0.0, 6.0) with its end
        // effect, and the front cube keeps 100 health.
        scene.spawner.obstacleParents[0].GetComponent<RotateMe>().easy.SetActive(true);
        EnemyBehviour front = Cubes().Single(c => c.transform.position.x == 0);
        BeamOnColourOf(front);

        string screen = Do("wait 4");

        Assert.Equal(100, front.Health);
        Assert.Contains("to (0.0, 6.0) with end effect", screen);
    }

    [Fact]
    public void ACheckpointIsOfferedOnlyFiveAboveTheHighestWithChecksLeft()
    {
        Launch(save => save.HighestCheck = 5);
        Do("start");
        scene.levelManager.Level = 9;
        scene.levelManager.GameOver();
        // Level 9 is only 4 above the highest checkpoint 5, so no claim is offered.
        Assert.DoesNotContain("[claim]", scene.Screen());

        // The data folder is reused, so the highest checkpoint is still 5 and level 10 is high
        // enough. Only the zero checks left keep the claim away.
        Launch(save => save.Check = 0);
        Do("start");
        scene.levelManager.Level = 10;
        scene.levelManager.GameOver();
        Assert.DoesNotContain("[claim]", scene.Screen());
    }

    [Fact]
    public void ThePoolReusesAFreeObjectAndGrowsByOneWhenAllAreInUse()
    {
        Launch();
        // Eight objects are taken and switched on, so the ninth request must create a new object.
        GameObject[] taken = Enumerable.Range(0, 8).Select(_ => Take("whiteDeath")).ToArray();

        GameObject grown = Take("whiteDeath");
        // Switching one object off frees it, and the next request returns that same object instead
        // of growing the pool.
        taken[3].SetActive(false);

        Assert.Equal(8, taken.Distinct().Count());
        Assert.DoesNotContain(grown, taken);
        Assert.Same(taken[3], scene.pool.GetGameobjectFromPool("whiteDeath"));
    }

    private GameObject Take(string key)
    {
        GameObject taken = scene.pool.GetGameobjectFromPool(key);
        taken.SetActive(true);
        return taken;
    }

    [Fact]
    public void ASkippedRewardedAdGivesNoGoldAndNoCooldown()
    {
        Launch();

        // A skipped ad gives the skip message, no gold and no cooldown. After 3.1 s a second watch
        // plays and pays, and 1650 is exactly one reward from a 0 start.
        string skipped = Do("ads", "skip ad", "watch ad");
        string watched = Do("wait 3.1", "watch ad");

        Assert.Contains("ad shown: rewardedVideo Skipped", skipped);
        Assert.Contains("message \"You skipped the ad = no gold :(\"", skipped);
        Assert.Contains("ad shown: rewardedVideo Finished", watched);
        Assert.Equal(1650, scene.levelManager.Gold);
    }

    [Fact]
    public void TheNormalAdComesOnHomeFromCheckpoint5AndThenWaits20Minutes()
    {
        Launch();
        // A fresh save, with highest checkpoint 0, gets no normal ad on home.
        Assert.DoesNotContain("ad shown", Do("wait 2"));

        Launch(save => save.HighestCheck = 5);
        // With checkpoint 5 saved but the game started at once, there is still no ad.
        Assert.DoesNotContain("ad shown", Do("start", "wait 2"));

        Launch();
        // A launch that stays on home with checkpoint 5 saved shows the ad within 1.5 s and sets a
        // 20-minute timer. Neither 2 more seconds nor the next launch brings a second ad.
        string shown = Do("wait 1.5");
        string later = Do("wait 2");
        Launch();

        Assert.Contains("ad shown: video Finished", shown);
        Assert.Contains("ad timer \"Ad in 20 minute(s)\"", shown);
        Assert.DoesNotContain("ad shown", later);
        Assert.DoesNotContain("ad shown", Do("wait 2"));
    }

    [Fact]
    public void ASecondSaveLoadLoadsThenDestroysItself()
    {
        Launch(save => save.Gold = 77);

        // A second SaveLoad added to the running scene still loads the saved 77 gold. Yet
        // SaveLoad.sl stays the scene's, and only one SaveLoad is left after 0.1 s.
        SaveLoad second = new GameObject("SaveLoad").AddComponent<SaveLoad>();
        Do("wait 0.1");

        Assert.Equal(77, second.Gold);
        Assert.Same(scene.saveLoad, SaveLoad.sl);
        Assert.Single(GameObject.FindObjectsOfType<SaveLoad>());
    }

    [Fact]
    public void StagesAbove70AreGenerated()
    {
        Launch(save => save.HighestCheck = 75);

        // Level 75 is above 70, so its stage is generated: the screen says so, 20 to 29 cubes come
        // and obstacle groups are placed. Game over removes the label.
        string screen = Do("pick 75", "start");

        Assert.Contains("generated \"generated\"", screen);
        Assert.InRange(scene.levelManager.EnemyCount, 20, 29);
        Assert.Contains("obstacles: group ", screen);
        scene.levelManager.GameOver();
        Assert.DoesNotContain("generated", scene.Screen());
    }

    [Fact]
    public void GameOverStopsReleasesAndReturnsMovingObstacles()
    {
        Launch(save => save.HighestCheck = 30);
        Assert.Contains("moving obstacles: ", Do("pick 30", "start", "shield", "wait 10.5"));

        scene.levelManager.GameOver();
        // Five seconds after game over no cube has been released and no obstacle, moving or not,
        // is on screen.
        string screen = Do("wait 5");

        Assert.Empty(Cubes());
        Assert.DoesNotContain("moving obstacles", screen);
        Assert.DoesNotContain("obstacles: ", screen);

        Do("pick 30", "restart");
        // After a restart the eight moving obstacles are sampled at start, at 8.9 s and at 10.5 s.
        // At 10.5 s each must be more than half as far from its start as at 8.9 s.
        Vector3[] start = Moving();
        Do("wait 8.9");
        Vector3[] end = Moving();
        Do("wait 1.6");
        Vector3[] back = Moving();
        Assert.All(Enumerable.Range(0, 8), i => Assert.True(Vector3.Distance(back[i], start[i]) > Vector3.Distance(end[i], start[i]) / 2));
    }

    private static Vector3[] Moving()
    {
        return GameObject.FindObjectsOfType<ObstacleUpDown>().Select(o => o.transform.position).ToArray();
    }

    [Fact]
    public void AnImageAdStandsInForTheNormalAdWithItsGateAndCooldown()
    {
        Launch();
        // With the video placement marked as not loaded, an image ad is shown in its place.
        Advertisement.notLoaded.Add("video");
        // At highest checkpoint 0 the image ad is held back, just like the normal ad.
        Assert.DoesNotContain("ad shown", Do("wait 3"));

        Launch(save => save.HighestCheck = 5);
        Advertisement.notLoaded.Add("video");
        string screen = Do("wait 3.5");

        // With checkpoint 5 it is shown exactly once within 3.5 s and starts the same 20-minute
        // timer.
        Assert.Single(screen.Split('\n'), line => line.StartsWith("ad shown: image Finished"));
        Assert.Contains("ad timer \"Ad in 20 minute(s)\"", screen);
    }
}
