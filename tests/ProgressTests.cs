/*
 * Checks how pickups, triggers and end-of-level checks report progress to the tracker and to
 * Steam. Each case builds a tracker with Tracker(), fires OnTriggerEnter2D through Enter or lets
 * start-up and update code run with Frames. It then reads a tracker bool by name through Flag, the
 * Steam achievement through Steam, and the tracker's achievements counter. Pickup and
 * OneTimeTrigger call Clean themselves because one test runs them several times, and each run
 * needs a fresh tracker for its count of 1 to hold.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Steamworks;
using Xunit;
using static Scene;

/// <summary>
/// The pickups, triggers and checks that set progress on the tracker and achievements at Steam.
/// </summary>
public class ProgressTests
{
    public ProgressTests()
    {
        Clean();
    }

    private static bool Flag(EnemiesAchivement tracker, string flag)
    {
        // GetField finds public fields only, so a misspelt or non-public name makes GetValue throw
        // on null and fails the test instead of reading false.
        return (bool)typeof(EnemiesAchivement).GetField(flag).GetValue(tracker);
    }

    private static void Pickup<T>(string flag, string achievement) where T : MonoBehaviour, new()
    {
        Clean();
        EnemiesAchivement tracker = Tracker();
        GameObject pickup = Make("Untagged");
        pickup.AddComponent<T>();
        // A Border collider must set nothing; only the player's entry sets the flag, the
        // achievement and a counter of exactly 1.
        Enter(pickup, Make("Border").AddComponent<Collider2D>());
        Assert.False(Flag(tracker, flag) || tracker.achievements > 0 || Steam(achievement));
        Enter(pickup, Player());
        Assert.True(Flag(tracker, flag) && Steam(achievement));
        Assert.Equal(1, tracker.achievements);
    }

    [Fact]
    public void PickupsSetTheirFlagAndAchievementForThePlayerOnly()
    {
        Pickup<ArmsAchivement>("GotArms", "GOT_ARMS");
        Pickup<HeadAchivement>("GotHead", "GOT_HEAD");
        Pickup<LegsAchivement>("GotLegs", "GOT_LEGS");
        Pickup<StickAchievement>("Stick", "GOT_STICK");
        Pickup<StoneAchivement>("Stone", "GOT_STONE");
        Pickup<WrongHeadAchivement>("GotWrongHead", "GOT_WRONG_HEAD");
    }

    [Fact]
    public void TrackerOutlivesScenesStaysUniqueAndSetsItsAchievementsAgain()
    {
        EnemiesAchivement tracker = Tracker();
        // The tracker survives loading Lvl-2, and a second tracker's object ends up destroyed, so
        // copy compares equal to null and the tag search finds the original.
        SceneManager.LoadScene("Lvl-2");
        GameObject copy = Make("PathTrigger");
        copy.AddComponent<EnemiesAchivement>();
        Assert.True(copy == null);
        Assert.Same(tracker, GameObject.FindGameObjectWithTag("PathTrigger").GetComponent<EnemiesAchivement>());

        string[] achievements = { "GOT_HEAD", "GOT_LEGS", "GOT_ARMS", "GOT_STICK", "GOT_STONE" };
        tracker.GotHead = tracker.GotLegs = tracker.GotArms = tracker.Stick = tracker.Stone = true;
        // After every Steam stat is reset, one frame is enough for the tracker to set again the
        // achievement of each flag that is true.
        SteamUserStats.ResetAllStats(true);
        Frames(1);
        Assert.All(achievements, a => Assert.True(Steam(a)));
    }

    private static void OneTimeTrigger<T>(string flag, string achievement) where T : MonoBehaviour, new()
    {
        Clean();
        EnemiesAchivement tracker = Tracker();
        GameObject trigger = Make("Untagged");
        trigger.AddComponent<T>();
        // The frame lets the trigger start up before the player enters; after the first entry the
        // component is removed, so the second entry leaves the counter at 1.
        Frames(1);
        Collider2D player = Player();
        Enter(trigger, player);
        Assert.True(Flag(tracker, flag) && Steam(achievement));
        Assert.Null(trigger.GetComponent<T>());
        Enter(trigger, player);
        Assert.Equal(1, tracker.achievements);
    }

    [Fact]
    public void HeroAndCowardCountTheFirstEntryOnly()
    {
        OneTimeTrigger<HeroAchievement>("Hero", "LVL3_HERO");
        OneTimeTrigger<CowardAchievement>("Coward", "LVL3_COWARD");
    }

    [Fact]
    public void SecretPathsCountOnceEachAndTheFourteenthUnlocksAllPaths()
    {
        EnemiesAchivement tracker = Tracker();
        GameObject[] paths = Enumerable.Range(0, 14).Select(i => Make("Untagged")).ToArray();
        foreach (GameObject path in paths)
        {
            path.AddComponent<PathAchievement>();
        }
        Frames(1);
        Collider2D player = Player();
        // Entering the same path twice counts it once; the first path sets Path and SECRET_PATH
        // with the counter at 2, and after all fourteen the counter is 16 with AllPaths set.
        Enter(paths[0], player);
        Enter(paths[0], player);
        Assert.True(tracker.Path && Steam("SECRET_PATH") && !Steam("SECRET_PATHS"));
        Assert.Equal(2, tracker.achievements);
        foreach (GameObject path in paths.Skip(1))
        {
            Enter(path, player);
        }
        Assert.Equal(14, tracker.SecretPathCount);
        Assert.True(tracker.AllPaths && Steam("SECRET_PATHS"));
        Assert.Equal(16, tracker.achievements);
    }

    [Fact]
    public void ClearingALevelIsReportedOncePerClearingForItsScene()
    {
        SceneManager.LoadScene("Lvl-hub");
        EnemiesAchivement tracker = Tracker();
        Make("Untagged").AddComponent<LevelAchievement>();
        GameObject enemy = Make("Enemy");
        // With the enemy active nothing is set; once it is disabled, two frames set E1, the hub
        // achievement and one finished level, and clearing it again counts a second finish.
        Frames(1);
        Assert.False(tracker.E1);
        enemy.SetActive(false);
        Frames(2);
        Assert.True(tracker.E1 && Steam("AllEnemies_Hub1"));
        Assert.Equal(1, tracker.levelfinished);
        Assert.Equal(1, tracker.achievements);
        enemy.SetActive(true);
        Frames(1);
        enemy.SetActive(false);
        Frames(1);
        Assert.Equal(2, tracker.levelfinished);

        string[,] levels =
        {
            { "Lvl-hub-lvl2", "E2", "AllEnemies_Hub2" }, { "Lvl-hub-lvl3", "E3", "AllEnemies_hub3" },
            { "Lvl-1", "E4", "AllEnemies_lvl1" }, { "Lvl-2", "E5", "AllEnemies_lvl2" },
            { "Lvl-3", "E6", "AllEnemies_lvl3" }, { "Lvl-3-boss", "E7", "AllEnemies_Boss" }
        };
        // Each scene maps to one flag and achievement when LevelCheck runs in it; Menu matches
        // none, so levelfinished ends at 2 + 6 = 8.
        for (int i = 0; i < levels.GetLength(0); i++)
        {
            SceneManager.LoadScene(levels[i, 0]);
            tracker.LevelCheck();
            Assert.True(Flag(tracker, levels[i, 1]) && Steam(levels[i, 2]));
        }
        SceneManager.LoadScene("Menu");
        tracker.LevelCheck();
        Assert.Equal(8, tracker.levelfinished);
        Assert.Equal(8, tracker.achievements);
    }

    [Fact]
    public void GameOverCountsTheFirstDeathOnly()
    {
        EnemiesAchivement tracker = Tracker();
        Make("Untagged").AddComponent<GameOverAchievement>();
        Frames(1);
        // A second GameOverAchievement in a later frame adds nothing, so the counter stays at 1.
        Make("Untagged").AddComponent<GameOverAchievement>();
        Frames(1);
        Assert.True(tracker.death);
        Assert.Equal(1, tracker.achievements);
    }

    [Fact]
    public void EndChecksLevelsAndDeathsAndAlwaysFinishesTheGame()
    {
        EnemiesAchivement tracker = Tracker();
        tracker.E1 = tracker.E2 = tracker.E3 = tracker.E4 = tracker.E5 = tracker.E6 = tracker.E7 = true;
        Make("Untagged").AddComponent<EndAchievement>();
        Frames(1);
        Assert.True(Steam("KILL_ENEMIES") && Steam("ZeroDeath") && Steam("FINISHED_GAME"));
        Assert.True(tracker.AllEnemies && tracker.ZeroDeath && tracker.FinishedGame);

        Clean();
        tracker = Tracker();
        // After a clean, E7 left false and death set mean only FINISHED_GAME is reported.
        tracker.E1 = tracker.E2 = tracker.E3 = tracker.E4 = tracker.E5 = tracker.E6 = tracker.death = true;
        Make("Untagged").AddComponent<EndAchievement>();
        Frames(1);
        Assert.True(!Steam("KILL_ENEMIES") && !Steam("ZeroDeath") && Steam("FINISHED_GAME"));
    }

    [Fact]
    public void ResetTurnsEveryAchievementOff()
    {
        // The SteamManager starts Steam before the two achievements are set, and one frame of
        // RESET clears both.
        Make("Untagged").AddComponent<SteamManager>();
        SteamUserStats.SetAchievement("GOT_HEAD");
        SteamUserStats.SetAchievement("FINISHED_GAME");
        Make("Untagged").AddComponent<RESET>();
        Frames(1);
        Assert.False(Steam("GOT_HEAD") || Steam("FINISHED_GAME"));
    }

    [Fact]
    public void AnimatedTextTypesItsTextBackALetterAFrameAndAPause()
    {
        GameObject label = Make("Untagged", 0, false);
        label.AddComponent<Text>().text = "Hi";
        label.AddComponent<AnimatedText>();
        label.SetActive(true);
        // With 0.01 s frames, "H" shows after the first frame, is still all that shows after four,
        // and "Hi" appears on the fifth.
        Frames(1, 0.01f);
        Assert.Equal("H", label.GetComponent<Text>().text);
        Frames(3, 0.01f);
        Assert.Equal("H", label.GetComponent<Text>().text);
        Frames(1, 0.01f);
        Assert.Equal("Hi", label.GetComponent<Text>().text);
    }

    [Fact]
    public void ControllerRefocusSelectsTheFirstObjectOnlyWhenNothingIsSelected()
    {
        GameObject first = Make("Untagged");
        GameObject other = Make("Untagged");
        GameObject ui = Make("Untagged", 0, false);
        EventSystem events = ui.AddComponent<EventSystem>();
        events.firstSelectedGameObject = first;
        ui.AddComponent<ControllerRefocus>();
        // One frame after activation ControllerRefocus selects the first object because nothing is
        // selected, and a later choice of another object is kept.
        ui.SetActive(true);
        Frames(1);
        Assert.Same(first, events.currentSelectedGameObject);
        events.SetSelectedGameObject(other);
        Frames(1);
        Assert.Same(other, events.currentSelectedGameObject);
    }
}
