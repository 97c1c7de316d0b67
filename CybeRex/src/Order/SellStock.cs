using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using log4net;
using System.Threading;
using XA_DATASETLib;
using XA_SESSIONLib;

using CybeRex.FormData;
using CybeRex.Forms;
using CybeRex.Json.Signal;
using CybeRex.Json.Order;
using CybeRex .SQLite;

namespace CybeRex.Order
{
    public partial class SellStock
    {
        // local instance variable
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private UserOrderInfo   _usrOrderInfo;
        private SignalInfo      _sigInfo;
        private OrderInfo       _newOrderInfo;

        // XING API configuration
        private string          _xingApiPath;

        // variable
        private object          _LOCK_XA_OBJ;
        private XASession       _xaSession;

        private XAQuery         _xq_CSPAT00600;
        private XAQuery         _xq_CSPAT00800;

        // event handler
        public event ToMainOrderInfoObjectHandler SEND_OrderInfoToMain;

        /// <summary>
        /// Takes the user's settings and one sell signal; the order is placed by Do_Sell_Stock.
        /// </summary>
        public SellStock(UserOrderInfo pUserOrderInfo, SignalInfo pSigInfo)
        {
            _usrOrderInfo = pUserOrderInfo;
            _sigInfo = pSigInfo;

            // Init the variables for program
            InitProgramVariable();
        }

