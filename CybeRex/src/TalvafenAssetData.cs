namespace CybeRex
{
    #region 클래스ㅡ TalvafenAssetData

    /// <summary>
    /// 자산 정보
    /// </summary>
    public class TalvafenAssetData
    {
        /// <summary> 예탁총액 string   </summary>
        public string depositTotalStr { get; set; }

        /// <summary> 예수금 </summary>
        public string depositTotal { get; set; }

        /// <summary> 주문 가능한 금액 </summary>
        public string orderableAmt { get; set; }

        /// <summary> 예탁자산 </summary>
        public string depositAssets { get; set; }

        /// <summary> 예탁자산 string </summary>
        public string depositAssetsStr { get; set; }

        /// <summary> 추정자산 </summary>
        public string totalAssets { get; set; }

        /// <summary> 추정자산 string </summary>
        public string totalAssetsStr { get; set; }
    }

    #endregion
}
