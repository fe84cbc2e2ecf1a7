 /*
  * Holds string constants shared across the app, plus three key values read from LanguageManager.
  */
 using System.Security.Cryptography;

namespace DashBoardEvent.Helpers
{
    internal class Globals
    {
        /// <summary>
        /// Static readonly fields are read once, when the class is first initialised, so later
        /// changes in LanguageManager do not reach them.
        /// </summary>
        public static readonly string PasswordHash = LanguageManager.CryptoKeyPasswordHash;
        public static readonly string SaltKey = LanguageManager.Crypto_Key_Salt;
        public static readonly string VIKey = LanguageManager.Crypto_Key_VIKey;

        // Settings file: folder, sub-folder and file name below the application directory, and the
        // defaults of UserSettings.
        public const string XmHBtWrapped = "Data";
        public const string XmHBtWrappedWtf = "Config";
        public const string AX5Oz2pWrappedWtf128 = "settings.json";
        /// <summary>
        /// This value and the next repeat the defaults of UserSettings.Language and
        /// UserSettings.NotificationType, which hold their own literals, so a change must be made
        /// in both places.
        /// </summary>
        public const string AX5Oz2pWrappedWtf22 = "en-US";
        public const string kaB2Wrapped = "Discord";
        public const string kaB2WrappedWtf = "Windows";

        // Event reminders: key (event id, target time, lead minutes), time format, translation keys.
        public const string HzwGVrWrapped = "{0}_{1:yyyyMMddHHmm}_{2}";
        public const string kAD4xQPWrapped = "HH:mm";
        public const string pSrrgnWrapped = "EventFallbackName";
        public const string zYwQcKwWrapped = "EventReminderMessageFormat";
        public const string FYyj4Wrapped = "AppName";
        public const string bJ1XEWrapped = "LessThanOneMinute";
        /// <summary>
        /// The trailing space lets a unit word follow directly.
        /// </summary>
        public const string edZgqAWrapped = "1 ";
        public const string bKCMVWrapped = "Minute";
        public const string jBUgbBDWrapped = "{0} {1}";
        public const string jBUgbBDWrappedWtf = "Minutes";

        // Padding left after decryption.
        public const string iZijWrapped = "\0";

        // Discord members: defaults, presence words, their texts and colours.
        public const string AX5Oz2pWrapped = "Unknown";
        public const string AX5Oz2pWrappedWtf2 = "offline";
        /// <summary>
        /// The trailing space lets a game name be appended directly.
        /// </summary>
        public const string cF1GWBWrapped = "Playing ";
        public const string ctdfGWrapped = "online";
        public const string JPTbGWrapped = "idle";
        public const string JOTbGWrapped = "dnd";
        public const string cthLjWrapped = "offline";
        public const string HeUGWBWrapped = "Online";
        public const string HeUGWBWrappedWtf = "Idle";
        public const string HeUGWBWrappedWtf2 = "Do not disturb";
        public const string WyVwqcWrapped = "Offline";
        public const string CwWOhZNWrapped = "Unknown";
        public const string piUvRNWrapped = "#43B581";
        public const string cxmMwdKWrapped = "#FAA61A";
        public const string tqMeWrapped = "#F04747";
        public const string kl3NWrapped = "#747F8D";
    }
}
