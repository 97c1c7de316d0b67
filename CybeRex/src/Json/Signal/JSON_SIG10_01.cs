/***********[USER PROFILE JSON FORMAT]**********
{
	"sigIdx":"IA0000003541",	
	"issueDate":"20180304112233",
	"prodCode":"0103001",
	"prodName":"",
	"logicCode":"0003001"
	"stockCode":"122100",
	"stockName":"위버스마트",
	"tradeFlag":"B",
	"tradePrice":"16065",
	"currentPrice":"16790",	
	"totalPageSize":"0",
	"pageSeq":"0"
}

 sigIdx-----------------신호 번호. (IA00000003511 ==> IA0000001, IA0000002...등 건수로 증가)
 issueDate--------------신호 이슈 시간
 prodCode,prodName------강좌 코드, 강좌 명칭
 logicCode--------------해당 강좌에서 사용된 매매 로직 코드

 stockCode, stockName---종목 코드 및 종목명
 tradeFlag--------------거래 구분.(B : 매수, S : 매도, N : 알림(주문 체결에 필요없는 정보) 
 tradePrice-------------거래 가격
 currentPrice-----------찰나의 순간만 의미 있고 사용할 수 없음

 totalPageSize----------전체 페이지 수 (0 : 정보 없음, 2이상 : 유효한 정보 존재)
 page-------------------페이지 no.  (totalPageSize가 0이면 유요하지 않음. 
************************************************/

namespace CybeRex.Json.Signal
{
    /// <summary>
    /// Trading signal as received. BuyStock and SellStock read issueDate as yyyyMMddHHmmss and
    /// convert tradePrice with Convert.ToInt32, so it must be a whole number.
    /// </summary>
    public class JSON_SIG10_01
    {
        public string sigIdx            { get; set; }     // 신호 고유 일련 번호(로컬의 nqueue 번호로 사용)
        public string issueDate         { get; set; }     // 신호 발생일시 (yyyyMMddhhmmss)
        public string prodCode          { get; set; }     // 상품 코드
        public string prodName          { get; set; }     // 상품명
        public string logicCode         { get; set; }     // 로직코드(전략 코드)

        public string stockCode         { get; set; }     // 종목 코드
        public string stockName         { get; set; }     // 종목명
        public string tradeFlag         { get; set; }     // 거래 구분(B : Buy, S : Sell, N : Notify if the info is not needed for trading)
        public string tradePrice        { get; set; }     // 신호 거래 가격
        public string currentPrice      { get; set; }     // 신호 발생시의 거래 가격(tradePrice와 동일하다고 판단됨..)

        public string totalPageSize     { get; set; }     // 신호 totalPageSize
        /// <summary>
        /// In the sample this appears as "pageSeq", which does not match the property name. With
        /// default Newtonsoft binding, that key will not fill currentPageNo.
        /// </summary>
        public string currentPageNo     { get; set; }     // 신호 pageSeq (totalPageSize가 0이면 pageSeq도 유효하지 않음.)

        public JSON_SIG10_01()
        {
        }
    }
}
