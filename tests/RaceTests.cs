/*
 * Plays races with car 1 and checks the heads-up display, placement bonus, health blinking,
 * game-over score, pause and the in-game mute key against screen lines and shared state.
 */
using System.Linq;
using Xunit;

public class RaceTests : GameTest
{
	[Fact]
	public void RaceHudFollowsSpeedLapsPlaceHealthAndNitro()
	{
		string[] screen = Play("Race");
		// Position 4 means all three AI cars have more progress than the player.
		AssertShown(screen, "Lap: 1", "Position: 4", "Speed: 0");
		Assert.DoesNotContain(screen, l => l.StartsWith("Distance"));
		AssertShown(Do("hold UpArrow 5"), "Speed: 116", "Position: 4");
		AssertShown(Do("hold UpArrow 8"), "Lap: 2", "Lap Time: 00 : 12", "Position: 2", "Nitro", "Weapon Tutorial");
		Assert.InRange(CarManager.carManager.GetCurrentTrackPiece().fastestLapTime, 12, 12.2f);
		screen = Do("key N", "wait 0.1", "crash", "coin");
		// One crash costs a quarter of the health bar.
		AssertShown(screen, "Speed: 174", "Health Bar 75%");
		Assert.DoesNotContain("Nitro", screen);
		Assert.DoesNotContain("Weapon Tutorial", screen);
		Assert.Equal(1, PlayerCar.playerCar.coins);
		// The lap time display clears again 2 s later.
		Assert.DoesNotContain("Lap Time: 00 : 12", Do("wait 2"));
	}

	[Fact]
	public void PlaceCountsTheCarsAheadAndTheBetterPlaceGivesTheHigherBonus()
	{
		Play("Race");
		// Fourth of four gives (3+2-4)*1000 = 1000; second gives 3000.
		Assert.Equal(1000, CarManager.carManager.GetPlacementBonus());
		AssertShown(Do("hold UpArrow 12"), "Position: 2");
		Assert.Equal(3000, CarManager.carManager.GetPlacementBonus());
	}

	[Fact]
	public void HealthBarBlinksOnlyBelowTwentyPercent()
	{
		Play("Race");
		Do("crash", "crash", "crash");
		// At 25% the bar stays steady; blinking starts only below twenty percent, here at 0% after
		// the fourth crash.
		Assert.False(Blinks("Health Bar 25%"));
		Do("crash");
		Assert.True(Blinks("Health Bar 0%"));
		Assert.True(Blinks("Health Border"));
	}

	[Fact]
	public void RaceGameOverShowsTheScoreAndItsButtonsAnswer()
	{
		Play("Race");
		string[] screen = Do("coin", "crash", "hold UpArrow 33", "wait 1");
		// First place gives 4000, the coin bonus is 200 per coin and 75% health gives 750:
		// 4000+200+750 = 4950.
		AssertShown(screen, "Race Over", "Placement Bonus: 4000", "Coins: 1", "Coins Bonus: 200", "Health Bonus: 750", "Total: 4950", "sound: Menu Music, volume 1");
		Assert.DoesNotContain("sound: Engine, volume 1", screen);
		Do("click Thumb");
		Assert.Contains("browser opens http://www.flashgamelicense.com/", output.ToString());
		AssertShown(Do("click Play Again", "wait 1"), "Help");
		Assert.Equal(GlobalClass.GameMode.Race, GlobalClass.playMode);
		// Playing the race again and then choosing Next returns to the car screen with the game
		// stopped.
		Do("wait 10", "key Space", "wait 3", "hold UpArrow 35", "wait 1", "click Next", "wait 1");
		Assert.False(GlobalClass.isGameRunning);
		Assert.Equal(1000, CarManager.carManager.GetPlacementBonus()); // the only car left: the AI cars are gone
		AssertShown(Do("click Play", "wait 2"), "Help", "sound: Engine, volume 1");
	}

	[Fact]
	public void PauseFreezesTheGameUntilResume()
	{
		Play("Race");
		string[] screen = Do("key P", "wait 1");
		float lapTime = PlayerCar.playerCar.navBase.lapTime;
		AssertShown(screen, "Pause", "Resume");
		Assert.DoesNotContain("Lap: 1", screen);
		Do("wait 1");
		// While paused the lap time stays frozen.
		Assert.Equal(lapTime, PlayerCar.playerCar.navBase.lapTime);
		AssertShown(Do("click Resume", "wait 1"), "Lap: 1");
		Assert.True(PlayerCar.playerCar.navBase.lapTime > lapTime);
	}

	[Fact]
	public void MInTheGameSwitchesCarSoundsAndMusic()
	{
		Play("Race");
		string[] screen = Do("key M");
		Assert.Equal(0, GlobalClass.SoundVolume);
		AssertShown(screen, "sound: Game Music, volume 0");
		Assert.DoesNotContain("sound: Engine, volume 1", screen);
		screen = Do("key M");
		AssertShown(screen, "sound: Game Music, volume 1");
		// Unmuting restarts all four engine sounds: the three AI cars and the player.
		Assert.Equal(4, screen.Count(l => l == "sound: Engine, volume 1"));
	}
}
