/*
 * Encrypts and decrypts strings with AES for the network layer, turning text into Base64
 * ciphertext and back. Both public methods create a new AES provider for each call and pass it to
 * GetCryptoTransform. That method loads the key and IV held by one lazily created instance, so key
 * derivation runs only once per process. Failures go to LowLevelExceptionHandler and come back as
 * an empty string instead of an exception.
 */
using SeldeNex.App;
using System;
using System.Security.Cryptography;
using System.Text;

namespace SeldeNex.SocketConnections
{
    public class CryptographyHandler
    {
        //===================================================================
        // PRIVATE MEMBERS
        //===================================================================
        private static readonly string s_generic_key = "<GENERIC_KEY_PLACEHOLDER>";           // Just a generic key to generate the key
        private static readonly string s_generic_password = "<GENERIC_PASSWORD_PLACEHOLDER>"; // Just a generic password to generate the key
        private static readonly int s_key_gen_iteration = 1000;                    // Just a magic number to generate the key
        /// <summary>
        /// The 32-byte key is derived once in the constructor and shared by every encrypt and
        /// decrypt call.
        /// </summary>
        private byte[] m_keySharedKey;
        private byte[] m_ivSharedIV;

        private static CryptographyHandler _instance;
        /// <summary>
        /// The instance is created on first use from GetCryptoTransform, and the private
        /// constructor keeps it the only one.
        /// </summary>
        private static CryptographyHandler Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new CryptographyHandler();
                }
                return _instance;
            }
        }
        //===================================================================
        // CONSTRUCTOR
        //===================================================================
        private CryptographyHandler()
        {
            // Generates the shared byte arrays that represent
            // the KEY and IV used to cipher and decipher the stream

            Rfc2898DeriveBytes rfc = new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(s_generic_password), Encoding.Unicode.GetBytes(s_generic_key), s_key_gen_iteration);
            // PBKDF2 runs over the UTF-8 password with the UTF-16 key bytes as salt, and its first
            // 32 bytes give an AES-256 key. The same inputs always yield the same key, so both
            // ends agree.
            m_keySharedKey = rfc.GetBytes(32);
            // Sixteen bytes match the AES block size, which CBC needs for its IV.
            m_ivSharedIV = new byte[] { 55, 84, 36, 34, 44, 155, 46, 171, 89, 220, 151, 255, 83, 130, 5, 192 };
        }
        //===================================================================
        // PUBLIC METHODS
        //===================================================================
        public static string Encrypt(string data)
        {
            try
            {
                using (AesCryptoServiceProvider csp = new AesCryptoServiceProvider())
                {
                    ICryptoTransform encryptor = GetCryptoTransform(csp, true);
                    byte[] bytes = Encoding.Unicode.GetBytes(data);
                    // Text is encoded as UTF-16, so "Hi" becomes 4 bytes, PKCS7 pads that to one
                    // 16-byte block, and Base64 turns the block into 24 characters.
                    return Convert.ToBase64String(encryptor.TransformFinalBlock(bytes, 0, bytes.Length));
                }
            }
            catch (Exception ex)
            {
                LowLevelExceptionHandler.HandleException(ex, "Encrypt", "CryptographyHandler", "Network");
                // Even an empty input encrypts to a full padded block, so an empty result here
                // always means failure.
                return string.Empty;
            }
        }

        public static string Decrypt(string data_to_decrypt)
        {
            try
            {
                using (AesCryptoServiceProvider csp = new AesCryptoServiceProvider())
                {
                    ICryptoTransform decryptor = GetCryptoTransform(csp, false);
                    // Null characters are trimmed from both ends first, because Base64 decoding
                    // rejects them.
                    byte[] bytes = Convert.FromBase64String(data_to_decrypt.Trim('\0'));
                    byte[] decryptedBytes = decryptor.TransformFinalBlock(bytes, 0, bytes.Length);
                    // This has to decode as UTF-16 to mirror the encoding in Encrypt.
                    return Encoding.Unicode.GetString(decryptedBytes);
                }
            }
            catch (Exception ex)
            {
                LowLevelExceptionHandler.HandleException(ex, "Decrypt", "CryptographyHandler", "Network");
                // An empty result may mean failure or a decrypted empty string.
                return string.Empty;
            }
        }

        //===================================================================
        // PRIVATE METHODS
        //===================================================================
        private static ICryptoTransform GetCryptoTransform(AesCryptoServiceProvider csp, bool encrypting)
        {
            try
            {
                // Mode, padding, key and IV must match the settings used to encrypt, or decryption
                // fails.
                csp.Mode = CipherMode.CBC;
                csp.Padding = PaddingMode.PKCS7;
                csp.Key = Instance.m_keySharedKey;
                csp.IV = Instance.m_ivSharedIV;
                if (encrypting)
                {
                    return csp.CreateEncryptor();
                }
                return csp.CreateDecryptor();
            }
            catch (Exception)
            {
                // Any setup error is rethrown as CryptographicException, which Encrypt or Decrypt
                // catch and log.
                throw new CryptographicException("Can not create CryptoTransform!");
            }
        }
    }
}
