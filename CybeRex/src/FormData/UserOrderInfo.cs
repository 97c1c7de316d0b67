using System;
using System.Collections.Generic;

using CybeRex.Json.Order;
using CybeRex.Json.User;

namespace CybeRex.FormData
{
    /// <summary>
    /// 사용자의 로그인, 계좌, 주문 설정 정보 (화면과 스레드가 공유)
    /// </summary>
    public class UserOrderInfo
    {
        public String               talvafenUserId      { get; set; }   // 라씨 회원 ID
        public String               secUserId           { get; set; }   // 이베스트 ID
        public String               svrType             { get; set; }   // 이베스트 서버 구분(0:실서버, 1:모의투자)
        public String               selectedAccNo       { get; set; }   // 선택한 계좌 번호
        public String               selectedAccPw       { get; set; }   // 선택한 계좌 비밀번호
        public JSON_USR10_01        userInfo            { get; set; }   // 사용자 정보
        public List<JSON_USR20_01>  listUsingProdInfo   { get; set; }   // 이용중인 상품 리스트
        public JSON_ORD10_01        orderSetting        { get; set; }   // 주문 설정 정보
    }
}
