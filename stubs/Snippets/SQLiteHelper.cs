// Replacement for the outside SQLiteHelper snippet class: runs SQL through a given command.
using System.Data.SQLite;

namespace CybeRex.Utils
{
    public class SQLiteHelper
    {
        private readonly SQLiteCommand _cmd;

        public SQLiteHelper(SQLiteCommand cmd)
        {
            _cmd = cmd;
        }

        public void Execute(string sql)
        {
            _cmd.CommandText = sql;
            _cmd.ExecuteNonQuery();
        }
    }
}
