using System;

using XA_DATASETLib;

using CybeRex.SQLite;

namespace CybeRex.Order
{
    public partial class BuyStock
    {
        // 증권사 코드 (20 : xingAPI 용)
        private const string    SEC_CODE_XINGAPI    = "20";

        /// <summary>
        /// 현물 주문(CSPAT00600)을 넣고 증권사 응답을 기다린다. 접수되면 주문 번호와 상태 "N"으로,
        /// 거부되면 상태 "E"와 증권사 메시지로 주문 건을 MainForm에 전송한다.
        /// </summary>
        private void Call_CSPAT00600_TradeStock (string pBnsTpCode, string pStockCode, string pOrderVolume, string pOrderPrice, string pHogaType)
        {
            // 시장가(03), 최유리지정가(06) 주문은 주문 가격 0 으로 입력해야 한다.
            string ordPrice = pOrderPrice;
            if ("03".Equals (pHogaType) || "06".Equals (pHogaType))
            {
                ordPrice = "0";
            }

            string lerr = "";

            lock (_LOCK_XA_OBJ)
            {
                _xq_CSPAT00600.LoadFromResFile (_xingApiPath + "CSPAT00600.res");

                _xq_CSPAT00600.SetFieldData ("CSPAT00600InBlock1", "AcntNo",        0, _usrOrderInfo.selectedAccNo);    // 계좌 번호
                _xq_CSPAT00600.SetFieldData ("CSPAT00600InBlock1", "InptPwd",       0, _usrOrderInfo.selectedAccPw);    // 계좌 비밀번호
                _xq_CSPAT00600.SetFieldData ("CSPAT00600InBlock1", "IsuNo",         0, "A" + pStockCode);               // 종목 번호
                _xq_CSPAT00600.SetFieldData ("CSPAT00600InBlock1", "OrdQty",        0, pOrderVolume);                   // 주문 수량
                _xq_CSPAT00600.SetFieldData ("CSPAT00600InBlock1", "OrdPrc",        0, ordPrice);                       // 주문 가격
                _xq_CSPAT00600.SetFieldData ("CSPAT00600InBlock1", "BnsTpCode",     0, pBnsTpCode);                     // 매매 구분(1:매도, 2:매수)
                _xq_CSPAT00600.SetFieldData ("CSPAT00600InBlock1", "OrdprcPtnCode", 0, pHogaType);                      // 호가 유형
                _xq_CSPAT00600.SetFieldData ("CSPAT00600InBlock1", "MgntrnCode",    0, "000");                          // 신용 거래 코드(보통)
                _xq_CSPAT00600.SetFieldData ("CSPAT00600InBlock1", "LoanDt",        0, "");                             // 대출일
                _xq_CSPAT00600.SetFieldData ("CSPAT00600InBlock1", "OrdCndiTpCode", 0, "0");                            // 주문 조건(없음)

                _log.InfoFormat ("매수 주문 요청. 종목 : {0}/{1}, 수량 : {2}, 가격 : {3}, 호가유형 : {4}",
                                 pStockCode, _sigInfo.stockName, pOrderVolume, ordPrice, pHogaType);

                string msgCode, msg;
                if (XaQueryRequest.Request (_xq_CSPAT00600, out msgCode, out msg))
                {
                    _newOrderInfo.orderNo = _xq_CSPAT00600.GetFieldData ("CSPAT00600OutBlock2", "OrdNo", 0);
                }
                else
                {
                    lerr = String.Format ("[{0}] {1}", msgCode, msg);
                }
            }

            _newOrderInfo.secCode = SEC_CODE_XINGAPI;
            _sigInfo.isProcessed  = true;

            if (String.IsNullOrEmpty (lerr))
            {
                // 주문 접수 완료 (미체결)
                _newOrderInfo.orderStat = "N";
                _log.InfoFormat ("매수 주문 접수. 종목 : {0}/{1}, 주문번호 : {2}", pStockCode, _sigInfo.stockName, _newOrderInfo.orderNo);
            }
            else
            {
                // 증권사에서 주문 거부 (주문 오류)
                _sigInfo.isError    = true;
                _sigInfo.dataDesc   = lerr;

                _newOrderInfo.orderStat = "E";
                _newOrderInfo.dataDesc  = lerr;
                _log.ErrorFormat ("매수 주문 오류 : {0}", lerr);
            }

            // 시그널 정보 업데이트
            QueryLocalTable.Update_SIGNAL_ISSUE (_sigInfo);

            // 갱신: MainForm으로 해당 신규 주문 건을 전송.
            SEND_OrderInfoToMain (_newOrderInfo);
        }
    }
}