        /// <summary>
        /// Shares the session owned by MainForm. It makes two query objects, one used to place the
        /// order and one to cancel it.
        /// </summary>
        private bool InitProgramVariable()
        {
            try
            {
                _xaSession = MainForm._xaSession;
                _xingApiPath = MainForm._xingApiPath;

                _LOCK_XA_OBJ = new Object();
                _xq_CSPAT00600 = new XAQueryClass();
                _xq_CSPAT00800 = new XAQueryClass();
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception : {0}", e.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sells the whole managed holding of the signal's stock. First it cancels any unfilled buy
        /// order for that stock placed today. pStockBalance is only null-checked; the volume comes
        /// from the local managed-stock table.
        /// </summary>
        public void Do_Sell_Stock (ManagedStock pStockBalance)
        {
            if (pStockBalance == null)
            {
                _log.ErrorFormat("사용자가 보유중인 종목이 아님. Stock : {0}/{1}",
                    _sigInfo.stockCode, _sigInfo.stockName);
                return;
            }

            try
            {
                _newOrderInfo = QueryLocalTable.CopySignalInfo(_sigInfo);
                _newOrderInfo.orderDate = DateTime.Now.ToString("yyyyMMddHHmmss");

                //
                // 설정값과 비교해서 매매 종목의 매수 수량 결정
                //
                JSON_ORD10_01 ordSetInfo = _usrOrderInfo.orderSetting;

                // 시장가/지정가 매도 선택 설정값
                _newOrderInfo.hogaType = "00";
                // ordSetInfo is not null-checked here, unlike the buy path, so missing settings
                // end up in the catch block.
                if (ordSetInfo.sellPriceType.Equals("2"))
                {
                    // 시장가 주문으로 입력
                    _newOrderInfo.hogaType  = "06";
                }

                //
                // 그나마 체결 잔량이 있는 매수 주문을 검색한다.
                // 신호상의 모든 체결이 완료되지 않을수도 있으므로 아직 체결 중(체결 잔량이 있는)인 주문건을 찾아서
                // 정리한다.
                // 진행 중인 매수 주문건이 없으면서 해당 종목 보유 수량이 0보다 크면 신호상의 종목은 HTS를 통해서
                // 사용자가 매도한 것으로 판단해야 한다..
                OrderInfo myBuyInfo = GetBuyOrderInfo(true);
                if (myBuyInfo != null)
                {
                    // The cancel is issued before the sell so that a partly filled buy does not
                    // keep filling after the position is closed.
                    CSPAT00800_CancelOrder (myBuyInfo.orderNo, myBuyInfo.stockCode, myBuyInfo.orderVolume);
                }

                //
                // 2. 사용자가 보유한 종목 정보 리스트 확인
                //
                List<ManagedStock> userMgrStockList = null;
                // Waits up to about 10 seconds, in 1-second sleeps on the calling thread, while
                // the managed-stock table is being initialised. After that it reads the table
                // anyway.
                for (int i = 0; i < 10; i++)
                {
                    // 초기 시그널 조회시 orderManager 에서 관리 종목의 update 가 완료되지 않은 상태일수 있으므로
                    // _start_init_userMgrStk 란 flag 를 이용해서 관리 
                    if (ManagedStockForm._start_init_userMgrStk == false)
                    {
                        break;
                    }
                    _log.ErrorFormat("관리 종목 테이블(USER_MANAGED_STOCK) 작업중 대기. 횟수 : [{0}]", i + 1);
                    Thread.Sleep(1000); // 1초 대기
                }

                userMgrStockList = QueryLocalTable.Select_USER_MANAGED_STOCK("Y");

                if (userMgrStockList == null || userMgrStockList.Count < 1)
                {
                    _log.ErrorFormat("관리 종목 - 조회된 데이터 없음.");
                    // 테스트 중일 수 있으므로 강제 종료 안함
                    return;
                }

                // 사용자 관리 종목들 중에서 현재 요청된 매도 신호의 종목이 보유중인지 체크
                // 신호의 종목이 보유중이면 전량 매도
                ManagedStock myStock = null;
                foreach (ManagedStock stk in userMgrStockList)
                {
                    // The match needs both prodCode and stockCode, while the buy path matches on
                    // stockCode only.
                    if (_sigInfo.prodCode.Equals(stk.prodCode) && _sigInfo.stockCode.Equals(stk.stockCode))
                    {
                        myStock = stk;
                        break;
                    }
                }

                if (myStock == null)
                {
                    _log.ErrorFormat("매도를 위한 매수 정보 찾기 오류. 종목 : {0}/{1}", 
                        _sigInfo.stockCode, _sigInfo.stockName);
                    // 테스트 중일 수 있으므로 강제 종료 안함
                    return;
                }

                // 매도를 할 수 있는 수량 (사용자 보유 수량) 설정 
                _newOrderInfo.orderVolume = Convert.ToString(myStock.holdingVolume);
                _newOrderInfo.orderPrice = _sigInfo.tradePrice;

                _log.InfoFormat("매도 정보. 종목 : {0}/{1}, 수량 : {2}, 가격 : {3}",
                    _sigInfo.stockCode, _sigInfo.stockName,
                    _newOrderInfo.orderVolume,
                    _newOrderInfo.orderPrice);

                CSPAT00600_TradeStock("1", 
                                      _sigInfo.stockCode, 
                                      _newOrderInfo.orderVolume, 
                                      _newOrderInfo.orderPrice,
                                      _newOrderInfo.hogaType);
            }
            catch (Exception e)
            {
                _log.ErrorFormat("매도 Exception : {0}", e.Message);
            }
        }

        /// <summary>
        /// Returns the first buy order for this product and stock that passes the filter, or null.
        /// With pOnlyTodayData, only status N or P orders dated today count. Otherwise everything
        /// except C and E counts.
        /// </summary>
        private OrderInfo GetBuyOrderInfo(bool pOnlyTodayData)
        {
            OrderInfo retOrderInfo = null;
            string today = DateTime.Now.ToString("yyyyMMdd");

            List<OrderInfo> myOrdInfoArr = QueryLocalTable.Select_USER_ORDER_INFO_ByStock(_sigInfo.stockCode);
            foreach (OrderInfo ordInfo in myOrdInfoArr)
            {
                if ( ("S".Equals(ordInfo.tradeFlag)) ||
                    (!_sigInfo.prodCode.Equals(ordInfo.prodCode)) ||
                    (!_sigInfo.stockCode.Equals(ordInfo.stockCode)) )
                {
                    // 매도 주문(S) 건이거나, 상품 코드가 일지하지 않거나, 종목 코드가 일지하지 않으면 ignore
                    continue;
                }

                if (pOnlyTodayData)
                {
                    if ( (!"N".Equals (ordInfo.orderStat)) && 
                         (!"P".Equals (ordInfo.orderStat)) )
                    {
                        // (미체결, 부분체결) 상태인 주문건만 찾을 거임
                        continue;
                    }
                    // orderDate must be at least 8 characters, or Substring throws. This is caught
                    // only by the caller's handler.
                    string odate = ordInfo.orderDate.Substring(0, 8);
                    if (!today.Equals(odate))
                    {
                        // 접수 일이 오늘이 아니면 취소 또는 체결(ALL)된 주문일 거임.
                        continue;
                    }
                }
                else
                {
                    if ( ("C".Equals (ordInfo.orderStat)) || 
                         ("E".Equals (ordInfo.orderStat)) )
                    {
                        // 취소, 주문 오류된 주문건에 대해서는 취소 주문을 낸 원래 주문건을 찾을 이유가 없다.
                        continue;
                    }
                }

                // 지정한 기준에 맞는 매수 주문건을 가져왔음.
                _log.DebugFormat ("매수 주문건 조회 완료. 종목 : {0}/{1}, Order-NO : {2}, Order-Vol : {3}",
                                  ordInfo.stockCode, ordInfo.stockName, ordInfo.orderNo, ordInfo.orderVolume);

                retOrderInfo = ordInfo;
                break;
            }

            return retOrderInfo;
        }
    }
}
