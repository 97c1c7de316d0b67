/*
 * Converts strings to and from Base64 using a chosen text encoding, with UTF-8 used when none is
 * given.
 */
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace CybeRex.Utils
{
    class EncodingHelper
    {
        /// <summary>
        /// 지정한 문자열을 BASE64형식으로 변경
        /// </summary>
        public static string Base64Encoding(string EncodingText, Encoding oEncoding = null)
        {
            if (oEncoding == null)
                oEncoding = UTF8Encoding.UTF8;

            return System.Convert.ToBase64String(oEncoding.GetBytes(EncodingText));
        }

        /// <summary>
        /// 지정한 문자열을 BASE64형식에서 지정한 enc로 변경
        /// </summary>
        public static string Base64Decoding(string DecodingText, Encoding oEncoding = null)
        {
            if (oEncoding == null)
                oEncoding = UTF8Encoding.UTF8;

            // Decoding must use the same encoding that was used for encoding; invalid Base64 makes
            // FromBase64String throw to the caller.
            return oEncoding.GetString(System.Convert.FromBase64String(DecodingText));
        }
    }
}
