namespace CybeRex.Order
{
    public partial class DisplayStockPrice
    {
        public void DO_DisplayStockPrice()
        {
        }

        private void Process_recv_t1101()
        {
        }
    }
}
