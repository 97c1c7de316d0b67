using System;

using log4net;
using System.Reflection;

using XA_DATASETLib;
using XA_SESSIONLib;

using CybeRex.FormData;

namespace CybeRex.Order
{
    public partial class DisplayStockPrice
    {
        // local variable
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        // XING API configuration
        private string _xingApiPath;

        // variable
        private XASession   _xaSession;
        private XAQuery     _xq_t1101;

        // Event Handler
        public event ToMainStockPriceInfoHandler SEND_StockPriceInfoToMain; 

        /// <summary>
        /// Borrows the shared session and API path from MainForm, which must already be set.
        /// </summary>
        public DisplayStockPrice()
        {
            // Init the variables for program
            InitProgramVariable();
        }

        private bool InitProgramVariable()
        {
            try
            {
                _xingApiPath    = MainForm._xingApiPath;
                _xaSession      = MainForm._xaSession;

                _xq_t1101       = new XAQueryClass();
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception : {0}", e.Message);
                return false;      
            }

            return true;
        }

        /// <summary>
        /// szTrCode is the code of the request that was sent, so any reply other than t1101 is
        /// ignored.
        /// </summary>
        private void XaQuery_ReceiveData(string szTrCode)
        {
            if (!"t1101".Equals (szTrCode))
            {
                // 반드시 확인바람.. 서버에서 오는 트랜잭션 코드를 검사하는게 아니고 서버로 요청한 TrCode 타입을 확인해야 로직 처리 가능
                return ;
            }

            Process_recv_t1101 ();
        }
    }
}
