/*
 * Prepares the local SQLite store at startup. It ensures a relative "Data" folder and its database
 * file exist, then opens one SqLiteUtil connection and runs the table setup methods in a fixed
 * order. Each setup method issues CREATE TABLE IF NOT EXISTS and then either prunes rows older
 * than a retention window or empties the table. The static SQLiteConfig holds the file path shared
 * by every caller, so DataFile must be assigned before DataSource is read. Each setup method
 * catches and logs its own SQL errors, so one failing table does not stop the ones after it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Reflection.Emit;
using System.Text;
using System.Windows.Forms;
using log4net;
using CybeRex.Utils;
using MethodBase = System.Reflection.MethodBase;

namespace CybeRex.SQLite
{
	public class CreateLocalTable
	{
		/// <summary>
		/// One logger for the whole class, named after the declaring type found through reflection,
		/// so log lines from every static method share the same source name.
		/// </summary>
		private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);


        /// <summary>
        /// SQLite DB 생성 및 초기화
        /// </summary>
        /// <returns></returns>
        public static bool CreateLocalDbSQLite()
		{
			string path = null;
			try
			{
				// A relative path, so the folder is resolved against the process's current working
				// directory rather than the executable's folder. If creating it fails, a message
				// box is shown and execution still goes on to the file step.
				path = "Data";
				if (!System.IO.Directory.Exists(path))
				{
					System.IO.Directory.CreateDirectory(path);
				}
			}
			catch (Exception exception)
			{
				MessageBox.Show(exception.Message, "라씨 자동매매", MessageBoxButtons.OK);
			}
			try
			{
				// The assignment inside the condition sets the shared SQLiteConfig.DataFile on
				// every call, even when the file already exists. SqLiteUtil and any later
				// DataSource reads therefore always get "Data" combined with "userdb.sqlite".
				if (!System.IO.File.Exists(SQLiteConfig.DataFile = System.IO.Path.Combine(path, "userdb.sqlite")))
				{
                    _log.DebugFormat("DataSource : {0}", SQLiteConfig.DataSource);
					// Runs only when the file is absent, so an existing database and its rows are
					// kept across restarts.
					SQLiteConnection.CreateFile(SQLiteConfig.DataFile);
				}
			}
			catch (Exception e)
			{
                _log.DebugFormat("Exception : {0}", e.ToString());
                MessageBox.Show(e.Message, "라씨 자동매매", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // This is the only path that returns false: a failure while checking for or
                // creating the database file.
                return false;
            }
            using (SqLiteUtil sqlUtil = new SqLiteUtil(SQLiteConfig.DataFile)) {
	            try
	            {
		            // All setup calls share this one open connection. Each setup method catches
		            // exceptions from its own SQL, so this outer catch mainly sees failures from
		            // opening or closing.
		            sqlUtil.OpenConnection();

		            // 시그널 전송서버로부터 수신된 시그널로직생성 내역 테이블
		            Create_SIGNAL_ISSUE(sqlUtil);
		            // 시그널 전송서버로 전송할 다양한 자료 타임라인 테이블
		            Create_SIGINFO_TIMELINE(sqlUtil);
		            // 사용자가 선택한 로직에서 현재 투자중인 종목 테이블
		            Create_LOGIC_HOLDING_STOCK(sqlUtil);
		            // 사용자 자동매매 주문내역 테이블
		            Create_USER_ORDER_INFO(sqlUtil);

		            // 사용자 자동매매에서 관리중인 종목 테이블
		            Create_USER_MANAGED_STOCK(sqlUtil);
		            
                    // 미체결 주문건 테이블
                    Create_PENDING_STOCK(sqlUtil);
	                // Reached only when every step above returns normally; after an exception,
	                // control skips straight to the catch.
	                sqlUtil.CloseConnection();
	            }
	            catch (Exception e)
	            {
		            _log.DebugFormat("Exception : {0}", e.ToString());
		            MessageBox.Show(e.Message, "라씨 자동매매", MessageBoxButtons.OK, MessageBoxIcon.Error);
	            }
            }
            // Returns true even when the outer catch ran, so a true result only means the database
            // file step succeeded.
            return true;
		}


		/// <summary>
		/// Table of received signals keyed by sig_idx. Inserting a second row with the same sig_idx
		/// fails on the primary key. Rows start as targeted, unprocessed and error-free through the
		/// column defaults.
		/// </summary>
		private static void Create_SIGNAL_ISSUE(SqLiteUtil sqlUtil)
		{
			string tableName = "signal_issue";

			StringBuilder query = new StringBuilder();
			// 주문식별번호는 sig_idx로 유일함
			query.Append("CREATE TABLE IF NOT EXISTS ").Append(tableName);
			query.Append("( sig_idx TEXT PRIMARY KEY ");
			query.Append(", issue_date TEXT ");
			query.Append(", prod_code TEXT ");
			query.Append(", prod_name TEXT ");
			query.Append(", logic_code TEXT ");
			query.Append(", stock_code TEXT ");
			query.Append(", stock_name TEXT ");
			query.Append(", is_target TEXT DEFAULT 'Y' ");
			query.Append(", is_processed TEXT DEFAULT 'N' ");
			query.Append(", is_error TEXT DEFAULT 'N' ");
			query.Append(", trade_flag TEXT ");
			query.Append(", trade_date TEXT ");
			query.Append(", trade_price TEXT ");
			query.Append(", current_price TEXT ");
			query.Append(", data_desc TEXT ");
			query.Append(") ");
			try
			{
				// Echoes the DDL to the console for diagnostics; it has no effect on the database.
				Console.WriteLine(query.ToString());
				sqlUtil.ExecuteNonQuery(query.ToString());

				// 현재 기준 최근 5개월간의 데이터만 유효해야 하므로 5개월 이전의 데이터는 자동 삭제
				query.Clear();
				query.Append("DELETE FROM ").Append(tableName);
				// issue_date holds fixed-width yyyyMMddHHmmss text, so comparing its first eight
				// characters as strings orders rows by calendar day. A row dated one day before
				// the five-month cutoff is deleted, and a row on the cutoff day is kept. AddMonths
				// clamps to the last valid day, so a run on the 31st gets a cutoff on the 30th or
				// earlier. A NULL issue_date makes the comparison NULL, so that row survives.
				query.Append(" WHERE SUBSTR(issue_date,1,8) < '").Append(DateTime.Now.AddMonths(-5).ToString("yyyyMMdd")).Append("'");
				sqlUtil.ExecuteNonQuery(query.ToString());
			}
			catch (Exception e)
			{
				_log.DebugFormat("Create_SIGNAL_ISSUE. Exception : {0}", e.Message);
			}
		}


        // 시그널생성 VoiceOrder로 테스트 (data_div:"Issue" 레코드 생성 테스트)
        private static void Insert_SIGNAL_ISSUE_ForTest(SqLiteUtil sqlUtil)
		{
			// Inserts one fixed sample row with sig_idx "1234567". A second run hits the primary
			// key, and the failure is caught and logged at error level. The DataSet built
			// afterwards stays local to this method.
			string tableName = "signal_issue";
			try
			{
				Dictionary<string, string> dicMn1 = new Dictionary<string, string>();
				dicMn1.Add("sig_idx", "1234567");
				dicMn1.Add("issue_date", DateTime.Now.ToString("yyyyMMddHHmmss"));
				dicMn1.Add("prod_code", "PDT025");
				dicMn1.Add("prod_name", "Test상품");
				dicMn1.Add("logic_code", "F1");
				dicMn1.Add("stock_code", "004540");
				dicMn1.Add("stock_name", "깨끗한나라");
				dicMn1.Add("is_target", "Y");
				dicMn1.Add("is_processed", "N");
				dicMn1.Add("is_error", "N");
				dicMn1.Add("trade_flag", "B");
				dicMn1.Add("trade_date", "");
				dicMn1.Add("trade_price", "3000");
				dicMn1.Add("current_price", "3925");
				sqlUtil.Insert(tableName, dicMn1);
				DataTable dtable = sqlUtil.GetDataTable("SELECT * FROM " + tableName);
				if (dtable != null) {
					DataSet dset = new DataSet(tableName);
					dset.Tables.Add(dtable);
                }

			}
			catch (Exception ex)
			{
				_log.ErrorFormat("Exception : {0}", ex.Message);
			}
		}


		/// <summary>
		/// Timeline table with an auto-incrementing key. reg_date defaults to local time as
		/// "YYYY-MM-DD HH:MM:SS" text, produced by SQLite's datetime('now','localtime').
		/// </summary>
		private static void Create_SIGINFO_TIMELINE(SqLiteUtil sqlUtil)
        {
            String tableName = "siginfo_timeline";

			StringBuilder xQuery = new StringBuilder();
			xQuery.Append("CREATE TABLE IF NOT EXISTS ").Append(tableName);
			xQuery.Append("( tbl_idx INTEGER PRIMARY KEY AUTOINCREMENT");
			xQuery.Append(", reg_date DATETIME DEFAULT (datetime('now', 'localtime')) ");
			xQuery.Append(", data_div  TEXT ");
            xQuery.Append(", data_desc TEXT ");
			xQuery.Append(") ");

			try
			{
                Console.WriteLine(xQuery.ToString());
				sqlUtil.ExecuteNonQuery(xQuery.ToString());

				// 현재 기준 최근 3일간의 데이터만 유효해야 하므로 3일 이전의 데이터는 자동 삭제
				xQuery.Clear();
				xQuery.Append("DELETE FROM ").Append(tableName);
				// The cutoff is a bare "yyyy-MM-dd" string compared as text against the full
				// reg_date. A row from the cutoff day shares that prefix but is longer, so it
				// sorts after the cutoff and is kept. Rows from any earlier day are deleted, which
				// leaves the last three days plus today.
				xQuery.Append(" WHERE reg_date < '").Append(DateTime.Now.AddDays(-3).ToString("yyyy-MM-dd")).Append("'");
				sqlUtil.ExecuteNonQuery(xQuery.ToString());
			}
			catch (Exception ex)
			{
				_log.DebugFormat("Create_SIGINFO_TIMELINE. Exception : {0}", ex.Message);
			}
		}


		/// <summary>
		/// Holdings are rebuilt on every run: the table is created if missing and then fully
		/// emptied. The AUTOINCREMENT key keeps counting upward rather than restarting after the
		/// delete.
		/// </summary>
		private static void Create_LOGIC_HOLDING_STOCK(SqLiteUtil sqlUtil)
        {
            String tableName = "logic_holding_stock";

			StringBuilder xQuery = new StringBuilder();
			xQuery.Append("CREATE TABLE IF NOT EXISTS ").Append(tableName);
			xQuery.Append("( tbl_idx INTEGER PRIMARY KEY AUTOINCREMENT ");
			xQuery.Append(", reg_date DATETIME DEFAULT (datetime('now', 'localtime')) ");       // 발생일시
			xQuery.Append(", prod_code TEXT ");             // 상품코드
            xQuery.Append(", prod_name TEXT ");             // 상품명
			xQuery.Append(", logic_code TEXT ");            // 로직코드
			xQuery.Append(", stock_code TEXT ");            // 종목코드
            xQuery.Append(", stock_name TEXT ");            // 종목명
            xQuery.Append(", buy_price TEXT ");             // 평균매수가
            xQuery.Append(", buy_date TEXT ");              // 매수일시
            xQuery.Append(", current_price TEXT ");          // 주문가격
            xQuery.Append(", holding_period TEXT ");        // 보유기간
            xQuery.Append(", profit_amt TEXT ");            // 손익액
			xQuery.Append(", profit_rate TEXT ");			// 손익률
            xQuery.Append(") ");

			try
			{
				// Unlike the other setup methods, the DDL here is not echoed to the console before
				// it runs.
				sqlUtil.ExecuteNonQuery(xQuery.ToString());

				// 신규 생성 시 관련 table은 전체 DELETE 시킨다.
				xQuery.Clear();
				xQuery.Append("DELETE FROM ").Append(tableName);
				sqlUtil.ExecuteNonQuery(xQuery.ToString());
			}
			catch (Exception ex)
			{
				_log.DebugFormat("Create_LOGIC_HOLDING_STOCK. Exception : {0}", ex.Message);
			}
		}


		private static void Insert_LOGIC_HOLDING_STOCK_ForTest(SqLiteUtil sqlUtil)
		{
			// Inserts two sample holdings and reads the table back. With no unique column besides
			// the auto key, each run adds both rows again until the next startup clears the table.
			string tableName = "logic_holding_stock";
			try
			{
				Dictionary<string, string> dicMn1 = new Dictionary<string, string>();
				dicMn1.Add("prod_code", "PDT025");
				dicMn1.Add("prod_name", "Test상품");
				dicMn1.Add("logic_code", "F1");
				dicMn1.Add("stock_code", "004540");
				dicMn1.Add("stock_name", "깨끗한나라");
				dicMn1.Add("buy_price", "3940");
				dicMn1.Add("buy_date", "20180814142510");
				dicMn1.Add("current_price", "3925");
				sqlUtil.Insert(tableName, dicMn1);

				Dictionary<string, string> dicMn2 = new Dictionary<string, string>();
				dicMn2.Add("prod_code", "PDT025");
				dicMn2.Add("prod_name", "Test상품");
				dicMn2.Add("logic_code", "F1");
				dicMn2.Add("stock_code", "043090");
				dicMn2.Add("stock_name", "팜스웰바이오");
				dicMn2.Add("buy_price", "5790");
				dicMn2.Add("buy_date", "20180814203542");
				dicMn2.Add("current_price", "5800");
				sqlUtil.Insert(tableName, dicMn2);

                DataTable dtable = sqlUtil.GetDataTable("SELECT * FROM " + tableName);
                if (dtable != null) {
					DataSet dset = new DataSet(tableName);
					dset.Tables.Add(dtable);
				}
			}
			catch (Exception ex)
			{
				_log.ErrorFormat("Exception : {0}", ex.Message);
			}
		}


		/// <summary>
		/// One order row per signal, enforced by sig_idx as the primary key. Price, volume and time
		/// columns are stored as TEXT, so numeric comparison or arithmetic needs a cast.
		/// </summary>
		private static void Create_USER_ORDER_INFO(SqLiteUtil sqlUtil)
        {
            String tableName = "user_order_info";

            StringBuilder query = new StringBuilder();
			// 주문식별번호는 sig_idx로 유일함
			query.Append("CREATE TABLE IF NOT EXISTS ").Append(tableName);
			query.Append("( sig_idx TEXT PRIMARY KEY ");
            query.Append(", reg_date DATETIME DEFAULT (datetime('now', 'localtime')) ");       // 발생일시
            query.Append(", prod_code TEXT ");             // 상품코드
            query.Append(", prod_name TEXT ");             // 상품명
			query.Append(", logic_code TEXT ");            // 로직코드
			query.Append(", stock_code TEXT ");            // 종목코드
            query.Append(", stock_name TEXT ");            // 종목명
            query.Append(", trade_flag TEXT ");            // 매매구분(B:매수,S:매도)
            query.Append(", order_stat TEXT ");             // 주문상태(S:신호수신, E:주문실패, W:주문대기, N:주문접수, F:체결, C:정정주문, U:취소주문)
            query.Append(", sec_code TEXT ");               // 거래소구분코드(001:국내거래소,024:미국거래소,058:일본거래소,138:중국거래소)
            query.Append(", order_no TEXT ");               // HTS 주문번호
            query.Append(", order_vol TEXT ");               // 주문수량
            query.Append(", contract_vol TEXT ");               // 체결수량
            query.Append(", order_price TEXT ");               // 주문단가
            query.Append(", contract_price  TEXT ");           // 체결단가
            query.Append(", order_date TEXT ");            // 주문시각
            query.Append(", contract_date TEXT ");            // 체결시각
            query.Append(", data_desc TEXT");
			query.Append(") ");

			try
			{
                Console.WriteLine(query.ToString());
				sqlUtil.ExecuteNonQuery(query.ToString());

				// 현재 기준 최근 3개월간의 데이터만 유효해야 하므로 3개월 이전의 데이터는 자동 삭제
				query.Clear();
				query.Append("DELETE FROM ").Append(tableName);
				// Same eight-character day comparison as the signal table, but on order_date with
				// a three-month window. Rows whose order_date is NULL are never pruned.
				query.Append(" WHERE SUBSTR(order_date,1,8) < '").Append(DateTime.Now.AddMonths(-3).ToString("yyyyMMdd")).Append("'");
				sqlUtil.ExecuteNonQuery(query.ToString());

				// The index is created after pruning and guarded by IF NOT EXISTS, so repeated
				// startups are harmless. order_date leads the index, so it serves filters on date
				// alone or on date plus product.
				sqlUtil.ExecuteNonQuery("CREATE INDEX IF NOT EXISTS order_info_idx01 ON " + tableName + " (order_date, prod_code)");
			}
			catch (Exception ex)
			{
				_log.DebugFormat("Create_ORDER_INFO. Exception : {0}", ex.Message);
			}
		}


        // 로직으로 주문한 테스트 (data_div:"Ord" 레코드 생성 테스트)
        private static void Insert_ORDER_INFO_ForTest(SqLiteUtil sqlUtil)
		{
            // The second sample row leaves contract_price and contract_date as empty strings, not
            // NULL, to represent an order that is accepted but not yet filled.
            String tableName = "user_order_info";
			try
			{
				Dictionary<string, string> dicMn1 = new Dictionary<string, string>();
				dicMn1.Add("sig_idx", "12345");
                dicMn1.Add("prod_code", "PDT025");
				dicMn1.Add("prod_name", "Test상품");
				dicMn1.Add("logic_code", "F1");
				dicMn1.Add("stock_code", "004540");
				dicMn1.Add("stock_name", "깨끗한나라");
                dicMn1.Add("trade_flag", "B");
				dicMn1.Add("order_stat", "F");
				dicMn1.Add("sec_code", "063");
				dicMn1.Add("order_no", "7654321");
				dicMn1.Add("order_vol", "10");
				dicMn1.Add("contract_vol", "10");
				dicMn1.Add("order_price", "3940");
				dicMn1.Add("contract_price", "3940");
				dicMn1.Add("order_date", "20180814142510");
				dicMn1.Add("contract_date", "20180814143044");
				dicMn1.Add("data_desc", "test");
				sqlUtil.Insert(tableName, dicMn1);

				Dictionary<string, string> dicMn2 = new Dictionary<string, string>();
				dicMn2.Add("sig_idx", "12378");
				dicMn2.Add("prod_code", "PDT025");
				dicMn2.Add("prod_name", "Test상품");
				dicMn2.Add("logic_code", "S1");
				dicMn2.Add("stock_code", "043090");
				dicMn2.Add("stock_name", "팜스웰바이오");
                dicMn2.Add("trade_flag", "B");
				dicMn2.Add("order_stat", "N");
				dicMn2.Add("sec_code", "063");
				dicMn2.Add("order_no", "65537");
				dicMn2.Add("order_vol", "1");
				dicMn2.Add("contract_vol", "1");
				dicMn2.Add("order_price", "5690");
				dicMn2.Add("contract_price", "");
				dicMn2.Add("order_date", "20180827103542");
				dicMn2.Add("contract_date", "");
				dicMn2.Add("data_desc", "test");
				sqlUtil.Insert(tableName, dicMn2);

                DataTable dtable = sqlUtil.GetDataTable("SELECT * FROM " + tableName);
                if (dtable != null) {
					DataSet dset = new DataSet(tableName);
					dset.Tables.Add(dtable);
				}
			}
			catch (Exception ex)
			{
				_log.ErrorFormat("Exception : {0}", ex.Message);
			}
		}


		/// <summary>
		/// Has no primary key, so duplicate product, logic and stock rows are possible. The table
		/// is emptied on every run, so its contents live only for one session.
		/// </summary>
		private static void Create_USER_MANAGED_STOCK(SqLiteUtil sqlUtil)
		{
			string tableName = "user_managed_stock";

			StringBuilder query = new StringBuilder();
			query.Append("CREATE TABLE IF NOT EXISTS ").Append(tableName);
			query.Append("( prod_code TEXT ");             // 상품코드
			query.Append(", prod_name TEXT ");             // 상품명
			query.Append(", logic_code TEXT ");            // 로직코드
			query.Append(", stock_code TEXT ");            // 종목코드
			query.Append(", stock_name TEXT ");            // 종목명
			query.Append(", managed_yn TEXT ");            // 관리여부 (Y/N)
            query.Append(", buy_price TEXT ");             // 평균매수가
			query.Append(", current_price TEXT ");          // 주문가격
			query.Append(", contract_vol TEXT ");           // 체결수량
			query.Append(", holding_vol TEXT ");            // 보유수량
			query.Append(", eval_amt TEXT ");               // 평가금액
			query.Append(", profit_amt TEXT ");             // 손익액
			query.Append(", profit_rate TEXT ");            // 손익률
			query.Append(", buy_date TEXT ");               // 매수일시
			query.Append(", holding_period TEXT ");         // 보유기간
			query.Append(", data_desc TEXT ");				// 기타
			query.Append(") ");

			try
			{
				Console.WriteLine(query.ToString());
				sqlUtil.ExecuteNonQuery(query.ToString());

				// 신규 생성 시 관련 table은 전체 DELETE 시킨다.
				query.Clear();
				query.Append("DELETE FROM ").Append(tableName);
				sqlUtil.ExecuteNonQuery(query.ToString());
			}
			catch (Exception ex)
			{
				_log.DebugFormat("Create_LOGIC_HOLDING_STOCK. Exception : {0}", ex.Message);
			}
		}


		/// <summary>
		/// Tracks unfilled orders. It is emptied on every startup, so pending state is not carried
		/// across runs.
		/// </summary>
		private static void Create_PENDING_STOCK(SqLiteUtil sqlUtil)
		{
			string tableName = "pending_stock";

			StringBuilder query = new StringBuilder();
			query.Append("CREATE TABLE IF NOT EXISTS ").Append(tableName);
			query.Append("( tbl_idx INTEGER PRIMARY KEY AUTOINCREMENT ");
			query.Append(", reg_date DATETIME DEFAULT (datetime('now', 'localtime')) ");       // 등록일시
            query.Append(", order_no TEXT ");
            query.Append(", stock_code TEXT ");
			query.Append(", trade_type TEXT ");             // 매매구분
			query.Append(", current_price TEXT ");          // 미체결가격
            query.Append(", order_remain TEXT ");           // 미체결수량
            query.Append(", order_time TEXT ");             // 주문시간
			query.Append(") ");

			try
			{
				Console.WriteLine(query.ToString());
				sqlUtil.ExecuteNonQuery(query.ToString());

				// 신규 생성 시 관련 table은 전체 DELETE 시킨다.
				query.Clear();
				query.Append("DELETE FROM ").Append(tableName);
				sqlUtil.ExecuteNonQuery(query.ToString());
			}
			catch (Exception ex)
			{
				// The message text is shared with the holdings method, so the log does not show
				// which table failed.
				_log.DebugFormat("Create_LOGIC_HOLDING_STOCK. Exception : {0}", ex.Message);
			}
		}




		/// <summary>
		/// Sets the shared DataFile to a bare file name in the working directory, replacing the
		/// "Data" path for every later reader of SQLiteConfig. It then creates the file
		/// unconditionally.
		/// </summary>
		private static bool CreateLocalSQLite2()
        {
            /*
             * SQLite 라이브러리를 찾을 수 없을 때 확인 방법
             * 1. SQLite DLL Platforms 가 x64 로 설정됨 여부 확인
             * 2. 설치된 SQlite 버전이 .NetFramework 버전과 호환되는 지 확인
             */

            SQLiteConfig.DataFile = "userdb.sqlite";

			//### SQLite 데이터베이스 파일 생성하기 
			SQLiteConnection.CreateFile(SQLiteConfig.DataSource);

			//### SQLiteConnection, SQLiteCommand 객체 선언 후 사용 / using() 이용시 자동 Close 처리함
			using (SQLiteConnection conn = new SQLiteConnection(SQLiteConfig.DataSource))
            using (SQLiteCommand sqlCmd = new SQLiteCommand())
            {
                try
                {
                    conn.Open();
                    sqlCmd.Connection = conn;

                    // The result of this query is only printed to the console; nothing is returned
                    // or stored.
                    sqlCmd.CommandText = "SELECT tbl_idx, datetime(issue_date, 'localtime') issue_date, data_div FROM siginfo_timeline";

                    //## SQLiteDataReader 객체를 이용한 검색
                    SQLiteDataReader sdr = sqlCmd.ExecuteReader();
                    while (sdr.Read())
                    {
                        String issueDate = sdr["issue_date"].ToString();
                        String dataDiv = sdr["data_div"].ToString();
                        Console.WriteLine("issue_date :" + issueDate + ", data_div :" + dataDiv);
                    }
                    //### Table 생성을 위한 Query문 작성
                    StringBuilder sqlQuery = new StringBuilder();
                    // This is a plain CREATE TABLE without IF NOT EXISTS, so it throws when the
                    // table already exists. The catch below prints that exception and skips the
                    // index creation.
                    sqlQuery.Append("CREATE TABLE siginfo_timeline (");
                    sqlQuery.Append("  id INTEGER PRIMARY KEY AUTOINCREMENT");
                    sqlQuery.Append(", issue_date DATETIME DEFAULT CURRENT_TIMESTAMP, data_div TEXT ");
                    sqlQuery.Append(") ");

                    SQLiteHelper sqlHelper = new SQLiteHelper(sqlCmd);
                    sqlHelper.Execute(sqlQuery.ToString());
                    sqlHelper.Execute("CREATE INDEX siginfo_idx01 ON siginfo_timeline(issue_date, data_div)");
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Exception : " + ex.ToString());
                }
                finally
                {
                    // Runs whether or not the block threw, so the connection is closed before the
                    // command is used again below.
                    conn.Close();
                }

                // Selects id, the key column defined in the DDL above, rather than the tbl_idx
                // used by the main timeline table.
                sqlCmd.CommandText = "SELECT id, datetime(issue_date, 'localtime') issue_date, data_div  FROM siginfo_timeline";
                {
                SQLiteDataReader sdr = sqlCmd.ExecuteReader();
                while (sdr.Read())
                {
                    String issueDate = sdr["issue_date"].ToString();
                    String dataDiv = sdr["data_div"].ToString();
                    Console.WriteLine("issue_date :" + issueDate + ", data_div :" + dataDiv);
                }
                }
            }

            return true;
        }


    }

	/// <summary>
	/// Process-wide path state read by every database user in this class. DataSource is computed on
	/// each read, so it always reflects the latest DataFile: setting DataFile to "userdb.sqlite"
	/// yields "Data Source=userdb.sqlite".
	/// </summary>
	class SQLiteConfig {
		public static string DataFile = "";
		public static string DataSource {
			get {
				return string.Format("Data Source={0}", DataFile);
			}
		}
	}

}
