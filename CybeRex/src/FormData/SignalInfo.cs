using System;

namespace CybeRex.FormData
{
    /// <summary>
    /// 시그널(신호) 정보 - signal_issue, siginfo_timeline 화면 표시용
    /// </summary>
    public class SignalInfo
    {
        public int      idxNo           { get; set; }       // 화면 표시 순번
        public String   sigIdx          { get; set; }       // 신호 번호
        public String   issueDate       { get; set; }       // 신호 발생일시
        public String   prodCode        { get; set; }       // 상품 코드
        public String   prodName        { get; set; }       // 상품명
        public String   logicCode       { get; set; }       // 로직 코드
        public String   stockCode       { get; set; }       // 종목 코드
        public String   stockName       { get; set; }       // 종목명
        public Boolean  isTarget        { get; set; }       // 처리 대상 여부
        public Boolean  isProcessed     { get; set; }       // 매매 처리 완료 여부
        public Boolean  isError         { get; set; }       // 오류 발생 여부
        public String   tradeFlag       { get; set; }       // 매매 구분(B:매수, S:매도)
        public String   tradeText       { get; set; }       // 매매 구분 표시(매수/매도)
        public String   tradeDate       { get; set; }       // 처리 일시
        public String   tradePrice      { get; set; }       // 신호 가격
        public String   currentPrice    { get; set; }       // 현재가
        public String   dataDesc        { get; set; }       // 비고
    }
}
