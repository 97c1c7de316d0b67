/*
 * Holds string constants for key names: return code, message and data, then user, product, paging,
 * stock, logic-code, period and date fields. Because they are declared const, their values are
 * copied into each referencing assembly at compile time, so changing one needs those assemblies
 * rebuilt.
 */
namespace CybeRex.Consts
{
    public class Key
    {
        //공통
        public const string RET_CODE        = "retCode";
        public const string RET_MSG         = "retMsg";
        public const string RET_DATA        = "retData";

        public const string USER_ID         = "userId";
        public const string PROD_CODE       = "prodCode";
        public const string PROD_CATEG      = "prodCateg";
        public const string PAGE_NO         = "pageNo";
        public const string PAGE_ITEM_SIZE  = "pageItemSize";
        public const string STOCK_CODE      = "stockCode";
        public const string STOCK_NAME      = "stockName";

        public const string LOGIC_CODE      = "logicCode";//스톰프 메시지 구독 키 추가

        public const string PERIOD_MONTH    = "periodMonth";
        public const string PERIOD_DATE     = "periodDate";
        public const string TRADE_DATE      = "tradeDate";
        public const string BUY_DATE        = "buyDate";
    }
}
