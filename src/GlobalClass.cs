/// <summary>
/// Static state the managers share: run, race and pause flags, the sound volume (1 on, 0 muted),
/// play mode, lap, selected car, player name and unlock flags.
/// </summary>
public static class GlobalClass {

	public enum GameMode {Race, Time_Trial}

	public static bool isGameRunning;
	public static bool isRaceStarted;
	public static bool isPause;

	public static int SoundVolume = 1;

	public static GameMode playMode;
	public static int currentLap;
	public static int selectedCar;

	public static string SponsorLink = "http://www.flashgamelicense.com/";
	public static string PlayerName;

	public static bool[] carUnlockedArray;
	public static bool[] trackUnlockedArray;
	public static bool[] infinitBGUnlockedArray;
}
