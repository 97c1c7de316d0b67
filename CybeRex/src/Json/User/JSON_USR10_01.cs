/***********[USER PROFILE JSON FORMAT]**********
{	
	"userId":"",
	"userNick":"",	
	"userName":"",
	"userHp":"",
	"snsChannel":"1002001",
	"autoTradeYn":"N",
	"autoTradeDate":"000000000000",
	"freeTrialYn":"Y",
	"freeTrialStart":"20180306",
	"freeTrialEnd":"20180310",
	"regDate":"20180303120301"
}

************************************************/

namespace CybeRex.Json.User
{
    /// <summary>
    /// User profile as exchanged with the server. Every field is a string, including counts and Y/N
    /// flags. The constructor sets no defaults, so absent JSON fields stay null.
    /// </summary>
    public class JSON_USR10_01
    {
        public string userId { get; set; }              // 사용자 id
        public string userNick { get; set; }              // 사용자 nickname
        public string userName { get; set; }               // 사용자 이름
        public string userHp { get; set; }                  // 사용자 휴대폰 번호
        public string snsChannel { get; set; }              // SNS 로그인 채널(1001001:facebook, 1002001:kakaotalk, 1003001:naver)
        public string paidProdCount { get; set; }        // 구매 상품 건수
        public string autoTradeYn { get; set; }             // 자동 매매 여부
        public string autoTradeDate { get; set; }       // 자동 매매 설정 일시
        public string freeTrialYn { get; set; }             // 무료 체험 가능 여부
        public string freeTrialStart { get; set; }        // 무료 체험 가능 시작일
        public string freeTrialEnd { get; set; }           // 무료 체험 가능 종료일
        public string regDate { get; set; }                   // 가입 일시

        public JSON_USR10_01()
        {
        }
    }
}
