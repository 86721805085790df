/*
 * Turns text into Base64 Triple DES ciphertext and back. Both methods derive the same 16-byte key
 * by hashing the UTF-8 bytes of CryptageKey with MD5, and both use ECB mode with PKCS7 padding, so
 * DecryptString reverses only output produced by EncryptString with the same key. Null or empty
 * input gives an empty string. Any exception is passed to LogFileManager.Error and also gives an
 * empty string.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace OPI
{
    /// <summary>
    /// Encrypt decrypt
    /// </summary>
    public static class EncryptionDecryption
    {
        /// <summary>
        /// Shared secret for both methods. The key is rebuilt from it on every call, so changing it
        /// means text encrypted before the change no longer decrypts to its original.
        /// </summary>
        static string CryptageKey = "YOUR_ENCRYPTION_KEY_HERE";

        /// <summary>
        /// Encrypt a string
        /// </summary>
        /// <param name="TextToEncrypt">the text to encrypt</param>
        /// <returns></returns>
        public static string EncryptString(string TextToEncrypt)
        {

            // Null or empty input skips encryption and returns empty, so an empty result cannot
            // tell an empty input apart from a failure.
            if (!string.IsNullOrEmpty(TextToEncrypt))
            {
                try
                {
                    byte[] key;
                    byte[] toEncryptedArray = Encoding.UTF8.GetBytes(TextToEncrypt);
                    MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                    // MD5 yields 16 bytes, which Triple DES accepts as a two-part key;
                    // DecryptString must derive the key in exactly the same way.
                    key = hashmd5.ComputeHash(Encoding.UTF8.GetBytes(CryptageKey));
                    hashmd5.Clear();
                    // ECB uses no IV, so nothing else has to be shared. PKCS7 always pads to a
                    // multiple of the 8-byte block: 5 UTF-8 bytes become one block, and 8 bytes
                    // become two.
                    TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider { Key = key, Mode = CipherMode.ECB, Padding = PaddingMode.PKCS7 };
                    var cTransform = tdes.CreateEncryptor();
                    byte[] resultArray = cTransform.TransformFinalBlock(toEncryptedArray, 0, toEncryptedArray.Length);
                    tdes.Clear();
                    // Base64 keeps the ciphertext storable as text; one 8-byte block becomes 12
                    // characters.
                    return Convert.ToBase64String(resultArray, 0, resultArray.Length);
                }
                catch (Exception ex)
                {
                    // Errors are logged under the I18n type and collapse to an empty string.
                    LogFileManager.Error("", typeof(I18n), ex);
                    return string.Empty;
                }
            }
            else
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Decrypt a string
        /// </summary>
        /// <param name="TextToDecrypt">the text to decrypt</param>
        /// <returns></returns>
        public static string DecryptString(string TextToDecrypt)
        {
            // Same rule as EncryptString: null or empty in, empty out.
            if (!string.IsNullOrEmpty(TextToDecrypt))
            {
                try
                {
                    byte[] key;
                    // Text that is not valid Base64 throws here, which leads to the catch below.
                    byte[] toEncryptArray = Convert.FromBase64String(TextToDecrypt);
                    MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                    key = hashmd5.ComputeHash(Encoding.UTF8.GetBytes(CryptageKey));
                    hashmd5.Clear();
                    TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider { Key = key, Mode = CipherMode.ECB, Padding = PaddingMode.PKCS7 };
                    ICryptoTransform cTransform = tdes.CreateDecryptor();
                    // A different key or altered ciphertext normally fails the PKCS7 padding check
                    // here, so the catch returns an empty string.
                    byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
                    tdes.Clear();
                    // Decodes as UTF-8 to match the encoding used before encryption.
                    return Encoding.UTF8.GetString(resultArray);
                }
                catch (Exception ex)
                {
                    // Any decryption failure is logged and returned as an empty string, never as
                    // null.
                    LogFileManager.Error("", typeof(I18n), ex);
                    return string.Empty;
                }
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
