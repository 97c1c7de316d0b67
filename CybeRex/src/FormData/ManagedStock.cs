using System;

namespace CybeRex.FormData
{
    /// <summary>
    /// 사용자 관리 종목 정보 - user_managed_stock
    /// </summary>
    public class ManagedStock
    {
        public int      idxNo           { get; set; }       // 화면 표시 순번
        public String   prodCode        { get; set; }       // 상품 코드
        public String   prodName        { get; set; }       // 상품명
        public String   stockCode       { get; set; }       // 종목 코드
        public String   stockName       { get; set; }       // 종목명
        public String   managedYN       { get; set; }       // 관리 여부(Y/N)
        public String   buyPrice        { get; set; }       // 평균 매수가
        public String   currentPrice    { get; set; }       // 현재가
        public String   contractVolume  { get; set; }       // 체결 수량
        public String   holdingVolume   { get; set; }       // 보유 수량
        public String   evalAmt         { get; set; }       // 평가 금액
        public String   profitAmt       { get; set; }       // 손익액
        public String   profitRate      { get; set; }       // 손익률
        public String   buyDate         { get; set; }       // 매수 일시
        public String   holdingPeriod   { get; set; }       // 보유 기간(일)
        public String   dataDesc        { get; set; }       // 비고
    }
}
