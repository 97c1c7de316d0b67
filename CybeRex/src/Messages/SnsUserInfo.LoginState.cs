/*
 * Holds one login and subscription record as settable properties: credentials, result code and
 * message, status, a ktp-prefixed set of fields with cookie, nickname and OTP flag, grade and
 * authorization data, and validity dates. The class is declared partial, so other declarations of
 * SnsUserInfo can add members. Each property stays null, false or DateTime.MinValue until set.
 */
using System;

namespace CybeRex.Messages
{
    public partial class SnsUserInfo
    {
        public string paycode       { get; set; }
        public string userId        { get; set; }
        public string password      { get; set; }
        public string authResult    { get; set; }
        public string retCode       { get; set; }
        public string retMsg        { get; set; }
        public string userStatus    { get; set; }
        public string ktpId         { get; set; }
        public string ktpPw         { get; set; }
        public string ktpCookie     { get; set; }
        public string ktpNickNm     { get; set; }
        public string ktpUserId     { get; set; }
        public string ktpCid        { get; set; }
        public bool   ktpOTP        { get; set; }
        public string grade         { get; set; }
        public string authNo        { get; set; }
        public string authDate      { get; set; }
        public DateTime authImsiDate { get; set; }
        public DateTime subsValidDate { get; set; }
        public DateTime ktpSubscValidDate { get; set; }
        public Boolean channelAuthedYn { get; set; }
        public string nvNickNm { get; set; }
        public string exchangeCd { get; set; }
    }
}
