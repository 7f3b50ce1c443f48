/*
 * Checks each game rule by issuing Program.Run commands and then reading GameScene's fields,
 * PlayerPrefs and the engine's statics. Every test begins with Program.Start, which reinstalls the
 * scene hook and reloads the first scene. PlayerPrefs and other statics are never cleared, so a
 * value left by one test can still be there in the next.
 */
using System.Linq;
using MadLevelManager;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each job of the game, played through the start's commands on the scene it builds.</summary>
public class JobTests
{
	/// <summary>
	/// xUnit creates a new instance for each test, so every test starts from the first scene.
	/// </summary>
	public JobTests()
	{
		Program.Start();
	}

	static void Play(params string[] commands)
	{
		foreach (var command in commands)
			Program.Run(command);
	}

	/// <summary>
	/// Returns 1-based level numbers, matching the names Target 1 to Target 18.
	/// </summary>
	static int[] Shown(GameObject[] objects)
	{
		return Enumerable.Range(1, 18).Where(i => objects[i - 1].activeSelf).ToArray();
	}

	[Fact]
	public void StartingALevelPutsTheCarOnItsStartPointAndShowsOnlyItsTargetAndCones()
	{
		Play("level Level 3");
		Assert.Equal(GameScene.location.Location[2].position, GameScene.car.transform.position);
		Assert.Equal(new[] { 3 }, Shown(GameScene.location.targetObject));
		Assert.Equal(new[] { 3 }, Shown(GameScene.location.conesObject));
	}

	[Fact]
	public void TheClockRunsDownAndAtZeroShowsTheFailPanelWithTheScoreAndPauses()
	{
		// Parking level 1 first leaves the clock full and the game paused; resume restarts time so
		// that the wait counts.
		Play("level Level 1", "hit Target 1", "click resume", "wait 15");
		// Here 750 frames of 0.02 s leave 60 - 15 = 45 seconds, and the bar shows 45 / 60 = 0.75.
		Assert.Equal(45, GameScene.timer.myTimer, 1);
		Assert.Equal(0.75, GameScene.timer.bar.size, 2);
		Assert.False(GameScene.pop.fail.enabled);
		// 46 more seconds take the clock past zero. The 5000 in the fail text is the bonus stored
		// by the park above.
		Play("wait 46");
		Assert.True(GameScene.pop.fail.enabled);
		Assert.Equal("Score5000", GameScene.pop.score.text);
		Assert.Equal(0f, Time.timeScale);
	}

	[Theory]
	[InlineData("Hardal")]
	[InlineData("Traffic Car")]
	public void RunningIntoAHardalOrTrafficTakesFiveSeconds(string obstacle)
	{
		Play("level Level 2", "hit " + obstacle);
		// The hit comes at once, so no time has passed and the 60-second clock drops by exactly
		// five.
		Assert.Equal(55f, GameScene.timer.myTimer);
	}

	[Theory]
	[InlineData("wait 29", 5000)]
	[InlineData("wait 31", 500)]
	public void ParkingScoresByTheTimeLeftPausesAndShowsTheNextLevel(string wait, int bonus)
	{
		Play("level Level 1", wait, "hit Target 1");
		Assert.True(GameScene.pop.success.enabled);
		Assert.Equal(bonus, PlayerPrefs.GetInt("Score"));
		Assert.Equal(bonus.ToString(), GameScene.pop.score.text);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(60f, GameScene.timer.myTimer);
		Assert.Contains(2, Shown(GameScene.location.targetObject));
		Assert.Contains(2, Shown(GameScene.location.conesObject));
	}

	[Fact]
	public void TheFirstLevelSetsTheScoreLaterOnesAddAndAnotherLevelsTargetDoesNothing()
	{
		// Level 1 overwrites whatever the level 2 park stored, and Target 2 hit during level 1
		// adds nothing.
		Play("level Level 2", "hit Target 2", "level Level 1", "hit Target 1", "hit Target 2");
		Assert.Equal(5000, PlayerPrefs.GetInt("Score"));
		// Parking level 2 with 29 seconds left adds 500 to the 5000, giving 5500.
		Play("level Level 2", "wait 31", "hit Target 2");
		Assert.Equal(5500, PlayerPrefs.GetInt("Score"));
		// After resume the clock is back at 60, so this park adds 5000, giving 10500.
		Play("click resume", "hit Target 2");
		Assert.Equal(10500, PlayerPrefs.GetInt("Score"));
	}

