using System;

namespace CybeRex.FormData
{
    /// <summary>
    /// 증권사 주문 상태(미체결/체결/취소) 정보
    /// </summary>
    public class OrderStatusInfo
    {
        public String   orderNo         { get; set; }       // 주문 번호
        public String   stockCode       { get; set; }       // 종목 코드
        public String   tradeType       { get; set; }       // 매매 구분
        public String   currPrice       { get; set; }       // 주문(미체결) 가격
        public String   remainQty       { get; set; }       // 미체결 잔량
        public String   contractQty     { get; set; }       // 체결 수량
        public String   contractPrice   { get; set; }       // 체결 가격
        public String   orderDesc       { get; set; }       // 주문 상태 내용
    }
}
