namespace DashBoardEvent.Helpers
{
    /// <summary>
    /// Strings of the events tab, and the key members that Globals reads. The key members carry no
    /// key, so nothing is decrypted.
    /// </summary>
    internal static class LanguageManager
    {
        public const string EventFallbackName = "Event";
        public const string EventFilterAllKey = "all";
        public const string EventFilterAll = "All";
        public const string EventFilterUnknown = "Other";
        public const string NotificationRemainMinutesFormat = "in {0} min";
        public const string NotificationAboutBeginning = "about to begin";

        public const string CryptoKeyPasswordHash = "";
        public const string Crypto_Key_Salt = "";
        public const string Crypto_Key_VIKey = "";
    }
}
