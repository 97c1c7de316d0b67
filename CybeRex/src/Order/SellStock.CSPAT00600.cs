using System;

using CybeRex.FormData;
using CybeRex.SQLite;

namespace CybeRex.Order
{
    public partial class SellStock
    {
        /// <summary>
        /// 현물 매도 주문(CSPAT00600)을 넣고, 접수(N) 또는 거부(E)된 주문 건을 MainForm에 전송한다.
        /// </summary>
        private void CSPAT00600_TradeStock (string pBnsTpCode, string pStockCode, string pOrderVolume, string pOrderPrice, string pHogaType)
        {
            lock (_LOCK_XA_OBJ)
            {
                StockOrder.CSPAT00600_TradeStock (_xq_CSPAT00600, _xingApiPath, _usrOrderInfo, _sigInfo, _newOrderInfo,
                                                  pBnsTpCode, pStockCode, pOrderVolume, pOrderPrice, pHogaType);
            }

            // 갱신: MainForm으로 해당 신규 주문 건을 전송.
            SEND_OrderInfoToMain (_newOrderInfo);
        }

        /// <summary>
        /// 미체결 매수 주문의 잔량을 취소(CSPAT00800)한다. 취소되면 원주문을 취소(C) 상태로 저장한다.
        /// </summary>
        private void CSPAT00800_CancelOrder (string pOrgOrderNo, string pStockCode, string pOrderVolume)
        {
            lock (_LOCK_XA_OBJ)
            {
                _xq_CSPAT00800.LoadFromResFile (_xingApiPath + "CSPAT00800.res");

                _xq_CSPAT00800.SetFieldData ("CSPAT00800InBlock1", "OrgOrdNo",  0, pOrgOrderNo);                    // 원주문 번호
                _xq_CSPAT00800.SetFieldData ("CSPAT00800InBlock1", "AcntNo",    0, _usrOrderInfo.selectedAccNo);    // 계좌 번호
                _xq_CSPAT00800.SetFieldData ("CSPAT00800InBlock1", "InptPwd",   0, _usrOrderInfo.selectedAccPw);    // 계좌 비밀번호
                _xq_CSPAT00800.SetFieldData ("CSPAT00800InBlock1", "IsuNo",     0, "A" + pStockCode);               // 종목 번호
                _xq_CSPAT00800.SetFieldData ("CSPAT00800InBlock1", "OrdQty",    0, pOrderVolume);                   // 취소 수량

                _log.InfoFormat ("매수 주문 취소 요청. 원주문번호 : {0}, 종목 : {1}, 수량 : {2}", pOrgOrderNo, pStockCode, pOrderVolume);

                string msgCode, msg;
                if (!XaQueryRequest.Request (_xq_CSPAT00800, out msgCode, out msg))
                {
                    // 이미 체결되었거나 취소된 주문 등. 원주문 상태는 주문/체결 내역 갱신시 반영된다.
                    _log.ErrorFormat ("매수 주문 취소 오류. 원주문번호 : {0}, [{1}] {2}", pOrgOrderNo, msgCode, msg);
                    return;
                }

                OrderStatusInfo statInfo = new OrderStatusInfo ();
                statInfo.orderNo    = pOrgOrderNo;
                statInfo.stockCode  = pStockCode;
                statInfo.orderDesc  = String.Format ("매도 신호로 미체결 매수 주문 취소 (취소 주문번호 : {0}) {1}",
                                                     _xq_CSPAT00800.GetFieldData ("CSPAT00800OutBlock2", "OrdNo", 0), msg);

                QueryLocalTable.Update_USER_ORDER_INFO_Cancel (statInfo);
            }
        }
    }
}
