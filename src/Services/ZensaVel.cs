/*
 * Decrypts a Base64 string with Rijndael in CBC mode. The key comes from PBKDF2 over fixed
 * password and salt values, and the IV is fixed. Padding is off, so the input must be a whole
 * number of 16-byte blocks. Trailing characters from a fixed set are trimmed from the UTF-8 text
 * instead.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;
using DashBoardEvent.Helpers;

namespace DashBoardEvent.Services
{
    class ZensaVel
    {
        private static readonly string PasswordHash = Globals.PasswordHash;
        private static readonly string SaltKey = Globals.SaltKey;
        private static readonly string VIKey = Globals.VIKey;

        public static string Decrypt(string encryptedText)
        {
            // Invalid Base64 throws FormatException, which is not caught here.
            var cipherTextBytes = System.Convert.FromBase64String(encryptedText);
            var pwdHash = new Rfc2898DeriveBytes(PasswordHash, Encoding.ASCII.GetBytes(SaltKey));
            // Taking 32 bytes gives a 256-bit key. The ASCII bytes of VIKey must match the 16-byte
            // block size, or CreateDecryptor throws.
            var keyBytes = pwdHash.GetBytes(32);
            var symmetricKey = new RijndaelManaged()
            {
                Mode = CipherMode.CBC,
                Padding = PaddingMode.None
            };
            var decryptor = symmetricKey.CreateDecryptor(keyBytes, Encoding.ASCII.GetBytes(VIKey));
            var memoryStream = new MemoryStream(cipherTextBytes);
            var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);
            var plainTextBytes = new byte[cipherTextBytes.Length];
            // The count actually read, not the buffer length, bounds the bytes decoded into text.
            var decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);
            memoryStream.Close();
            cryptoStream.Close();
            return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount).TrimEnd(Globals.iZijWrapped.ToCharArray());
        }
    }
}
