/*
 * Opens connections from SQLiteConfig.DataSource and runs statements on them. With DatabaseOpen
 * and ExecuteNonQuery the caller must close the connection, while RunQuery ties the connection's
 * lifetime to the reader it returns.
 */
using System.Data.SQLite;

namespace CybeRex.SQLite
{
    /// <summary>
    /// 로컬 DB(SQLiteConfig.DataFile) 연결과 쿼리 실행
    /// </summary>
    public class DbManager
    {
        public SQLiteConnection DatabaseOpen()
        {
            SQLiteConnection con = new SQLiteConnection(SQLiteConfig.DataSource);
            con.Open();
            return con;
        }

        public int ExecuteNonQuery(string query, SQLiteConnection con)
        {
            using (SQLiteCommand cmd = new SQLiteCommand(query, con))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Reader를 닫으면 연결도 함께 닫힌다.
        /// </summary>
        public SQLiteDataReader RunQuery(string query)
        {
            // Not wrapped in using, because the returned reader still needs the connection open.
            SQLiteConnection con = DatabaseOpen();
            SQLiteCommand cmd = new SQLiteCommand(query, con);
            return cmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
        }
    }
}
