/*
 * Declares delegate signatures for passing a STOMP client with a user id, an XASession with its id
 * and server type, an account and its password, and stock price, order and SNS user data to a
 * handler.
 */
using StompHelper;
using System.Windows.Forms;
using log4net;
using CybeRex.Consts;

namespace CybeRex
{
    //메인 스레드에서 호출할 delegate 정의
    public delegate void ToMainStompObjectHandler       (StompClient pStompClient, string pUserId);
    /// <summary>
    /// Unlike ToMainStompObjectHandler, this carries only the client and no user id.
    /// </summary>
    public delegate void ToChildStompObjectHandler      (StompClient stompClient);
    public delegate void ToMainEBestSessionObjectHandler(XA_SESSIONLib.XASession pXaSession, string pSecId, int pServerType);
    public delegate void ToMainAccInfoObjectHandler     (string selectedAcc, string selectedAccPw);
    public delegate void ToMainStockPriceInfoHandler    (FormData.StockPriceInfo stockPriceInfo);
    public delegate void ToMainOrderInfoObjectHandler    (FormData.OrderInfo ordInfo);
    public delegate void UserInfoHandler                (Messages.SnsUserInfo snsUserInfo);
}
