using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using XA_DATASETLib;
using XA_SESSIONLib;
using log4net;

using CybeRex.FormData;
using CybeRex.Json.Signal;
using CybeRex.Json.Order;
using CybeRex.SQLite;

namespace CybeRex.Order
{
    public partial class BuyStock
    {
        // local instance variable
        private static readonly ILog _log = LogManager.GetLogger (MethodBase.GetCurrentMethod ().DeclaringType);

        private UserOrderInfo   _usrOrderInfo;
        private SignalInfo      _sigInfo;
        private OrderInfo       _newOrderInfo;

        // XING API configuration
        private string          _xingApiPath;

        // variable
        private object          _LOCK_XA_OBJ;
        private XASession       _xaSession;
        private XAQuery         _xq_CSPAT00600;

        // event handler
        public event ToMainOrderInfoObjectHandler SEND_OrderInfoToMain; 
        
        /// <summary>
        /// Takes the user's order settings and one buy signal; nothing is sent to the broker until
        /// Do_Buy_Stock is called.
        /// </summary>
        public BuyStock (UserOrderInfo pUserOrderInfo, SignalInfo pSigInfo)
        {
            _usrOrderInfo   = pUserOrderInfo;
            _sigInfo        = pSigInfo;

            // Init the variables for program
            InitProgramVariable ();
        }

