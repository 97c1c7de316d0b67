/***********[USER PROFILE JSON FORMAT]**********
{
	"sigIdx":"IA0000003545",	
	"prodCode":"0103001",
	"logicCode":"0003001",
	"stockCode":"122100",
	"tradeFlag":"B",
	"orderStat":"N",
	"secCode":"20",
	"orderNo":0,
	"orderVolume":"0",
	"contractVolume":0,
	"orderPrice":"0.00",
	"contractPrice":0,
	"orderDate":"20180303120301",
	"contractDate":"20180303120301",
	"regDate":"20180303120301",
    "dataDesc:"xxxxxxxxxxxxx"
}

 sigIdx    	    신호 번호. 신호발생 시간에 따라 증감. ex>IA0000009041

 prodCode   	상품 코드 - 7자리 (예 : 0305004 - 상품코드 : 030, 전략코드 : 5004)
 logicCode  	로직 코드

 stockCode  	종목 코드
 stockName      종목명

 tradeFlag      매매 구분(B:매수, S:매도, N:알림)
 orderStat	    주문 상태(N:미체결, P:부분체결, C:전량취소, E: 주문 처리 오류, 기타:체결)

 secCode    	증권사 코드 (20:xing api용)
 orderNo    	주문 번호( 원계좌주문번호를 사용, 정정건 존재 시 정정주문번호 사용 )
 orderVolume	주문 수량 (매수 주문인 경우 계좌 예수금으로 매수해야 할 수량, 매도 주문인 경우 사용자 계좌상 매도 해야 할 수량)
 contractVolume	체결 수량
 orderPrice 	주문 가격
 contractPrice 	체결 가격

 orderDate  	주문 일시
 contractDate	체결 일시
 regDate    	최초 등록 일시

 dataDesc     일반 용도 string
************************************************/

namespace CybeRex.Json.Order
{
    /// <summary>
    /// Order record exchanged with the server. orderStat drives SellStock's search for open buys: N
    /// and P count as open, C and E are skipped, and any other value is treated as filled.
    /// </summary>
    public class JSON_ORD20_01
    {
        public string sigIdx            { get; set; }       // 신호 번호 (신호발생 시간에 따라 증감. ex>IA0000009041)
        public string prodCode          { get; set; }       // 상품 코드
        public string prodName          { get; set; }       // 상품명
        public string logicCode         { get; set; }       // 로직 코드
        public string stockCode         { get; set; }       // 종목 번호
        public string stockName         { get; set; }       // 종목명

        public string tradeFlag         { get; set; }       // 매매 구분(B: 매수, S: 매도, N: 알림)
        public string orderStat         { get; set; }       // 주문 상태(N : 미체결, P : 부분체결, C : 전량취소, E : 주문 처리 오류, 기타 : 체결)

        public string secCode           { get; set; }       // 증권사 코드 (20 : Xing api 용)

        public string orderNo           { get; set; }       // 주문 번호
        public string orderVolume       { get; set; }       // 주문 수량(매수 주문인 경우 계좌 예수금으로 매수 할 수량, 매도 주문인 경우 사용자 계좌상 매도 하는 수량)

        public string contractVolume    { get; set; }       // 체결 수량
        public string orderPrice        { get; set; }       // 주문 가격
        public string contractPrice     { get; set; }       // 체결 가격

        /// <summary>
        /// SellStock takes the first 8 characters of this as yyyyMMdd, so it must be in
        /// yyyyMMddHHmmss form.
        /// </summary>
        public string orderDate         { get; set; }       // 주문 일시
        public string contractDate      { get; set; }       // 체결 일시
        public string regDate           { get; set; }       // 최초 등록 일시

        public string dataDesc          { get; set; }       // 일반 용도 string 값 

        public JSON_ORD20_01()
        {
        }
    }
}
