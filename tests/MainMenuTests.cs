/*
 * Drives the main menu through SceneTest. Each test starts the program on fresh PlayerPrefs and
 * runs commands: method calls on named objects, key presses and waits. It then checks saved prefs,
 * texts, object activity and the loaded scene. Waits give coroutines time to run before the
 * checks, and random enemy spawning is checked only against ranges.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MainMenuTests : SceneTest
{
    [Fact]
    public void StartUpWritesRewardsMaxLevelsAndKillerProgress()
    {
        Start("killerLevelProgress_3=1");
        // First-pass rewards are 100 + 50 * i; repeat rewards are 20% rounded up to a multiple of 25.
        Assert.Equal(25, PlayerPrefs.GetInt("KillerLevelRewardNotFirst_0"));
        // Index 10 earns 100 + 50 * 10 = 600 the first time; 20% of that is 120, which rounds up
        // to 125.
        Assert.Equal(125, PlayerPrefs.GetInt("ParkourLevelRewardNotFirst_10"));
        Assert.Equal(0, PlayerPrefs.GetInt("KillerLevelRewardNotFirst_19"));
        Assert.Equal(19, PlayerPrefs.GetInt("maxParkourLevelID"));
        Assert.Equal(20, PlayerPrefs.GetInt("maxKillerLevelID"));
        // Saved progress stays; a new player has only the first killer level unlocked.
        Assert.Equal(1, PlayerPrefs.GetInt("killerLevelProgress_3"));
        // The -1 default tells a key written as 0 from a missing one, so these checks show
        // start-up wrote 1 for level 0 and 0 for levels 19 and 20.
        Assert.Equal(1, PlayerPrefs.GetInt("killerLevelProgress_0", -1));
        Assert.Equal(0, PlayerPrefs.GetInt("killerLevelProgress_19", -1));
        Assert.Equal(0, PlayerPrefs.GetInt("killerLevelProgress_20", -1));
    }

    [Fact]
    public void UpdateCountdownShowsVersionAndTicksEachSecond()
    {
        Start();
        // Half a second in, the version text is set but the countdown text is not; the next wait
        // brings the total to 1.5 seconds, past the first tick.
        Run("wait 0.5");
        Assert.Equal("Time until public 1.2", TextOf("VersionText"));
        Assert.Null(TextOf("LeftTimeText"));
        Run("wait 1");
        Assert.Matches(@"^\d+ Days \d+ Hours \d+ Minutes \d+ Seconds$", TextOf("LeftTimeText"));
    }

    [Theory]
    [InlineData("no such file")]
    [InlineData("1.2\nnot a date\n")]
    public void UnreadableReleaseInfoShowsTheFailure(string content)
    {
        string path = Path.Combine(Path.GetTempPath(), "release.txt");
        File.Delete(path);
        if (content != "no such file")
        {
            File.WriteAllText(path, content);
        }
        Start(releaseInfoURL: new Uri(path).AbsoluteUri);
        Run("wait 1.5");
        Assert.Equal("Failed to load update info. Check internet connection", TextOf("LeftTimeText"));
        // The version text stays null even in the second case, where the version line itself is
        // readable.
        Assert.Null(TextOf("VersionText"));
    }

    [Fact]
    public void ParkourMenuShowsProgressAndTheBackKeyClosesIt()
    {
        Start();
        Run("MainMenuCanvas OpenParkourModeMenu", "wait 1");
        Assert.False(Obj("DefaultGroup").activeSelf);
        Assert.Equal("Parkour Mode (0/20)", TextOf("InfoText"));
        Assert.Equal(LevelButtonProgress.unlocked, Get<LevelButton>("ParkourButton_0").progress);
        Assert.True(Obj("ParkourButton_1").transform.children[0].gameObject.activeSelf);
        Run("key Escape", "wait 1");
        Assert.False(Obj("ParkourModeMenu").activeSelf);
        Assert.True(Obj("DefaultGroup").activeSelf);
    }

    [Fact]
    public void LevelButtonsFollowTheSavedProgress()
    {
        // Saved values read 2 as completed and 1 as unlocked, and a missing key leaves level 3
        // locked; the menu counts completed levels, so two parkour 2s give 2/20.
        Start("parkourLevelProgress_0=2 parkourLevelProgress_1=2 parkourLevelProgress_2=1 killerLevelProgress_19=2 killerLevelProgress_20=1");
        Run("MainMenuCanvas OpenParkourModeMenu", "MainMenuCanvas OpenKillerModeMenu", "wait 1");
        Assert.Equal("Parkour Mode (2/20)", TextOf("InfoText"));
        Assert.True(Obj("ParkourButton_1").transform.children[2].gameObject.activeSelf);
        Assert.Equal(LevelButtonProgress.unlocked, Get<LevelButton>("ParkourButton_2").progress);
        Assert.Equal(LevelButtonProgress.locked, Get<LevelButton>("ParkourButton_3").progress);
        Assert.Equal(LevelButtonProgress.completed, Get<LevelButton>("KillerButton_19").progress);
        Assert.Equal(LevelButtonProgress.unlocked, Get<LevelButton>("KillerButton_20").progress);

        // Start clears the prefs again; all twenty parkour levels, 0 to 19, set to 2 give 20/20.
        Start(string.Join(" ", Enumerable.Range(0, 20).Select(i => "parkourLevelProgress_" + i + "=2")));
        Run("MainMenuCanvas OpenParkourModeMenu", "wait 1");
        Assert.Equal("Parkour Mode (20/20)", TextOf("InfoText"));
    }

    [Theory]
    [InlineData(0, "ParkourButton_1", "MainMenu", "")]
    [InlineData(0, "ParkourButton_0", "TutorialLevel", "")]
    [InlineData(1, "ParkourButton_0", "ParkourLevel_0", "Parkour_0")]
    [InlineData(1, "KillerButton_20", "KillerLevel_20", "Killer_20")]
    public void LevelClickLoadsTheLevelBehindTheTutorial(int tutorialPassed, string button, string scene, string currentLevel)
    {
        // The killer pref unlocks KillerButton_20. ParkourButton_1 stays locked, so its click
        // leaves MainMenu loaded and currentLevel empty. Before the tutorial is passed, level 0
        // leads to TutorialLevel.
        Start("tutorialPassed=" + tutorialPassed + " killerLevelProgress_20=1");
        Run("MainMenuCanvas OpenParkourModeMenu", "MainMenuCanvas OpenKillerModeMenu", "wait 1", button + " Click");
        Assert.Equal(scene, EngineHost.sceneName);
        Assert.Equal(currentLevel, PlayerPrefs.GetString("currentLevel"));
    }

    [Fact]
    public void MoreGamesOpensTheDeveloperPage()
    {
        Start();
        Assert.Contains("OpenURL " + MainMenuCanvas.developerPageURL, Run("MainMenuCanvas OpenMoreGames"));
    }

    [Fact]
    public void BackgroundSpawnsEnemiesInItsAreaAndReversesTheSaws()
    {
        Start();
        Run("wait 5");
        var enemies = EngineHost.objects.Where(o => o.name == "Enemy(Clone)").ToList();
        Assert.InRange(enemies.Count, 4, 11);
        Assert.All(enemies, e => Assert.InRange(e.transform.position.x, -8, 8));
        Assert.All(enemies, e => Assert.InRange(e.transform.position.y, 2, 6));
        // The saws reverse before the first spawn, then before every other one.
        float velocity = (enemies.Count + 1) / 2 % 2 == 1 ? -100 : 100;
        Assert.Equal(velocity, Get<HingeJoint>("Saw_1").motor.targetVelocity);
        string gizmos = Run("MainMenuWorldHandler OnDrawGizmos");
        // Splitting on the marker yields one more piece than there are lines; the four lines are
        // the edges of the spawn area, x -8 to 8 and y 2 to 6.
        Assert.Equal(4, gizmos.Split("Gizmo line").Length - 1);
        Assert.Contains("(8.00, 2.00, 0.00) -> (8.00, 6.00, 0.00)", gizmos);
    }
}
