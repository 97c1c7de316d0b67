/*
 * Builds a TalvafenMessage with fixed source, target and success codes for the given transaction
 * code, and serializes any data object to JSON into retData; a null object leaves retData unset.
 */
using StompHelper;
using Newtonsoft.Json;

namespace CybeRex.Messages {
	public class ComposeTalvafenMessage {
        public static TalvafenMessage ComposeTalvafenMsg (string pTrCode, object pObjData) 
        {
			TalvafenMessage talvafenMsg = new TalvafenMessage();

			talvafenMsg.trCode = pTrCode;      // 거래 코드
			talvafenMsg.srcSys = "CLT_EBEST";	// 전송 시스템 코드
			talvafenMsg.tgtSys = "SVR_RELAY";	// 대상 시스템 코드
			talvafenMsg.retCode = "0000";      // 응답 코드 0000: 성공, 0001: 오류
			
            if (pObjData != null)
            {
                talvafenMsg.retData = JsonConvert.SerializeObject(pObjData);
            }

			return talvafenMsg;
		}        
    }
}
