using System;
using System.Security.Cryptography;
using System.Text;

namespace CybeRex.Functions
{
    /// <summary>
    /// Hex-encodes the SHA-256 digest of the UTF-8 bytes of str, so the result is always 64
    /// lowercase hex characters. A null str throws from GetBytes.
    /// </summary>
    public static class EncrypFunctions
    {
        public static string EncrypToSHA256(string str)
        {
            // 해쉬 알고리즘 객체 생성
            SHA256 Sha256 = SHA256.Create();
            Sha256.Initialize();

            // str의 문자열을 바이트 배열로 변환
            byte[] bytes_Str = System.Text.Encoding.UTF8.GetBytes(str);

            // Sha256으로 Hash 계산
            byte[] byteResult = Sha256.ComputeHash(bytes_Str);
            Sha256.Dispose();

            // Hash 값 출력
            return eToHexString(byteResult);
        }

        //**********************************************************
        // [함수명]       : String eToHexString(byte[] pPhrase)
        // [함수설명]    : 1Byte 바이너리 Data를 16진수 Data String으로 변환하는 함수.
        // [Parameter]  :
        // 1) byte[] pPhrase - 평문이 Binary Format으로 변환된 값
        // [Return]       : String - Binary Format이 String 형으로 변환된 값
        //**********************************************************
        public static String eToHexString(byte[] pPhrase)
        {
            // "x2" writes each byte as two lowercase hex digits, so the output length is twice the
            // input length. For example, bytes 0x0A and 0xFF give "0aff", and an empty array gives
            // "".
            StringBuilder enHexPhrase = new StringBuilder();
            for (int i = 0; i < pPhrase.Length; i++)
                enHexPhrase.Append(pPhrase[i].ToString("x2"));
            return enHexPhrase.ToString();
        }
    }
}
