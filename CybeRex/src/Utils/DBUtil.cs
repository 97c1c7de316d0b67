using System;
using System.Data;
using System.Globalization;

namespace CybeRex.Utils
{
    /// <summary>
    /// DataRow 컬럼 값 읽기
    /// </summary>
    public static class DBUtil
    {
        /// <summary>
        /// NULL 값은 null로 반환한다.
        /// </summary>
        public static String ReadString(this DataRow pRow, String pColumn)
        {
            object value = pRow[pColumn];
            return (value == null || value == DBNull.Value) ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// NULL 또는 빈 값은 0으로 반환한다.
        /// </summary>
        public static int ReadStringToInt(this DataRow pRow, String pColumn)
        {
            String value = ReadString(pRow, pColumn);
            return String.IsNullOrEmpty(value) ? 0 : Convert.ToInt32(Convert.ToDecimal(value, CultureInfo.InvariantCulture));
        }
    }

    /// <summary>
    /// DB 저장 값 변환
    /// </summary>
    public static class DBConvertUtil
    {
        /// <summary>
        /// yyyyMMddHHmmss 일시 사이의 일 수. pToDate가 null이면 현재 일시까지.
        /// </summary>
        public static int GetDateGap(String pFromDate, String pToDate)
        {
            DateTime fromDate = DateTime.ParseExact(pFromDate, "yyyyMMddHHmmss", null);
            DateTime toDate = (pToDate == null) ? DateTime.Now : DateTime.ParseExact(pToDate, "yyyyMMddHHmmss", null);
            return (toDate.Date - fromDate.Date).Days;
        }
    }
}
