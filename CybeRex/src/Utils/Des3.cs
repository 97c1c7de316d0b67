/*
 * Encrypts and decrypts strings with TripleDES in ECB mode with PKCS7 padding, carrying the
 * ciphertext as Base64. Both directions rebuild the same key from the three static string pieces,
 * so Decrypt reverses Encrypt's output only while those pieces stay unchanged. The URL wrappers
 * add URL encoding around the Base64 text for a messenger login, and Test4 prints a round trip
 * through both pairs. Errors are caught and printed to the console, and Encrypt and Decrypt also
 * show them in a message box; the caller then gets an empty string.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Web;

namespace CybeRex.Utils
{
    /// <summary>
    /// DES/3DES Encryption/Decryption 방법
    /// </summary>
    class Des3
    {
        private static string moc = ".com";
        private static string mk2 = "KEY2";
        private static string mk1 = "KEY_PART1";
        /// <summary>
        /// Passed to CreateEncryptor and CreateDecryptor, but ECB mode encrypts each 8-byte block
        /// on its own and does not use an IV.
        /// </summary>
        private static byte[] tdesIV = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        /// <summary>
        /// DES/3DES Encryption/Decryption 방법
        /// </summary>
        /// <param name="plainString"></param>
        /// <returns></returns>
        public static string Encrypt(string plainString)
        {
            string encryptData = string.Empty;
            TripleDESCryptoServiceProvider des = null;
            MemoryStream msEncrypt = null;
            ICryptoTransform encryptor = null;
            CryptoStream csEncrypt = null;

            try
            {
                string passwd;
                char sep = '|';
                // The key text is "|" + mk2 + moc + "|" + mk1 + moc + "|", which is 1+4+4+1+9+4+1
                // = 24 ASCII characters and so 24 UTF-8 bytes, a length TripleDES accepts. Any
                // change that brings the byte count to something other than 16 or 24 makes
                // CreateEncryptor throw.
                string pw = string.Concat(new string[] { sep.ToString(), mk2, moc, sep.ToString(), mk1, moc, sep.ToString() });
                passwd = Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(pw));

                msEncrypt = new MemoryStream();
                des = new TripleDESCryptoServiceProvider();
                des.Mode = CipherMode.ECB;
                // PKCS7 pads to whole 8-byte blocks: the 11-byte sample in Test4 becomes 16 bytes
                // of ciphertext, which is 24 characters of Base64.
                des.Padding = PaddingMode.PKCS7;

                encryptor = des.CreateEncryptor(Encoding.UTF8.GetBytes(passwd), tdesIV);

                csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write);
                byte[] b = Encoding.UTF8.GetBytes(plainString);
                csEncrypt.Write(b, 0, b.Length);
                // FlushFinalBlock writes the padded last block; without it the memory stream would
                // not hold the full ciphertext.
                csEncrypt.FlushFinalBlock();

                byte[] encryptedData = msEncrypt.ToArray();
                encryptData = Convert.ToBase64String(encryptedData, 0, encryptedData.Length);
            }
            catch (Exception e)
            {
                // On failure encryptData is still string.Empty, and that is what the caller
                // receives.
                System.Console.WriteLine("EncryptData error : {0}", e.ToString());
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
            finally
            {
                if (csEncrypt != null)
                {
                    // Each crypto object is released in the reverse order of its creation, and
                    // each reference is nulled after release.
                    csEncrypt.Clear();
                    csEncrypt = null;
                }

                if (encryptor != null)
                {
                    encryptor.Dispose();
                    encryptor = null;
                }

                if (des != null)
                {
                    des.Clear();
                    des = null;
                }

                if (msEncrypt != null)
                {
                    msEncrypt = null;
                }
            }

            return encryptData;
        }

        /// <summary>
        /// DES/3DES Decryption/Decryption 방법
        /// </summary>
        /// <param name="encryptString"></param>
        /// <returns></returns>
        public static string Decrypt(string encryptString)
        {
            string decryptData = string.Empty;
            TripleDESCryptoServiceProvider des = null;
            MemoryStream msDecrypt = null;
            CryptoStream csDecrypt = null;
            ICryptoTransform decryptor = null;
            StreamReader streamRead = null;

            try
            {
                string passwd;
                char sep = '|';
                // This must build exactly the same text as in Encrypt, or decryption fails or
                // yields wrong text.
                string pw = string.Concat(new string[] { sep.ToString(), mk2, moc, sep.ToString(), mk1, moc, sep.ToString() });
                passwd = Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(pw));

                des = new TripleDESCryptoServiceProvider();
                des.Mode = CipherMode.ECB;
                des.Padding = PaddingMode.PKCS7;

                // Text that is not valid Base64 throws here, ending in the catch with an empty
                // result.
                byte[] encryptedData = Convert.FromBase64String(encryptString);
                msDecrypt = new MemoryStream(encryptedData, 0, encryptedData.Length);
                decryptor = des.CreateDecryptor(Encoding.UTF8.GetBytes(passwd), tdesIV);
                csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read);
                streamRead = new StreamReader(csDecrypt);
                // The reader's default UTF-8 decoding matches the UTF-8 bytes Encrypt wrote, and
                // the padding is checked and removed when the end of the stream is reached.
                decryptData = streamRead.ReadToEnd();

            }
            catch (Exception e)
            {
                System.Console.WriteLine("DecryptData error : {0}", e.ToString());
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
            finally
            {
                if (streamRead != null)
                {
                    streamRead.Close();
                    streamRead = null;
                }

                if (csDecrypt != null)
                {
                    csDecrypt.Clear();
                    csDecrypt = null;
                }

                if (decryptor != null)
                {
                    decryptor.Dispose();
                    decryptor = null;
                }

                if (des != null)
                {
                    des.Clear();
                    des = null;
                }

                if (msDecrypt != null)
                {
                    msDecrypt.Close();
                    msDecrypt = null;
                }
            }

            return decryptData;
        }

        /// <summary>
        /// 메신저 로그인을 위하여 HTTPUtility.UrlEncode(Encrypt(“암호”))로 호출함
        /// </summary>
        /// <param name="plainText"></param>
        /// <returns></returns>
        public static string getUrlEncodeEncrypt(string plainText)
        {
            string result = "";

            try
            {
                // Base64 text may contain '+', '/' and '='; UrlEncode escapes them so the value
                // survives inside a URL.
                result = HttpUtility.UrlEncode(Encrypt(plainText));
            }
            catch (Exception e)
            {
                System.Console.WriteLine("getUrlEncodeEncrypt error : {0}", e.ToString());
            }

            return result;
        }

        /// <summary>
        /// 메신저에서 패스워드를 확인하기 위하여 Decrypt(HttpUtility.UrlDecode(“암호화된 암호”)로 호출함
        /// </summary>
        /// <param name="encryptedText"></param>
        /// <returns></returns>
        public static string getUrlDecodeDecrypt(string encryptedText)
        {
            string result = "";

            try
            {
                // UrlDecode runs first and turns an unescaped '+' into a space, so the input
                // should be UrlEncode output, not raw Base64.
                result = Decrypt(HttpUtility.UrlDecode(encryptedText));
            }
            catch (Exception e)
            {
                System.Console.WriteLine("getUrlDecodeDecrypt error : {0}", e.ToString());
            }

            return result;
        }

        public static void Test4()
        {
            // Round-trips a fixed sample and prints each stage; both decrypted lines should match
            // the plain message.
            string OriginalString = "abcde-12345";

            System.Console.WriteLine("Plain Message    : {0}", OriginalString);

            string EncryptedString = Encrypt(OriginalString);
            string DecryptedString = Decrypt(EncryptedString);

            System.Console.WriteLine("Encrypted string : {0}", EncryptedString);
            System.Console.WriteLine("Decrypted string : {0}", DecryptedString);


            EncryptedString = getUrlEncodeEncrypt(OriginalString);
            System.Console.WriteLine("UrlEncodeEncrypt : {0}", EncryptedString);
            DecryptedString = getUrlDecodeDecrypt(EncryptedString);
            System.Console.WriteLine("UrlDecodeDecrypt : {0}", DecryptedString);
        }
    }
}
