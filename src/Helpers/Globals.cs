 using System.Security.Cryptography;

namespace DashBoardEvent.Helpers
{
    /// <summary>
    /// These values are read once, when the type is first used.
    /// </summary>
    internal class Globals
    {
        public static readonly string PasswordHash = LanguageManager.CryptoKeyPasswordHash;
        public static readonly string SaltKey = LanguageManager.Crypto_Key_Salt;
        public static readonly string VIKey = LanguageManager.Crypto_Key_VIKey;
    }
}
