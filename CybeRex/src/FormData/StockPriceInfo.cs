using System;

namespace CybeRex.FormData
{
    /// <summary>
    /// 종목 현재가(t1101) 표시 정보
    /// </summary>
    public class StockPriceInfo
    {
        public String   종목이름        { get; set; }
        public long     현재가격        { get; set; }
        public String   전일비          { get; set; }       // 1:상한, 2:상승, 3:보합, 4:하한, 5:하락
        public long     전일대비        { get; set; }
        public double   등락률          { get; set; }
    }
}
