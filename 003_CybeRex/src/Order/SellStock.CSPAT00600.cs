namespace CybeRex.Order
{
    public partial class SellStock
    {
        private void CSPAT00600_TradeStock(string pBnsTpCode, string pStockCode, string pOrderVolume, string pOrderPrice, string pHogaType)
        {
        }

        private void CSPAT00800_CancelOrder(string pOrgOrderNo, string pStockCode, string pOrderVolume)
        {
        }
    }
}
