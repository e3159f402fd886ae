/// <summary>
/// String keys for events, grouped by area in nested classes; each constant's value is its own
/// name, so the key that is triggered reads the same as the name in code.
/// </summary>
public class Events
{
    public class InitEvent
    {
        public const string BeginPhase2 = "BeginPhase2";
        public const string Reboot = "Reboot";
    }

    public class UIEvents
    {
        public const string LoginSuccess185 = "LoginSuccess185";
        public const string LoginSuccesTencent = "LoginSuccesTencent";
        public const string LoginSuccessSDK = "LoginSuccessSDK";
    }

    public class ActivityEvents
    {
        public const string UpdateTreasureRaiderInfo = "UpdateTreasureRaiderInfo";
        public const string ShowRedPoint = "ShowRedPoint";
    }
}
