namespace CybeRex
{
    #region 클래스ㅡ TalvafenSelectedData

    /// <summary>
    /// 라씨 매매신호 중 편입/편출 TR정보 Data
    /// </summary>
    public class TalvafenSelectedData
    {
        /// <summary> 편입일 </summary>
        public string buyDate { get; set; }

        /// <summary> 편입가 </summary>        
        public string buyPrice { get; set; }

        /// <summary> 월주기 </summary>
        public string periodMonth { get; set; }

        /// <summary> 일주기 </summary>
        public string periodDate { get; set; }

        /// <summary> 편입후거래일 </summary>
        public string tradeDate { get; set; }

        /// <summary> 현재가 </summary>
        public string nowPrice { get; set; }

        /// <summary> 로직명 </summary>
        public string logicName { get; set; }

        /// <summary> 등락 </summary>
        public string diff { get; set; }

        /// <summary> 종목명 </summary>
        public string stockName { get; set; }

        /// <summary> 종목코드 </summary>
        public string stockCode { get; set; }

        /// <summary> 신호 구분 </summary>
        public string signalType { get; set; }

        /// <summary> 등락률 string </summary>
        public string rateStr { get; set; }

        /// <summary> 현재가 string </summary>
        public string nowPriceStr { get; set; }

        /// <summary> 최대치 도달률 </summary>
        public string maximumHighPriceRate { get; set; }

        /// <summary> 로직코드 </summary>
        public string logicCode { get; set; }

        /// <summary> 그리드 플래그 </summary>
        public int chartFlag = 0;

        /// <summary> 그리드 플래그 </summary>
        public int stopFlag = 0;


        /// <summary> 편입일부터 현재일까지의 거래일 수 </summary>        
        public int gburgDt;

        /// <summary> 데이터가 몇개인지 </summary>        
        public int dataCount;

        /// <summary> 현재가격 </summary>        
        public string curPrice;

        /// <summary> 실제 체결되서 구매된 가격 </summary>        
        public double buyPriceData;
        /// <summary>
        /// Public fields, unlike the properties above. JSON or grid binding may treat fields and
        /// properties differently.
        /// </summary>
        public double evalPl;
    }

    #endregion
}
