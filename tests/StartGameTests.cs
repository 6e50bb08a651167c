/*
 * Walks the steps from menu to race start. It covers name entry, the car screen with its locks,
 * loading and the help screen, Space to start, H to return to help, and the countdown.
 */
using System.Linq;
using Xunit;

public class StartGameTests : GameTest
{
	[Fact]
	public void NameEntryKeepsTenCharactersAndNextNeedsAName()
	{
		Start();
		Do("click Race");
		// The field's existing 'player' text counts toward the ten characters, so only 'Bob1' is
		// kept.
		AssertShown(Do("type Bob123456789"), "text field: playerBob1");
		string[] screen = Do("type \\b\\b\\b\\b\\b\\b\\b\\b\\b\\b", "click Next", "wait 1");
		// Ten backspaces empty the field, and Next with no name stays on this screen.
		AssertShown(screen, "text field: ");
		Assert.DoesNotContain("Car 1", screen);
		screen = Do("type Bob", "click Next", "wait 1");
		Assert.Equal("Bob", GlobalClass.PlayerName);
		AssertShown(screen, "Car 1", "Left", "Right", "Play", "Back");
	}

	[Fact]
	public void CarScreenLightsUnlockedCarsAndPlaysOnlyThose()
	{
		Start("car3=1");
		string[] screen = Do("click Time Trial", "click Next", "wait 1");
		// Lit are Car 1 and, through 'car3=1', index 3, shown as Car 4.
		Assert.Equal(new[] { "Car 1 Light", "Car 4 Light" }, screen.Where(l => l.EndsWith("Light")));
		Do("click Left", "click Left");
		Assert.Equal(CarScreen.carScreen.cars[3].cameraPos.position.x, CarScreen.carScreen.garageCamera.position.x, 3);
		// Play on locked Car 5 stays on the car screen.
		AssertShown(Do("click Right", "click Play", "wait 1"), "Car 5", "Play");
		AssertShown(Do("click Left", "click Play", "wait 1"), "Help");
		// selectedCar is zero-based, so Car 4 is 3.
		Assert.Equal(3, GlobalClass.selectedCar);
		Assert.Equal(GlobalClass.GameMode.Time_Trial, GlobalClass.playMode);
	}

	[Fact]
	public void LoadingPlacesTheCarsThenSpaceStartsTheGameAndHFreezesIt()
	{
		Start();
		string[] screen = Do("click Race", "click Next", "wait 1", "click Play", "wait 1");
		Assert.Contains(screen, l => l.StartsWith("Loading Bar "));
		Assert.DoesNotContain("sound: Engine, volume 1", screen);
		// Engine sounds start a second after loading begins, one for each of the four cars.
		Assert.Equal(4, Do("wait 1").Count(l => l == "sound: Engine, volume 1"));
		AssertShown(Do("wait 8"), "Help", "Press Space");
		AssertShown(Do("key Space", "wait 4"), "Lap: 1", "Position: 4", "Health Bar");
		screen = Do("key H", "wait 1");
		float lapTime = PlayerCar.playerCar.navBase.lapTime;
		AssertShown(screen, "Help", "Press Space");
		Assert.DoesNotContain("Lap: 1", screen);
		// H returns to help and freezes the lap time until Space.
		Assert.Equal(lapTime, PlayerCar.playerCar.navBase.lapTime);
		AssertShown(Do("key Space", "wait 1"), "Lap: 1");
		Assert.True(PlayerCar.playerCar.navBase.lapTime > lapTime);
	}

	[Fact]
	public void LapTimerStaysHiddenUntilTheCountdownIsOver()
	{
		Start();
		Do("click Race", "click Next", "wait 1", "click Play", "wait 10", "key Space");
		foreach (string count in new[] { "3", "2", "1" })
		{
			string[] screen = Do("wait 0.5");
			AssertShown(screen, "Count Down: " + count);
			Assert.DoesNotContain(screen, l => l.StartsWith("Timer"));
			Do("wait 0.5");
		}
		AssertShown(Do("wait 0.5"), "Count Down: GO", "Timer: 00:00");
	}
}
