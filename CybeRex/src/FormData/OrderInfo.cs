using System;

namespace CybeRex.FormData
{
    /// <summary>
    /// 주문/체결 정보 - user_order_info, 서버 전송(ORD20_SD01)용
    /// </summary>
    public class OrderInfo
    {
        public int      idxNo           { get; set; }       // 화면 표시 순번
        public String   sigIdx          { get; set; }       // 신호 번호
        public String   prodCode        { get; set; }       // 상품 코드
        public String   prodName        { get; set; }       // 상품명
        public String   logicCode       { get; set; }       // 로직 코드
        public String   stockCode       { get; set; }       // 종목 코드
        public String   stockName       { get; set; }       // 종목명
        public String   tradeFlag       { get; set; }       // 매매 구분(B:매수, S:매도)
        public String   tradeText       { get; set; }       // 매매 구분 표시(매수/매도)
        public String   orderStat       { get; set; }       // 주문 상태(N:미체결, P:부분체결, F:체결, C:취소, E:주문 오류)
        public String   secCode         { get; set; }       // 증권사 코드
        public String   orderNo         { get; set; }       // 주문 번호
        public String   orderVolume     { get; set; }       // 주문 수량
        public String   contractVolume  { get; set; }       // 체결 수량
        public String   orderPrice      { get; set; }       // 주문 가격
        public String   contractPrice   { get; set; }       // 체결 가격
        public String   orderDate       { get; set; }       // 주문 일시
        public String   contractDate    { get; set; }       // 체결 일시
        public String   hogaType        { get; set; }       // 호가 유형(00:지정가, 06:시장가성)
        public String   dataDesc        { get; set; }       // 비고
    }
}
