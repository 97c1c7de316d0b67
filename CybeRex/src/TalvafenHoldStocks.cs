using System.Collections.Generic;

namespace CybeRex
{
    #region 클래스ㅡ TalvafenHoldStocks

    /// <summary>
    /// 보유종목 목록
    /// </summary>
    public class TalvafenHoldStocks
    {
        /// <summary> 보유종목 목록 </summary>
        public List<TalvafenOneStock> stockInfo { get; set; }
    }

    #endregion

    #region 클래스ㅡ TalvafenOneStock

    /// <summary>
    /// 개별 보유종목 정보
    /// </summary>
    public class TalvafenOneStock
    {
        ///<summary> 	종목 코드 </summary>
        public string stockCode { get; set; }

        ///<summary> 	종목 명 </summary>
        public string stockName { get; set; }

        ///<summary> 	현재가 </summary>
        public string nowPrice { get; set; }

        ///<summary> 	등락 </summary>
        public string diff { get; set; }

        ///<summary> 	등락문자열 </summary>
        public string diffFlag { get; set; }

        ///<summary> 	등락율 </summary>
        public string rate { get; set; }

        ///<summary> 	보유 주식 수량 </summary>
        public string ownStockCnt { get; set; }

        ///<summary> 	보유 주식 수량 string </summary>
        public string ownStockCntStr { get; set; }

        ///<summary> 	평균 단가 </summary>
        public string avrPrice { get; set; }

        ///<summary> 	매입 금액 </summary>
        public string buyPrice { get; set; }

        ///<summary> 	매입 금액 string </summary>
        public string buyPriceStr { get; set; }

        ///<summary> 	평가 금액 </summary>
        public string evalPrice { get; set; }

        ///<summary> 	평가 금액 string </summary>
        public string evalPriceStr { get; set; }

        ///<summary> 	평가 손익 </summary>
        public string evalPl { get; set; }

        ///<summary> 	평가 손익 string </summary>
        public string evalPlStr { get; set; }

        ///<summary> 	평가 손익 string </summary>
        public string evalPlStrWithFlag { get; set; }

        ///<summary> 	평가 손익율 </summary>
        public string evalPlRate { get; set; }

        ///<summary> 	평가 손익율 string </summary>
        public string evalPlRateWithFlag { get; set; }

        ///<summary> 	평가 비중 </summary>
        public string evalRatio { get; set; }
    }

    #endregion
}
