/*
 * Holds user-facing Korean message texts for social-login, server-communication and membership
 * errors, with nested classes grouping further messages, though ErrorNaver has no members. The
 * embedded '\n' breaks a message over two lines.
 */
namespace CybeRex.Consts
{
    public class UserMsg
    {
        public const string NV_LOGIN_ERROR = "네이버 아이디 로그인 도중에 오류가 발생했습니다.\n잠시 후에 다시 시도해 주세요.";
        public const string NV_API_ERROR = "네이버 서버와 통신 오류가 발생하였습니다.\n잠시 후에 다시 시도해 주세요.";
        public const string TP_API_ERROR = "라씨 서버와 통신 오류가 발생하였습니다.\n잠시 후에 다시 시도해 주세요.";
        public const string TP_USER_NOT_FOUND = "dravevel 라씨 서비스에 가입한 회원이 아닙니다. 라씨 서비스에 가입후 이용해 주세요.";
        public const string TP_RETRY_PGM = "네이버 아이디 로그인을 이용하시려면 프로그램을 재기동 후 이용해 주세요.";

        public class TalvafenMsg
        {
            public const string INVALID_TALVAFEN_MSG = "라씨 서버에서 데이터 수신중 오류가 발생했습니다.\n잠시 후에 다시 시도해 주세요.";

        }

        public class ErrorNaver
        {


        }
    }
}