        /// <summary>
        /// Borrows the shared session and API path from MainForm, so MainForm must have set them
        /// before any BuyStock is built. Returns false on failure, but the constructor ignores the
        /// result.
        /// </summary>
        private bool InitProgramVariable ()
        {
            try
            {
                _xingApiPath    = MainForm._xingApiPath;
                _xaSession      = MainForm._xaSession;

                _LOCK_XA_OBJ = new Object ();
                _xq_CSPAT00600 = new XAQueryClass ();
            }
            catch (Exception e)
            {
                _log.ErrorFormat ("Exception : {0}", e.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds an order record from the signal, checks it against the user's settings and either
        /// places a buy order or reports the rejection. Exceptions are logged and swallowed, so
        /// callers get no failure signal.
        /// </summary>
        public void Do_Buy_Stock ()
        {
            try 
            {
                _newOrderInfo = QueryLocalTable.CopySignalInfo (_sigInfo);
                _newOrderInfo.orderDate = DateTime.Now.ToString ("yyyyMMddHHmmss");
                
                // Buy order availability check
                // A non-empty string means the buy was refused, and its text becomes the stored
                // error description.
                string lerr = CheckBuyOrderIsAvailable ();
                if (!String.IsNullOrEmpty (lerr))
                {
                    // 매수 주문을 할 수 없는 상태의 경우 신규 주문 저장 후 화면 갱신하는 작업은 없으므로
                    // 여기서 mySQL(DB)에 주문건등록(TB_USER_ORDER_INFO)과 화면(Main) 갱신 작업 진행 
                    //
                    
                    // 해당 신호 처리를 완료함.(에러 포함)
                    _sigInfo.isProcessed = true;
                    _sigInfo.isError     = true;     // 주문 처리 중 에러
                    _sigInfo.dataDesc    = lerr;

                    _log.ErrorFormat ("매수 주문 오류 : {0}", lerr);

                    // 시그널 정보 업데이트
                    QueryLocalTable.Update_SIGNAL_ISSUE (_sigInfo);

                    // A rejected order is still sent to MainForm with status "E" so the screen
                    // shows it, even though no order was placed.
                    _newOrderInfo.orderStat     = "E";  // 주문 오류
                    _newOrderInfo.dataDesc      = lerr;

                    // 갱신: MainForm으로 해당 신규 주문 건을 전송.
                    SEND_OrderInfoToMain (_newOrderInfo);

                    // SEND_OrderInfoToMain is raised without a subscriber check, so it throws if
                    // nothing is attached. That exception is caught by the handler below.
                    return ;
                }

                // 주문 입력.(HogaType 이 시장가(03) 인경우 orderPrice 설정값 0으로 처리해야 한다)
                Call_CSPAT00600_TradeStock ("2", 
                                            _newOrderInfo.stockCode, 
                                            _newOrderInfo.orderVolume,
                                            _newOrderInfo.orderPrice,
                                            _newOrderInfo.hogaType);
            }
            catch (Exception e)
            {
                _log.ErrorFormat ("매수 Exception : {0}", e.Message);
            }
        }

        /// <summary>
        /// Returns an empty string when a buy may proceed, otherwise the reason. As a side effect
        /// it fills hogaType, orderVolume and orderPrice on _newOrderInfo.
        /// </summary>
        private string CheckBuyOrderIsAvailable ()
        {
            string lerr = "";

            //
            // 설정값과 비교해서 매수 주문을 하고자 하는 종목의 매수 수량 결정
            //
            JSON_ORD10_01 ordSetInfo    = _usrOrderInfo.orderSetting;

            // 사용자 주문 정보
            if (ordSetInfo == null)
            {
                lerr = "주문 설정 정보가 없으므로 매수 주문을 할 수 없습니다.";
                return lerr;
            }

            //
            // [시그널 무효화]
            // 설정값 ignoreSigtime 이 'N'인 경우만 체크한다
            // 매매 신호 발생 시점으로 부터 설정값(sigValidTime)까지만 유효하다.
            //
            if ("N".Equals (_usrOrderInfo.orderSetting.ignoreSigTime))
            {
                // The signal-age check runs only when ignoreSigTime is exactly "N"; any other
                // value, including null, skips it.
                lerr = IsValid_IgnoreSignalTime (_sigInfo, _usrOrderInfo.orderSetting.sigValidTime);
                if (!String.IsNullOrEmpty (lerr))
                {
                    return lerr;
                }
            }

            // "00" is used unless buyPriceType is "2", which selects "06".
            _newOrderInfo.hogaType = "00";
            if (ordSetInfo.buyPriceType.Equals ("2"))
            {
                // 시장가 주문으로 입력
                _newOrderInfo.hogaType  = "06";
            }

            //
            // [사용자 관리 종목 리스트]
            // TB_USER_MANAGED_STOCK 에 보관하고 있는 '사용자 관리 종목' 리스트
            //
            List<ManagedStock> userMgrStockList = QueryLocalTable.Select_USER_MANAGED_STOCK ("Y"); 

            //
            // 사용자 관리 종목 수 체크
            //
            if (userMgrStockList.Count () >= Convert.ToInt32 (ordSetInfo.buyMaxStock))
            {
                //  주문은 할 수 없지만 신호 테이블 갱신을 위해서 에러 메시지는 기록
                lerr = String.Format ("최대 매수 가능한 종목수 초과. 설정값 : {0}, 현재 : {1}", 
                                      ordSetInfo.buyMaxStock, 
                                      userMgrStockList.Count ());

                _log.Warn (lerr);

                return lerr;
            }   

            //
            // 종목당 매수 가능 금액 = 매수 가능 총금액 / 매수 가능 종목 수
            //
            long lstockBuyableMoney = Convert.ToInt64(ordSetInfo.buyMaxAmount) / Convert.ToInt32(ordSetInfo.buyMaxStock) ;

            _log.DebugFormat ("종목당 매수 가능 금액 : {0:n0}", lstockBuyableMoney);

            // 사용자 관리 종목들 중에서 현재 요청된 매수 신호의 종목이 있는지 체크
            ManagedStock    myStock = null;
            foreach (ManagedStock stk in userMgrStockList)
            {
                if (_sigInfo.stockCode.Equals (stk.stockCode))
                {
                    // 해당 매수 신호의 종목이 이전에 매수한 이력이 있으면
                    myStock = stk;
                    break;
                }
            }

            //
            // [신규 종목]
            // 현재매수하고자하는 종목이 신규 종목이면
            //
            if (myStock == null)
            {
                // 주문 가능 수량 = 종목당 매수 가능 금액 / 신호 매수가 
                int  totBuyableQty = (int)(Math.Floor ((double)lstockBuyableMoney / Convert.ToInt32(_sigInfo.tradePrice)));
                                         
                _newOrderInfo.orderVolume = Convert.ToString (totBuyableQty);
                _newOrderInfo.orderPrice  = _sigInfo.tradePrice;

                _log.DebugFormat("신규 추가 종목({0}). 최대 매수 가능 수량 : {1}, 매수가 : {2:n0}",
                                  _sigInfo.stockCode, 
                                  totBuyableQty, 
                                  Convert.ToInt32(_sigInfo.tradePrice));
            }
            else
            {
                //
                // [기존 매수 종목]
                //
                long lcurBuyTotMoney;   // 현재 총매수 금액 = 보유 수량 * 신호 매도가(최신 시세)
                long lcurBuyableMoney;  // 잔액(매수 금액) = 종목당 매수 가능 금액 - 현재 총 매수 금액

                // The existing holding is valued at the signal price, not at its purchase cost.
                // The cast to long stops the product from overflowing int.
                lcurBuyTotMoney     = (long)Convert.ToInt32(myStock.holdingVolume) * Convert.ToInt32(_sigInfo.tradePrice);          
                _log.DebugFormat ("기존 관리 종목({0})의 현재 총금액 : {1:n0}", _sigInfo.stockCode, lcurBuyTotMoney);

                if (lcurBuyTotMoney >= lstockBuyableMoney)
                {
                    // 사용자 관리 종목의 최대 매수 가능 금액 초과
                    lerr = String.Format ("종목당 최대 매수 가능 금액 초과. 설정값 : {0:n0}, 현재 : {1:n0}", 
                                          lstockBuyableMoney, 
                                          lcurBuyTotMoney);                    
                    _log.Warn (lerr);

                    return lerr;
                }

                // 잔액 = '종목당 매수 가능 금액' - 현재 총 매수 금액
                lcurBuyableMoney = lstockBuyableMoney - lcurBuyTotMoney;    

                _log.DebugFormat("기존 관리 종목({0})의 매수 가능한 잔액 : {1:n0}", _sigInfo.stockCode, lcurBuyableMoney);

                // The check uses >, so a remainder that exactly equals one share price may still
                // be bought. For example, with 3,333,333 per stock and 3,000,000 held, a price of
                // 333,333 is allowed.
                if ((lcurBuyTotMoney + Convert.ToInt32(_sigInfo.tradePrice)) > lstockBuyableMoney)
                { 
                    // 이번에 매수하는 가격이 일정 금액(설정값 : stockBuyableMoney)이 초과되는 경우 체크
                    lerr = String.Format ("종목당 최대 매수 가능 금액 초과. 설정값 : {0:n0}, 현재 : {1:n0}, 잔액 : {2:n0}, 주가 : {3:n0}",
                                          lstockBuyableMoney, 
                                          lcurBuyTotMoney,
                                          lcurBuyableMoney, 
                                          Convert.ToInt32(_sigInfo.tradePrice));
                    _log.Warn (lerr);

                    return lerr;
                }
                    
                // 주문 가능 수량 = 잔액 / 매수가
                int  totBuyableQty = (int)(Math.Floor ((double)lcurBuyableMoney / Convert.ToInt32(_sigInfo.tradePrice)));                              

                _newOrderInfo.orderVolume = Convert.ToString (totBuyableQty);
                _newOrderInfo.orderPrice  = _sigInfo.tradePrice;
            }
            
            // A computed volume of zero, such as a price above the per-stock amount, becomes an
            // error instead of a zero-share order.
            if (Convert.ToInt32(_newOrderInfo.orderVolume) <= 0)
            {
                lerr = String.Format ("해당 종목({0})의 매수 가능 수량 오류. 주문 수량 : {1:n0}, 매수가 : {2:n0}",
                                      _sigInfo.stockCode,
                                      _newOrderInfo.orderVolume, 
                                      Convert.ToInt32(_newOrderInfo.orderPrice)); 
            }
            else
            {
                _log.DebugFormat ("해당 종목({0})의 매수 가능한 수량 : {1}, 매수가 : {2:n0}",
                                   _sigInfo.stockCode,
                                   _newOrderInfo.orderVolume,
                                   Convert.ToInt32(_newOrderInfo.orderPrice));
            }

            return lerr;
        }

        /// <summary>
        /// Returns empty when the signal is still fresh or no valid time is set. It compares
        /// against MainForm._secRealDateTime, not the local clock.
        /// </summary>
        private string IsValid_IgnoreSignalTime (SignalInfo pSigInfo, string pSigValidTime)
        {
            string lerr = String.Empty;

            try
            {
                if (String.IsNullOrEmpty (pSigValidTime))
                {
                    // 유효성 시간을 설정하지 않았으므로 그냥 '유효함' 판정
                    return lerr;
                }

                int iSigValidTime = Convert.ToInt32 (pSigValidTime);

                // issueDate must match yyyyMMddHHmmss exactly. If parsing fails, the catch returns
                // an error, so the signal is refused.
                DateTime    sigIssueDate    = System.DateTime.ParseExact (pSigInfo.issueDate, "yyyyMMddHHmmss", null);
                TimeSpan    sigWaitingTime  = MainForm._secRealDateTime - sigIssueDate;

                // Strict comparison. For example, with sigValidTime = 5, a signal 4.9 minutes old
                // passes and one exactly 5 minutes old fails. A value of 0 rejects every signal.
                if (iSigValidTime > sigWaitingTime.TotalMinutes)
                {
                    // 유효 시간내에 도달한 경우
                    return lerr;
                }

                // 유효 시간 경과.. 에러 처리
                lerr = String.Format ("[시그널 유효 시간 초과] 설정값 : {0:n0}분, 현재 경과 : {1:n0}분, 매수 신호 발생 일시 : {2}",
                                      iSigValidTime, Math.Floor (sigWaitingTime.TotalMinutes), sigIssueDate);

                _log.Warn (lerr);
            }
            catch (Exception e)
            {
                _log.ErrorFormat ("Exception : {0}", e.Message);
                lerr = String.Format ("[시그널 유효 시간 확인 오류] 설정값 : {0}, 매수 신호 발생 일시 : {1}", pSigValidTime, pSigInfo.issueDate);
            }

            return lerr;
        }
    }
}
