/***********[USER PROFILE JSON FORMAT]**********
{
	"prodCode":"0903008",
	"prodName":"",
	"prodCateg":"0903",
	"logicCode":"0003008",
	"gradeCode":"1050002",
	"startDate":"20180306",
	"endDate":"20180310",
	"remainDays":"30",
	"orderDate":"20180303120301",
	"orderAmount":"200000",
	"prodAmount":"200000",
	"renewAmount":"200000"
}

 prodCode       상품 코드 - 7자리 (예 : 0103001 - 상품코드 : 010, 전략코드 : 3001)
 prodName	    상품명 (예: 매매의 신, 왕초보)
 prodCateg	    상품분류 코드( 0101 : 인기 강좌, 0102 : 신규강좌, 0103 : 매매의 신, 0201 : 투자 포트폴리오, 0301 : 왕초보 매매기법 )
 logicCode  	매매 로직 코드
 gradeCode  	수강 등급 코드( 1050001 : 베이식, 1050002 : 프리미엄, 1050003 : 뉴비, 1050004 : 탄럭자, 1050005 : 마스터)

 startDate	   수강 시작일
 endDate	   수강 종료일(무기한이면 99999999로 들어감..)
 remainDays    남은 수강 일수

 orderDate	   주문일
 orderAmount   결제 금액
 prodAmount    결재시 할인 전 상품 금액
 renewAmount   연장 할인된 금액
************************************************/

namespace CybeRex.Json.User
{
    /// <summary>
    /// One purchased product per user. The sample shows dates as yyyyMMdd, and according to its
    /// notes an open-ended endDate is "99999999". Amounts arrive as strings.
    /// </summary>
    public class JSON_USR20_01
    {
        public string prodCode      { get; set; }                     // 상품 코드
        public string prodName      { get; set; }                     // 상품명
        public string prodCateg     { get; set; }                     // 상품 대분류 코드( 0101 : 인기 강좌, 0102 : 신규강좌, 0103 : 매매의 신, 0201 : 투자 포트폴리오, 0301 : 왕초보 매매기법 )
        public string logicCode     { get; set; }                     // 매매로직 코드   

        public string gradeCode     { get; set; }                     // 수강 등급 코드( 1050001 : 베이식, 1050002 : 프리미엄, 1050003 : 뉴비, 1050004 : 탄럭자, 1050005 : 마스터)
        public string startDate     { get; set; }                     // 수강 시작일
        public string endDate       { get; set; }                     // 수강 종료일 (무기한이면 99999999로 들어감..)
        public string remainDays    { get; set; }                     // 남은 수강 일수

        public string orderDate     { get; set; }                     // 주문 일시 
        public string orderAmount   { get; set; }                     // 결제 금액
        public string prodAmount    { get; set; }                     // 상품 원가
        public string renewAmount   { get; set; }                     // 할인 금액

        public JSON_USR20_01()
        {
        }
    }
}
