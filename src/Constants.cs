/// <summary>
/// Tag names of the scene's objects and the PlayerPrefs keys of the saved progress.
/// </summary>
public class Constants {

	public const string TAG_LAP="Lap";
	public const string TAG_CHECKPOINT="Checkpoint";
	public const string TAG_WWI_IN="WWI_In";
	public const string TAG_WWI_OUT="WWI_Out";
	public const string TAG_FLOOR="Floor";

	public const string kUSER_NAME="UserName";
	public const string kGAME_MODE="GameMode";
	public const string kCURRENT_LAP="Laps";
	public const string KMAXUNLOCKEDLVL="MaxUnlockedLevel";
	public const string kTOTAL_CASH="TotalCash";
	public const string KSELECTEDBUS="SelectedBus";
	public const string KUNLOCKEDBUS="UnlockedBus";
	public const string RATEUSSESSIONCOUNT="RateUs";
	public const string CHARTBOOSTCOUNT="ChartboostCheck";
}
