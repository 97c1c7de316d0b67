using System;

#region documentation

/***********[SEND SERIALIZED MESSAGE FORMAT]**********
trCode:[message-M-UserLoginReq]
srcSys:[SVR-TALVAFEN]
tgtSys:[CLT-EBEST]
dryRun:[Y]

trTime:[20180313120000]	// yyyyMMddhhmmss 
retCode:[0000]
retMsg:[SUCCESS]
retData:[{json text}]	// json text 

*******************************************************/

#endregion

namespace CybeRex.Messages
{
    /// <summary>
    /// Stomp Message 공통 포맷 Class
    /// </summary>
    public class TalvafenMessage
    {
        public string trCode    { get; set; }
        public string srcSys    { get; set; }
        public string tgtSys    { get; set; }
        public string dryRun    { get; set; }
        public string trTime    { get; set; }
        public string retCode   { get; set; }
        public string retMsg    { get; set; }
        public string retData   { get; set; }

        /// <summary>
        /// Stamps dryRun "N" and the current local time in yyyyMMddHHmmss.
        /// </summary>
        public TalvafenMessage()
        {
            this.dryRun = "N";
            this.trTime = System.DateTime.Now.ToString("yyyyMMddHHmmss");
        }

        /// <summary>
        /// This overload leaves dryRun and trTime null.
        /// </summary>
        public TalvafenMessage(string trCode, string srcSys, string tgtSys)
        {
            this.trCode = trCode;
            this.srcSys = srcSys;
            this.tgtSys = tgtSys;
        }
    }
}
