/*
 * Wraps a DbManager: ExecuteNonQuery opens a connection, runs the statement and closes the
 * connection even if it throws, while RunQuery returns DbManager's reader directly.
 */
using System.Data.SQLite;

namespace CybeRex.SQLite
{
    public class DbOpenHelper
    {
        DbManager dbManager = new DbManager();

        public void ExecuteNonQuery(string query)
        {
            SQLiteConnection sqlCon = dbManager.DatabaseOpen();

            try
            {
                dbManager.ExecuteNonQuery(query, sqlCon);
            }
            finally
            {
                sqlCon.Close();
            }
        }

        public SQLiteDataReader RunQuery(string query)
        {
            return dbManager.RunQuery(query);
        }
    }
}
