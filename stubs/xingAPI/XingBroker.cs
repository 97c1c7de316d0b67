// Stand-in for eBest's xingAPI COM server and its trading server: there is no COM under Mono, so
// XASessionClass and XAQueryClass are managed classes talking to a small simulated broker.
// This file: what both classes share: the logged-in user of this process, the negative error
// codes with their texts, the login check and the user's accounts. Compiled into both
// XA_SESSIONLib and XA_DATASETLib; the logged-in user is kept in the AppDomain's data so that
// the session (one assembly) and the queries (the other) see the same one.
using System;
using System.Collections.Generic;

namespace XingApiStandIn
{
    internal static class XingBroker
    {
        public const int ErrNoTr = -1;
        public const int ErrNotConnected = -2;
        public const int ErrNotLoggedIn = -3;
        public const int ErrState = -4;

        public const string LoginOk = "0000";
        public const int RealServer = 0;
        public const int SimulServer = 1;

        private const string UserKey = "XingApiStandIn.User";

        /// <summary>
        /// The id logged in through an XASessionClass of this process, or null.
        /// </summary>
        public static string LoggedInUser
        {
            get { return AppDomain.CurrentDomain.GetData(UserKey) as string; }
            set { AppDomain.CurrentDomain.SetData(UserKey, value); }
        }

        public static string ErrorMessage(int code)
        {
            switch (code)
            {
                case 0:
                    return "정상 처리되었습니다.";
                case ErrNoTr:
                    return "TR이 로드되지 않았습니다. (LoadFromResFile)";
                case ErrNotConnected:
                    return "서버에 연결되어 있지 않습니다.";
                case ErrNotLoggedIn:
                    return "로그인 되어 있지 않습니다.";
                case ErrState:
                    return "증권사 상태 파일을 읽을 수 없습니다.";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Checks a login against the users of the state file. Returns the code ("0000" on
        /// success) and the broker's message. The certificate password is checked only for the
        /// real server.
        /// </summary>
        public static string[] CheckLogin(string id, string pwd, string certPwd, int serverType)
        {
            try
            {
                return StateStore.Update(state =>
                {
                    if (!state.Online)
                    {
                        return new[] { "1005", "서버 점검 중입니다. 잠시 후 다시 접속하십시오." };
                    }
                    if ((serverType != RealServer) && (serverType != SimulServer))
                    {
                        return new[] { "1004", "접속 서버 구분이 올바르지 않습니다." };
                    }
                    BrokerUser user = state.Users.Find(u => u.Id == id);
                    if (user == null)
                    {
                        return new[] { "1001", "등록되지 않은 아이디입니다." };
                    }
                    if (user.Password != pwd)
                    {
                        return new[] { "1002", "비밀번호가 일치하지 않습니다." };
                    }
                    if ((serverType == RealServer) && (user.CertPassword != certPwd))
                    {
                        return new[] { "1003", "공인인증서 비밀번호가 일치하지 않습니다." };
                    }
                    string server = (serverType == RealServer) ? "실서버" : "모의투자";
                    return new[] { LoginOk, server + " 로그인이 완료되었습니다." };
                });
            }
            catch (Exception ex)
            {
                return new[] { "1009", "증권사 상태 파일 오류: " + ex.Message };
            }
        }

        /// <summary>
        /// The account numbers of a user (empty for null or unknown).
        /// </summary>
        public static List<string> AccountsOf(string userId)
        {
            if (userId == null)
            {
                return new List<string>();
            }
            try
            {
                return StateStore.Update(state =>
                {
                    BrokerUser user = state.Users.Find(u => u.Id == userId);
                    return (user == null) ? new List<string>() : new List<string>(user.Accounts);
                });
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("[xingAPI stand-in] {0}", ex.Message);
                return new List<string>();
            }
        }

        public static string AccountList(string userId, int index)
        {
            List<string> accounts = AccountsOf(userId);
            return ((index >= 0) && (index < accounts.Count)) ? accounts[index] : "";
        }

        /// <summary>
        /// The name on one of the user's accounts, "" when it is not one of them.
        /// </summary>
        public static string AccountName(string userId, string accountNo)
        {
            if (!AccountsOf(userId).Contains(accountNo))
            {
                return "";
            }
            try
            {
                return StateStore.Update(state =>
                {
                    BrokerAccount account = state.Accounts.Find(a => a.Number == accountNo);
                    return (account == null) ? "" : (account.Name ?? "");
                });
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("[xingAPI stand-in] {0}", ex.Message);
                return "";
            }
        }
    }
}
