namespace CybeRex.Order
{
    public partial class BuyStock
    {
        /// <summary>
        /// 현물 매수 주문(CSPAT00600)을 넣고, 접수(N) 또는 거부(E)된 주문 건을 MainForm에 전송한다.
        /// </summary>
        private void Call_CSPAT00600_TradeStock (string pBnsTpCode, string pStockCode, string pOrderVolume, string pOrderPrice, string pHogaType)
        {
            lock (_LOCK_XA_OBJ)
            {
                StockOrder.CSPAT00600_TradeStock (_xq_CSPAT00600, _xingApiPath, _usrOrderInfo, _sigInfo, _newOrderInfo,
                                                  pBnsTpCode, pStockCode, pOrderVolume, pOrderPrice, pHogaType);
            }

            // 갱신: MainForm으로 해당 신규 주문 건을 전송.
            SEND_OrderInfoToMain (_newOrderInfo);
        }
    }
}
