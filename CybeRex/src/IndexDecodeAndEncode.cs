/*
 * Builds a "HOOK-" index string from a user, stock, logic code and period by XOR-mixing 32-bit
 * FNV-1a string hashes. Decode removes the user and stock mixing and splits what remains by
 * hundreds. It returns "remainder|hundreds" only if a check value is in MAGIC_DICT, else "err".
 */
using System;

namespace CybeRex
{
    public static class IndexDecodeAndEncode
    {
        //리소스
        static uint[] MAGIC_DICT = { 218135, 0, 366463, 248780, 583756, 459784, 999764, 37951, 521779, 883293, 505272, 93299, 502433, 37927, 859569, 556959, 326048, 984575, 963295, 432350, 899108, 192239, 359960, 714953, 100322, 52180 };

        //인덱스 인코딩
        public static string Encode(string userId, string stockCode, string logicCode, int periodMonth, int periodDate)
        {
            // A null user id mixes in 1, not the 0 that ComputeStringHash returns for null.
            var val1 = (userId != null) ? ComputeStringHash(userId) : 1;
            // Month 3 and date 15 pack to 315.
            var val2 = (periodMonth * 100) + periodDate;
            var val3 = ((logicCode != null) ? ComputeStringHash(logicCode) : 1) ^ ComputeStringHash(stockCode);
            var val4 = val1 ^ val3 ^ (uint)val2;

            return "HOOK" + "-" + Convert.ToString(val1, 16) + "-" + Convert.ToString(val4, 16);
        }

        //인덱스 디코딩
        public static string Decode(string userId, string stockCode, string index)
        {
            var indexParsed = index.Split(new[] { '-' });

            if(indexParsed[0] == "HOOK")
            {
                // Hex above 7FFFFFFF parses as a negative int, and fewer than three parts throws
                // IndexOutOfRangeException.
                var val1 = Convert.ToInt32(indexParsed[1], 16);
                var val2 = Convert.ToInt32(indexParsed[2], 16);
                var val3 = (userId != null) ? ComputeStringHash(userId) : 1;
                var val4 = ComputeStringHash(stockCode);
                var val5 = (UInt32)val1 ^ val3;
                // The embedded user hash and the stock hash cancel those in the second part,
                // leaving the logic hash XOR the packed period, provided the same stock code is
                // passed.
                var val6 = val2 ^ val1 ^ (int)val4;
                // Division truncates toward zero: 1234 splits into 1200 and 34, and -1234 into
                // -1200 and -34.
                var val7 = (int)((val6 / 100) * 100);
                var val8 = val6 - val7;
                var val9 = (int)(val1 ^ (uint)val8 ^ (uint)val7);

                for (var i = 0; i < MAGIC_DICT.Length; i++)
                {
                    var magicItem = MAGIC_DICT[i];

                    if (magicItem == val9)
                    {
                        return Convert.ToString(val8) + "|" + Convert.ToString(val7);
                    }
                }

                return "err";
            }
            else
            {
                return "err";
            }
        }

        private static UInt32 ComputeStringHash(string s)
        {
            UInt32 hash = 0;

            if (s != null)
            {
                hash = 2166136261;
                for (int i = 0; i < s.Length; i++)
                    hash = (hash ^ s[i]) * 16777619;
            }

            return hash;
        }
    }
}
