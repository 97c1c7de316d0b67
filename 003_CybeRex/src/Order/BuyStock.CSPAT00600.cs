namespace CybeRex.Order
{
    public partial class BuyStock
    {
        private void Call_CSPAT00600_TradeStock(string pBnsTpCode, string pStockCode, string pOrderVolume, string pOrderPrice, string pHogaType)
        {
        }
    }
}
