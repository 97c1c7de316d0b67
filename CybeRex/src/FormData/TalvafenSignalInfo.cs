using System.Collections.Generic;

namespace CybeRex.FormData
{
    #region 클래스ㅡ TalvafenSignalInfo

    /// <summary>
    /// 라씨 매매신호 정보
    /// </summary>
    public class TalvafenSignalInfo
    {
        /// <summary> 조건식 코드 </summary>        
        public string ConIssueCode;

        /// <summary> 편출종목, 편입종목, 유지종목 Data </summary>        
        public List<TalvafenSelectedData> inSgnlBestList;

        /// <summary> 편입종목만 2차 리스트를 유지하도록 </summary>        
        public List<TalvafenSelectedData> inSgnlList;

        /// <summary> 각종목별 TR 계산 Data </summary>        
        public List<double> profitSum;
    }

    #endregion
}
