/*
 * Holds one lazily created SQLite connection to a given file and builds INSERT, INSERT OR IGNORE
 * and UPDATE statements from a column-to-value dictionary. OpenConnection must run before any
 * statement, because every command uses _conn, which is null until then. Dictionary keys are
 * written into the SQL as column names. Values are bound as numbered parameters @p0, @p1 and so
 * on, in key order, by ExecuteWithValues.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Text;

namespace CybeRex.SQLite
{
    /// <summary>
    /// 로컬 SQLite DB 접근 Utility. 호출마다 연결을 열고 닫으며, 값은 항상 파라미터로 전달한다.
    /// </summary>
    public class SqLiteUtil : IDisposable
    {
        private readonly String _dataFile;
        /// <summary>
        /// Null until the first OpenConnection and again after Dispose; a later OpenConnection then
        /// creates a fresh one.
        /// </summary>
        private SQLiteConnection _conn;

        public SqLiteUtil(String pDataFile)
        {
            _dataFile = pDataFile;
        }

        public void OpenConnection()
        {
            if (_conn == null)
            {
                _conn = new SQLiteConnection(String.Format("Data Source={0}", _dataFile));
            }
            // Reopens a connection closed by CloseConnection but leaves an open one alone, so
            // busy_timeout is set once per open.
            if (_conn.State != ConnectionState.Open)
            {
                _conn.Open();
                // 여러 스레드가 같은 파일을 쓰므로 잠금 해제를 잠시 기다린다.
                ExecuteNonQuery("PRAGMA busy_timeout = 5000");
            }
        }

        public void CloseConnection()
        {
            if (_conn != null)
            {
                _conn.Close();
            }
        }

        public void Dispose()
        {
            if (_conn != null)
            {
                _conn.Dispose();
                _conn = null;
            }
        }

        /// <summary>
        /// 쿼리 실행 후 영향 받은 행의 수를 반환한다.
        /// </summary>
        public int ExecuteNonQuery(String pSql)
        {
            using (SQLiteCommand cmd = new SQLiteCommand(pSql, _conn))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        public DataTable GetDataTable(String pSql)
        {
            DataTable dt = new DataTable();
            using (SQLiteCommand cmd = new SQLiteCommand(pSql, _conn))
            using (SQLiteDataReader reader = cmd.ExecuteReader())
            {
                // Load reads the reader to its end, so the reader can be disposed right after.
                dt.Load(reader);
            }
            return dt;
        }

        public int Insert(String pTableName, Dictionary<String, String> pData)
        {
            return InsertInto("INSERT INTO ", pTableName, pData);
        }

        /// <summary>
        /// 같은 키의 행이 이미 있으면 그대로 두고 넘어간다.
        /// </summary>
        public int InsertOrIgnore(String pTableName, Dictionary<String, String> pData)
        {
            return InsertInto("INSERT OR IGNORE INTO ", pTableName, pData);
        }

        public int Update(String pTableName, Dictionary<String, String> pData, String pWhere)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("UPDATE ").Append(pTableName).Append(" SET ");
            // For keys {name, qty} and pWhere "id = 3" this builds "UPDATE t SET name = @p0, qty =
            // @p1 WHERE id = 3"; pWhere is appended as written.
            sb.Append(String.Join(", ", pData.Keys.Select((k, i) => k + " = @p" + i)));
            if (!String.IsNullOrEmpty(pWhere))
            {
                sb.Append(" WHERE ").Append(pWhere);
            }
            // Dictionary Keys and Values enumerate in the same order, so @pN binds the value of
            // the N-th key.
            return ExecuteWithValues(sb.ToString(), pData.Values);
        }

        /// <summary>
        /// 테이블의 모든 행을 삭제한다.
        /// </summary>
        public int WipeTable(String pTableName)
        {
            return ExecuteNonQuery("DELETE FROM " + pTableName);
        }

        private int InsertInto(String pVerb, String pTableName, Dictionary<String, String> pData)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(pVerb).Append(pTableName);
            sb.Append(" (").Append(String.Join(", ", pData.Keys)).Append(")");
            // For keys {code, name} this builds "INSERT INTO t (code, name) VALUES (@p0, @p1)".
            sb.Append(" VALUES (").Append(String.Join(", ", pData.Keys.Select((k, i) => "@p" + i))).Append(")");
            return ExecuteWithValues(sb.ToString(), pData.Values);
        }

        private int ExecuteWithValues(String pSql, IEnumerable<String> pValues)
        {
            using (SQLiteCommand cmd = new SQLiteCommand(pSql, _conn))
            {
                int ix = 0;
                foreach (String value in pValues)
                {
                    // The cast to object lets ?? substitute DBNull.Value, so a null value is
                    // stored as SQL NULL.
                    cmd.Parameters.AddWithValue("@p" + ix++, (object)value ?? DBNull.Value);
                }
                return cmd.ExecuteNonQuery();
            }
        }
    }
}