	[Fact]
	public void ThePanelsStartHiddenAndTheirButtonsWork()
	{
		Play("level Level 3");
		Assert.True(Advertisement.isInitialized);
		Assert.False(GameScene.pop.success.enabled || GameScene.pop.fail.enabled || GameScene.pop.pause.enabled);
		Play("click pause", "hit Target 3", "click resume");
		Assert.False(GameScene.pop.pause.enabled);
		Assert.Equal(1f, Time.timeScale);
		Play("click noRate");
		Assert.Equal("https://play.google.com/store/apps/details?id=com.example.city.taxi.master", Application.openedURL);
		Play("click next");
		// next loads the level after 3: its arguments read C4 and its start is Location[3].
		Assert.Equal("C4", MadLevel.arguments);
		Assert.Equal(GameScene.location.Location[3].position, GameScene.car.transform.position);
		Play("click back");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void RestartFromTheFailPanelStartsTheLevelAgainWithAFullClock()
	{
		// drive moves the car off its start so that the restart's return to Location[4] shows;
		// wait 61 runs the clock out.
		Play("level Level 5", "drive 1 1", "wait 61", "click restart");
		Assert.Equal("C5", MadLevel.arguments);
		Assert.Equal(GameScene.location.Location[4].position, GameScene.car.transform.position);
		Assert.Equal(60f, GameScene.timer.myTimer);
		Assert.False(GameScene.pop.fail.enabled);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void NextAfterTheLastLevelGoesToTheLevelSelectScreen()
	{
		// With no level after 18, next is expected to land on MainLevel rather than another level.
		Play("level Level 18", "hit Target 18", "click next");
		Assert.Equal("MainLevel", Application.loadedLevelName);
	}

	[Theory]
	[InlineData("showMenu", "successiure!!!", "NoStar", "restart")]
	[InlineData("winMenu", "Success!!!", "Star2", "next")]
	public void TheWindowsAreCentredPauseAndTheirButtonsLoadScenes(string box, string title, string star, string button)
	{
		Play("level Level 1", "set " + box);
		var stars = Enumerable.Repeat("box " + star, 3);
		// The 960x540 window sits at 480,270, a quarter of the way in from each edge of the
		// 1920x1080 screen. Three stars are drawn, then the two buttons, in that order.
		Assert.Equal(new[] { $"window \"{title}\" at 480,270 960x540" }.Concat(stars).Concat(new[] { "button " + button, "button back" }), Engine.drawn);
		Assert.Equal(0f, Time.timeScale);
		Play("press " + button);
		Assert.Equal("LoadingScene", Application.loadedLevelName);
		// The press above left the game scene, so the level is loaded and the box set again before
		// testing back.
		Play("level Level 1", "set " + box, "press back");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.False(GameScene.car.showMenu || GameScene.car.winMenu);
	}

	[Fact]
	public void EscapeLoadsTheFirstScene()
	{
		Play("level Level 2", "key Escape");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void TheZombieRunsToANearCarAttacksItAtMostEveryTwoSecondsAndIdlesFarAway()
	{
		// A function rather than a value, since each scene load replaces the zombie object.
		var animation = () => GameScene.zombie.GetComponent<Animation>().playing;
		Play("level Level 1");
		Assert.Equal("idle_1", animation());
		// At z 92 the car is 8 units from the zombie at z 100, near enough for it to run.
		Play("drive 0 92");
		Assert.Equal("Run_1", animation());
		Play("wait 3");
		Assert.Equal("Attack_2", animation());
		Assert.Equal("90", GameScene.zombie.healthtxt.text);
		// Two more seconds allow exactly one more attack of 10, so health goes from 90 to 80.
		Play("wait 2");
		Assert.Equal("80", GameScene.zombie.healthtxt.text);
		Play("drive 0 200");
		Assert.Equal("idle_1", animation());
	}

	[Fact]
	public void TheTurretFacesTheCarEveryFrame()
	{
		Play("level Level 1", "drive 30 -10");
		// From the turret at (0, 0, -50) to the car at (30, 0, -10) is (30, 0, 40), of length 50,
		// so forward is (0.6, 0, 0.8).
		Assert.Equal(0.6, GameScene.turret.transform.forward.x, 3);
		Assert.Equal(0.8, GameScene.turret.transform.forward.z, 3);
	}

	[Theory]
	[InlineData("Zombie", true)]
	[InlineData("Hardal", false)]
	public void TheSniperMarksOnlyWhatIsTaggedFlesh(string touched, bool zombie)
	{
		// The flag is static and outlives scene loads, so it is cleared before each case.
		snipper.zombie = false;
		Play("level Level 1", "touch " + touched);
		Assert.Equal(zombie, snipper.zombie);
	}
}
