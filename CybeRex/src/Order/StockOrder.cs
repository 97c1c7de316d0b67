using System;
using System.Reflection;

using log4net;
using XA_DATASETLib;

using CybeRex.FormData;
using CybeRex.SQLite;

namespace CybeRex.Order
{
    /// <summary>
    /// 현물 주문(CSPAT00600) - 매수(BuyStock), 매도(SellStock) 공통.
    /// </summary>
    public static class StockOrder
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        // 증권사 코드 (20 : xingAPI 용)
        private const string SEC_CODE_XINGAPI = "20";

        /// <summary>
        /// 현물 주문(CSPAT00600)을 넣고 증권사 응답을 기다린다. 접수되면 주문 번호와 상태 "N"으로, 거부되면
        /// 상태 "E"와 증권사 메시지로 주문 건(pNewOrderInfo)을 채우고 시그널을 처리 완료로 저장한다.
        /// </summary>
        public static void CSPAT00600_TradeStock(XAQuery pXaQuery, string pXingApiPath, UserOrderInfo pUsrOrderInfo,
                                                 SignalInfo pSigInfo, OrderInfo pNewOrderInfo, string pBnsTpCode,
                                                 string pStockCode, string pOrderVolume, string pOrderPrice, string pHogaType)
        {
            string tradeText = "1".Equals(pBnsTpCode) ? "매도" : "매수";

            // 시장가(03), 최유리지정가(06) 주문은 주문 가격 0 으로 입력해야 한다.
            string ordPrice = pOrderPrice;
            if ("03".Equals(pHogaType) || "06".Equals(pHogaType))
            {
                ordPrice = "0";
            }

            pXaQuery.LoadFromResFile(pXingApiPath + "CSPAT00600.res");

            pXaQuery.SetFieldData("CSPAT00600InBlock1", "AcntNo",        0, pUsrOrderInfo.selectedAccNo);    // 계좌 번호
            pXaQuery.SetFieldData("CSPAT00600InBlock1", "InptPwd",       0, pUsrOrderInfo.selectedAccPw);    // 계좌 비밀번호
            pXaQuery.SetFieldData("CSPAT00600InBlock1", "IsuNo",         0, "A" + pStockCode);               // 종목 번호
            pXaQuery.SetFieldData("CSPAT00600InBlock1", "OrdQty",        0, pOrderVolume);                   // 주문 수량
            pXaQuery.SetFieldData("CSPAT00600InBlock1", "OrdPrc",        0, ordPrice);                       // 주문 가격
            pXaQuery.SetFieldData("CSPAT00600InBlock1", "BnsTpCode",     0, pBnsTpCode);                     // 매매 구분(1:매도, 2:매수)
            pXaQuery.SetFieldData("CSPAT00600InBlock1", "OrdprcPtnCode", 0, pHogaType);                      // 호가 유형
            pXaQuery.SetFieldData("CSPAT00600InBlock1", "MgntrnCode",    0, "000");                          // 신용 거래 코드(보통)
            pXaQuery.SetFieldData("CSPAT00600InBlock1", "LoanDt",        0, "");                             // 대출일
            pXaQuery.SetFieldData("CSPAT00600InBlock1", "OrdCndiTpCode", 0, "0");                            // 주문 조건(없음)

            _log.InfoFormat("{0} 주문 요청. 종목 : {1}/{2}, 수량 : {3}, 가격 : {4}, 호가유형 : {5}",
                            tradeText, pStockCode, pSigInfo.stockName, pOrderVolume, ordPrice, pHogaType);

            string msgCode, msg;
            Boolean isAccepted = XaQueryRequest.Request(pXaQuery, out msgCode, out msg);

            pNewOrderInfo.secCode = SEC_CODE_XINGAPI;
            pSigInfo.isProcessed = true;

            if (isAccepted)
            {
                // 주문 접수 완료 (미체결)
                pNewOrderInfo.orderNo = pXaQuery.GetFieldData("CSPAT00600OutBlock2", "OrdNo", 0);
                pNewOrderInfo.orderStat = "N";
                _log.InfoFormat("{0} 주문 접수. 종목 : {1}/{2}, 주문번호 : {3}", tradeText, pStockCode, pSigInfo.stockName, pNewOrderInfo.orderNo);
            }
            else
            {
                // 증권사에서 주문 거부 (주문 오류)
                string lerr = String.Format("[{0}] {1}", msgCode, msg);
                pSigInfo.isError = true;
                pSigInfo.dataDesc = lerr;

                pNewOrderInfo.orderStat = "E";
                pNewOrderInfo.dataDesc = lerr;
                _log.ErrorFormat("{0} 주문 오류 : {1}", tradeText, lerr);
            }

            // 시그널 정보 업데이트
            QueryLocalTable.Update_SIGNAL_ISSUE(pSigInfo);
        }
    }
}
