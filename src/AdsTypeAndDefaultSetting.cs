/// <summary>
/// The interstitial ad types, and the flags AdsManager sets once an ad of that type reports back;
/// UIManager_GP closes its pre-ad panel on any of them and clears them.
/// </summary>
public class AdsTypeAndDefaultSetting
{
    public const string Pause = "Pause";
    public const string levelcomplete = "levelcomplete";

    public static bool isPause;
    public static bool islevelcomplete;
    public static bool islevelFailed;

    public static void ClassDefaultSetting()
    {
        isPause = false;
        islevelcomplete = false;
        islevelFailed = false;
    }
}
