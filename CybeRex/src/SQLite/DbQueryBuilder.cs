using System;
using System.Collections.Generic;

namespace CybeRex.SQLite
{
    #region Data Type

    /// <summary>
    /// Database Table Column Type
    /// </summary>
    public enum ColType
    {
        /// <summary>
        /// Text is explicitly 0, and the later types take consecutive values. Reordering them
        /// changes any stored numeric values.
        /// </summary>
        Text = 0,
        DateTime,
        Integer,
        Decimal,
        BLOB,
    }

    #endregion

    #region class - DbColumn

    /// <summary>
    /// Describes one table column for query building. A new column defaults to a nullable, non-key
    /// Text column holding one element.
    /// </summary>
    public class DbColumn
    {
        #region Define

        /// <summary> 컬럼명 </summary>
        public string          Name       { get; set; }
        /// <summary> 컬럼 저장값 </summary>
        public string          Value      { get; set; }
        /// <summary> data type </summary>
        public ColType         Type       { get; set; }
        /// <summary> If it is Null </summary>
        public bool            Null       { get; set; }
        /// <summary> If it is Primary Key </summary>
        public bool            Key        { get; set; }
        /// <summary> 콤마(,)는 빼고 입력해 주세요 - Ex. [ "값1", "값2", "값3" ] </summary>
        public List<string>    InVals     { get; set; }
        /// <summary> 컬럼 Array 형태인지 </summary>
        public bool            Array      { get; set; }
        /// <summary> Array 요소의 갯수 [ 초기값 : 1 ] </summary>
        public int             ELEM_CNT   { get; set; }

        #endregion

        #region Construct

        /// <summary>
        /// 테이블 컬럼 초기 생성
        /// </summary>
        /// <param name="columnName">컬럼명</param>
        public DbColumn(string columnName)
        {
            this.Name     = columnName;
            this.Null     = true;
            this.Key      = false;
            this.ELEM_CNT = 1;
            this.Array    = false;
            // Starts with an empty list rather than null, so callers can add to it without a null
            // check.
            this.InVals   = new List<string>();
            this.Type     = ColType.Text;
            this.Value    = "";
        }

        /// <summary>
        /// 테이블 컬럼 복사
        /// </summary>
        /// <param name="pNewColumn">테이블 컬럼객체</param>
        public DbColumn(DbColumn pNewColumn)
        {
            this.Name     = pNewColumn.Name;
            this.Null     = pNewColumn.Null;
            this.Key      = pNewColumn.Key;
            this.ELEM_CNT = pNewColumn.ELEM_CNT;
            this.Array    = pNewColumn.Array;
            // The copy shares the same InVals list, so adding to one column's list changes the
            // other's too.
            this.InVals   = pNewColumn.InVals;
            this.Type     = pNewColumn.Type;
            this.Value    = pNewColumn.Value;
        }

        #endregion
    }

    #endregion
}
