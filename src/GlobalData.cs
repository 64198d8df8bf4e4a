/// <summary>
/// Flags shared by every script; while isGAME_PAUSE is set the ride stands still.
/// </summary>
public class GlobalData {
	
	public static bool isGAME_PAUSE = false;
}
