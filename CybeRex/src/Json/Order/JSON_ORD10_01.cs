/***********[USER PROFILE JSON FORMAT]**********
{
	"buyMaxAmount":"10000000",
	"buyMaxStock":"10",
	"buyPriceType":"1",
	"sellPriceType":"3",
	"ignoreSigTime":"N",
	"sigValidTime":0,
	"regDate":"20180303120201",
	"lastBizDate":"20180302000000"
}
 buyMaxAmount	매수 가능 총금액
 buyMaxStock	최대 매수 가능 종목수
 
 buyPriceType	매수 주문 방식(1:지정가, 2:시장가, 3:장전, 4:장후)
 sellPriceType	매도 주문 방식(1:지정가, 2:시장가, 3:장전, 4:장후)

 ignoreSigTime  신호 시간 무효(Y: 무시함. N: 무시 않음)
 sigValidTime   신호 유효 시간(민단위, ignoreSigTime가 Y이면 무시되는 설정값임)

 regDate  		최초 등록 일시
 lastBizDate	최종 수정 일시
************************************************/

namespace CybeRex.Json.Order
{
    /// <summary>
    /// User order limits. Numeric fields are strings that BuyStock converts with Convert.ToInt32,
    /// so values above int range throw.
    /// </summary>
    public class JSON_ORD10_01
    {
        public string buyMaxAmount      { get; set; }         // 매수 가능 총금액
        /// <summary>
        /// Used as a divisor, but only after the held-stock count check, which a value of 0 always
        /// fails.
        /// </summary>
        public string buyMaxStock       { get; set; }         // 최대 매수 가능 종목수

        public string buyPriceType      { get; set; }         // 매수 주문 방식(1: 지정가, 2: 시장가, 3: 장전, 4: 장후)
        public string sellPriceType     { get; set; }         // 매도 주문 방식(1: 지정가, 2: 시장가, 3: 장전, 4: 장후)

        public string ignoreSigTime     { get; set; }         // 신호 시간 무효(Y: 무시함, N: 무시 않음)
        /// <summary>
        /// Measured in minutes. If it is empty, the validity check passes.
        /// </summary>
        public string sigValidTime      { get; set; }         // 신호 유효 시간(민단위, ignoreSigTime가 Y이면 무시되는 설정값이다.)

        public string regDate           { get; set; }          // 데이터 등록 일자(최초 등록 일시)
        public string lastBizDate       { get; set; }         // 최종 수정 일시

        public JSON_ORD10_01()
        {
        }
    }
}
