/*
 * Holds a user's password, email and nickname; the two-argument constructor fills userId and
 * userPw, leaving email and nickName null.
 */
namespace CybeRex.Messages
{
	public partial class SnsUserInfo
	{

        public string userPw { get; set; }
        public string email  { get; set; }
        public string nickName { get; set; }

		public SnsUserInfo()
		{
		}

		public SnsUserInfo (string userId, string userPw)
		{
			this.userId = userId;	// 사용자 ID
			this.userPw = userPw;	// 사용자 비밀번호
        }
	}
}
