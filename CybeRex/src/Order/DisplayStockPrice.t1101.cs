/*
 * Looks up the current price of the stock in the most recently stored signal, then blocks until
 * the reply has been handled or three seconds pass. DO_DisplayStockPrice reads the stock code from
 * the local signal_issue table, fills the t1101 query, clears _recvEvent and sends the request.
 * Process_recv_t1101 turns the reply fields into a StockPriceInfo for SEND_StockPriceInfoToMain
 * and then sets _recvEvent to release that wait. Exceptions in all three methods are logged, not
 * thrown.
 */
using System;
using System.Data;
using System.Globalization;
using System.Threading;

using XA_DATASETLib;

using CybeRex.FormData;
using CybeRex.SQLite;
using CybeRex.Utils;

namespace CybeRex.Order
{
    public partial class DisplayStockPrice
    {
        // t1101 응답 대기 시간(ms). 가격 Thread가 1초마다 새로 만들기 때문에 무한정 기다리지 않는다.
        private const int RECV_TIMEOUT_MS = 3000;

        /// <summary>
        /// Starts unsignaled. The Reset before each request clears any set left by an earlier
        /// reply, so that set cannot end the next wait at once.
        /// </summary>
        private readonly ManualResetEvent _recvEvent = new ManualResetEvent(false);

        /// <summary>
        /// 최근 시그널 종목의 현재가(t1101)를 조회한다. 응답은 XaQuery_ReceiveData ==> Process_recv_t1101로 처리된다.
        /// </summary>
        public void DO_DisplayStockPrice()
        {
            if ((_xaSession == null) || (_xaSession.IsConnected() == false))
            {
                return;
            }

            String stockCode = Select_SIGNAL_ISSUE_LastStockCode();
            // Null comes back both for an empty table and for a failed query; either way there is
            // nothing to look up.
            if (String.IsNullOrEmpty(stockCode))
            {
                return;
            }

            try
            {
                // 주식 현재가(시세) 조회 TR 설정 및 수신 Event 선언.
                _xq_t1101.LoadFromResFile(_xingApiPath + "t1101.res");
                _xq_t1101.SetFieldData("t1101InBlock", "shcode", 0, stockCode);
                _xq_t1101.ReceiveData += new _IXAQueryEvents_ReceiveDataEventHandler(XaQuery_ReceiveData);

                _recvEvent.Reset();
                int reqId = _xq_t1101.Request(false);
                // A negative id means the request was not sent, so the method returns without
                // waiting.
                if (reqId < 0)
                {
                    _log.ErrorFormat("[t1101] 현재가 조회 요청 실패 : [{0}] {1}", reqId, _xq_t1101.GetErrorMessage(reqId));
                    return;
                }

                // Waits at most RECV_TIMEOUT_MS (3000 ms); a timeout is only logged and the method
                // returns normally.
                if (!_recvEvent.WaitOne(RECV_TIMEOUT_MS))
                {
                    _log.ErrorFormat("[t1101] 현재가 조회 응답 없음. 종목 : {0}", stockCode);
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception : {0}", e.Message);
            }
        }

        /// <summary>
        /// 주식 현재가(t1101) 수신 - StockPriceInfo로 변환하여 메인 화면으로 전달한다.
        /// </summary>
        private void Process_recv_t1101()
        {
            try
            {
                StockPriceInfo priceInfo = new StockPriceInfo();
                priceInfo.종목이름 = _xq_t1101.GetFieldData("t1101OutBlock", "hname", 0);
                priceInfo.현재가격 = Convert.ToInt64(_xq_t1101.GetFieldData("t1101OutBlock", "price", 0));
                priceInfo.전일비 = _xq_t1101.GetFieldData("t1101OutBlock", "sign", 0);
                // change는 부호 없는 값(방향은 sign), diff는 부호 있는 등락률(%).
                priceInfo.전일대비 = Convert.ToInt64(_xq_t1101.GetFieldData("t1101OutBlock", "change", 0));
                // InvariantCulture makes '.' the decimal separator whatever the machine locale, so
                // a diff of "-1.25" parses to -1.25.
                priceInfo.등락률 = Double.Parse(_xq_t1101.GetFieldData("t1101OutBlock", "diff", 0), CultureInfo.InvariantCulture);

                _log.DebugFormat("[t1101] {0} 현재가 : {1}, 전일비 : {2}, 전일대비 : {3}, 등락률 : {4}", priceInfo.종목이름,
                    priceInfo.현재가격, priceInfo.전일비, priceInfo.전일대비, priceInfo.등락률);

                // With no handler attached, the price is only logged.
                if (SEND_StockPriceInfoToMain != null)
                {
                    SEND_StockPriceInfoToMain(priceInfo);
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception : {0}", e.Message);
            }
            finally
            {
                // Set in finally so the caller waiting in DO_DisplayStockPrice is released even
                // when a field fails to convert.
                _recvEvent.Set();
            }
        }

        /// <summary>
        /// 가장 최근(issue_date)에 저장된 시그널의 종목코드. 없으면 null.
        /// </summary>
        private String Select_SIGNAL_ISSUE_LastStockCode()
        {
            try
            {
                using (SqLiteUtil sqlite = new SqLiteUtil(SQLiteConfig.DataFile))
                {
                    sqlite.OpenConnection();
                    DataTable dt = sqlite.GetDataTable("SELECT stock_code FROM signal_issue ORDER BY issue_date DESC LIMIT 1");
                    sqlite.CloseConnection();

                    if (dt.Rows.Count > 0)
                    {
                        // ReadString turns a NULL stock_code into null, which the caller treats
                        // the same as having no signal.
                        return dt.Rows[0].ReadString("stock_code");
                    }
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception : {0}", e.Message);
            }

            return null;
        }
    }
}
