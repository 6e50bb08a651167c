/*
 * Drives the menu through scripted commands and checks the screen text, shared flags and console
 * output. It covers unlocks read from a prefs file, the site check, the name prompt on the first
 * game only, mute toggling, credits and the outbound links.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void StartShowsMenuWithMusicAndUnlocksFromPrefs()
	{
		string[] screen = Start("car2=1\ntrack3=1\n");
		AssertShown(screen, "Race", "Time Trial", "Mute", "Credits", "More Games", "Sponsor Logo", "Ixdetro Logo", "sound: Menu Music, volume 1");
		Assert.DoesNotContain("UnMute", screen);
		// The first car and track stay unlocked; 'car2=1' sets index 2, the third entry, and
		// 'track3=1' sets the fourth.
		Assert.Equal(new[] { true, false, true, false, false }, GlobalClass.carUnlockedArray);
		Assert.Equal(new[] { true, false, false, true, false }, GlobalClass.trackUnlockedArray);
	}

	[Fact]
	public void SiteLockKeepsMenuOffScreenOnAnotherSite()
	{
		string url = Application.absoluteURL;
		Application.absoluteURL = "http://www.other.example/racing/";
		// With a different page address the menu never appears.
		try { Assert.DoesNotContain("Race", Start()); }
		finally { Application.absoluteURL = url; }
	}

	[Fact]
	public void FirstGameAsksTheNameLaterOnesGoToTheCars()
	{
		Start();
		string[] screen = Do("click Race", "wait 1");
		Assert.Equal(GlobalClass.GameMode.Race, GlobalClass.playMode);
		AssertShown(screen, "text field: player");
		Assert.DoesNotContain("Race", screen);
		// The second game skips the name field and goes straight to the car screen.
		screen = Do("click Next", "wait 1", "click Back", "wait 1", "click Time Trial", "wait 1");
		Assert.Equal(GlobalClass.GameMode.Time_Trial, GlobalClass.playMode);
		AssertShown(screen, "Car 1", "Play");
		Assert.DoesNotContain("text field: player", screen);
	}

	[Fact]
	public void MuteSilencesMusicUntilUnMute()
	{
		Start();
		string[] screen = Do("click Mute");
		Assert.Equal(0, GlobalClass.SoundVolume);
		AssertShown(screen, "UnMute", "sound: Menu Music, volume 0");
		Assert.DoesNotContain("Mute", screen);
		screen = Do("click UnMute");
		Assert.Equal(1, GlobalClass.SoundVolume);
		AssertShown(screen, "Mute", "sound: Menu Music, volume 1");
	}

	[Fact]
	public void CreditsBackReturnsToAMenuThatAnswers()
	{
		Start();
		AssertShown(Do("click Credits", "wait 1"), "Credits", "Back");
		// While credits are open, Mute leaves the volume unchanged.
		Do("click Mute");
		Assert.Equal(1, GlobalClass.SoundVolume);
		Assert.DoesNotContain("Back", Do("click Back", "wait 1"));
		// This Mute shows the menu answers again after Back.
		AssertShown(Do("click Mute"), "UnMute");
	}

	[Fact]
	public void LinksOpenTheSponsorAndPublisherSites()
	{
		Start();
		// Two of the three buttons open the same sponsor address.
		Do("click More Games", "click Sponsor Logo", "click Ixdetro Logo");
		string[] opened = output.ToString().Split('\n').Where(l => l.StartsWith("browser opens")).ToArray();
		Assert.Equal(new[] { "browser opens http://www.flashgamelicense.com/", "browser opens http://www.flashgamelicense.com/", "browser opens http://www.publisher.example/" }, opened);
	}
}
