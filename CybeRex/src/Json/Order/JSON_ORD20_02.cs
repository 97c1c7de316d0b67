/***********[USER PROFILE JSON FORMAT]**********
{
	"prodCode":"0103001",
	"prodName":"",
	"logicCode":"0003001",
	"stockCode":"122100",
	"stockName":"위버스마트",
	"tradeFlag":"B",
	"tradePrice":16065,
	"currentPrice":16790,
	"tradeVolume":"1",
	"holdingVolume":"0",
	"profitAmt":"1500",
	"profitRate":"0.00",
	"tradeDate":"20180630121030",
	"holdingPeriod":"10"
}

 prodCode       상품 코드 - 7자리 (예 : 0103001 - 상품코드 : 010, 전략코드 : 3001)
 prodName	    상품명 (예 : 매매의 신, 왕초보)

 logicCode  	매매 로직 코드
 
 stockCode  	종목번호(한국투자증권에 입력되는 종목코드)
 stockName      종목명

 tradeFlag	    매매구분 값 (B : 매수, S : 매도)

 tradePrice	    매매 가격
 currentPrice   평가 현재가
 tradeVolume    매매수량
 holdingVolume  보유수량

 profitAmt  	평가손익금액
 profitRate 	수익률 (소수점이하 두자리, 잔고가 있는 경우만)

 tradeDate  	해당 매매 거래 일자 (매수 : 주문 일자, 매도 : 매수 주문 일자)
 holdingPeriod  보유 기간 (보유종목일 경우만)
************************************************/

namespace CybeRex.Json.Order
{
    /// <summary>
    /// Per-trade result or holding record. The sample sends tradePrice and currentPrice as JSON
    /// numbers, but the properties are strings.
    /// </summary>
    public class JSON_ORD20_02
    {
        public string prodCode          { get; set; }     // 상품 코드
        public string prodName          { get; set; }     // 상품명
        public string logicCode         { get; set; }     // 로직 코드

        public string stockCode         { get; set; }     // 종목 번호
        public string stockName         { get; set; }     // 종목명

        public string tradeFlag         { get; set; }     // 매매 구분(B: 매수, S: 매도)

        public string tradePrice        { get; set; }     // 매매 가격
        public string currentPrice      { get; set; }     // 평가 현재가
        public string tradeVolume       { get; set; }     // 매매 수량
        public string holdingVolume     { get; set; }     // 보유 수량

        public string profitAmt         { get; set; }     // 평가 손익금액
        public string profitRate        { get; set; }     // 수익율( 잔고가 있는 경우만)

        public string tradeDate         { get; set; }     // 매매 거래일자(해당 매매 거래 일자. 매수 : 주문 일자, 매도 : 매수 주문 일자)
        public string holdingPeriod     { get; set; }     // 보유 기간 (보유 종목의 경우만)

        public JSON_ORD20_02()
        {
        }
    }
}
