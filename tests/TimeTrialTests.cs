/*
 * Plays time trials with car 1 and checks the distance and clock display, the checkpoint time
 * bonus, the final score and its buttons.
 */
using Xunit;

public class TimeTrialTests : GameTest
{
	[Fact]
	public void TimeTrialHudCountsTimeLeftAndDistanceAndBlinksUnderTenSeconds()
	{
		string[] screen = Play("Time Trial");
		// The clock starts at 60 s and shows 00:59 just after GO.
		AssertShown(screen, "Distance: 0", "Timer: 00:59");
		Assert.DoesNotContain(screen, l => l.StartsWith("Lap:") || l.StartsWith("Position"));
		AssertShown(Do("hold UpArrow 10", "crash", "coin"), "Distance: 310", "Timer: 00:49", "Speed: 116", "Health Bar 75%");
		Assert.Equal(1, PlayerCar.playerCar.coins);
		Assert.DoesNotContain("sound: Engine, volume 1", Do("key M"));
		Assert.False(Blinks("Timer: 00:10"));
		Do("wait 37");
		Assert.True(Blinks("Timer: 00:09"));
		Assert.Contains("Time Trial Over", Do("wait 10"));
	}

	[Fact]
	public void CheckpointAddsItsSecondsToTheTimeLeft()
	{
		Play("Time Trial");
		AssertShown(Do("hold UpArrow 28"), "Lap Time: +00 : 10");
		// About 28.1 s have run and one checkpoint added 10 s: 60 - 28.1 + 10 = 41.9.
		Assert.InRange(InfiniteGameplayManager.infiniteGameplayManager.timeLeft, 41.8f, 42);
	}

	[Fact]
	public void TimeTrialGameOverShowsTheScoreAndItsButtonsAnswer()
	{
		Play("Time Trial");
		string[] screen = Do("coin", "coin", "crash", "hold UpArrow 10", "wait 51");
		int metres = InfiniteGameplayManager.infiniteGameplayManager.GetDistCovered();
		// Total is metres times 100, plus 200 per coin and 750 for 75% health: 400 + 750 = 1150 on
		// top.
		AssertShown(screen, "Time Trial Over", $"Distance: {metres} m", $"Distance Bonus: {metres * 100}", "Coins: 2", "Coins Bonus: 400",
			"Health Bonus: 750", $"Total: {metres * 100 + 1150}", "sound: Menu Music, volume 1");
		Do("click Thumb");
		Assert.Contains("browser opens http://www.flashgamelicense.com/", output.ToString());
		AssertShown(Do("click Play Again", "wait 11", "key Space", "wait 3.1"), "Distance: 0", "Timer: 00:59");
		Assert.Equal(GlobalClass.GameMode.Time_Trial, GlobalClass.playMode);
		// After the second trial ends, Next goes to the car screen with menu music.
		AssertShown(Do("wait 61", "click Next", "wait 1"), "Car 1", "sound: Menu Music, volume 1");
	}
}
