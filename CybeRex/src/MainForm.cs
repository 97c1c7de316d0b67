/*
 * Runs the main MDI window of an automatic trading client that holds two sessions: a StompClient
 * to the Talvafen server and an XASession to the brokerage, both handed in by modal login dialogs
 * through the RECV_StompClientObject and RECV_EBestSessionObject callbacks. STOMP frames from the
 * user queue are deserialized into TalvafenMessage and dispatched by trCode on BackgroundWorker
 * threads to TR classes, whose results are stored in the static _usrOrderInfo that the child views
 * share. Three System.Timers timers hop back to the UI thread with BeginInvoke: a 10 s server
 * check, a 1 s brokerage check that requests the server time (t0167), and a 100 ms scrolling
 * label. Auto-trading can start only while both logins are up and an account is selected. It then
 * runs a background thread that reads pending signals from the local table about every 10 s and
 * places buy or sell orders, whose results come back through RECV_OrderInfoObject to be merged
 * locally and sent to the server.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using CybeRex.Consts;
using CybeRex.Events;
using CybeRex.FormData;
using CybeRex.Forms;
using CybeRex.Json.User;
using CybeRex.Messages;
using CybeRex.Order;
using CybeRex.Properties;
using CybeRex.SQLite;
using CybeRex.TR;
using CybeRex.Utils;
using StompHelper;
using XA_SESSIONLib;

namespace CybeRex
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// One log4net logger for the whole class, named after the declaring type, shared by the UI
        /// thread, the timers, the workers and both background loops.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Static so other classes can read it; InitProgramVariable builds it as the application
        /// base directory plus XingAPI\Res\, and the t0167.res query file is loaded from there.
        /// </summary>
        public static String _xingApiPath = "";

        /// <summary>
        /// Set from the login callback RECV_EBestSessionObject and also copied into
        /// _usrOrderInfo.secUserId.
        /// </summary>
        public String _secUserId { get; set; }
        /// <summary>
        /// The numeric server type from the brokerage login, kept as a string (for example 1
        /// becomes "1") and mirrored into _usrOrderInfo.svrType.
        /// </summary>
        public String _svrType { get; set; }

        /// <summary>
        /// True only between a successful RECV_StompClientObject and the next logout. It is one of
        /// the three conditions (with _isSecLogin and a selected account) that
        /// Check_AutoTradingStatus requires before the auto-trade buttons are enabled.
        /// </summary>
        public static bool _isTalvafenLogin = false;
        /// <summary>
        /// Shared by reference with the child forms and the order classes. It is created once in
        /// InitProgramVariable if still null and then filled piece by piece: ids at login, account
        /// number and password from the account view, and order settings, user info and product
        /// list from server replies.
        /// </summary>
        public static UserOrderInfo _usrOrderInfo = null;
        /// <summary>
        /// Set just before Application.Exit when the user info lookup fails or a consent or
        /// free-trial dialog is not answered Yes. Once set, menu handlers return at once,
        /// FormClosing skips the confirmation box, and MainForm_Load ends the process.
        /// </summary>
        public static bool _isForcedTerminate = false;
        /// <summary>
        /// Brokerage server time from the last t0167 reply; it holds default(DateTime) until the
        /// first reply arrives, and RECV_StockPriceInfo shows it next to each price.
        /// </summary>
        public static DateTime _secRealDateTime = default(DateTime);

        /// <summary>
        /// Its StatusChanged event is wired to Event_ToggleAutoTradingStatus in
        /// InitProgramVariable; the field is static so code outside this form can raise that event.
        /// </summary>
        public static HasEvent _autoTradeStatus = null;

        /// <summary>
        /// The live STOMP connection, replaced on each successful login and disposed on logout or
        /// close; isValidStompClient is the check used before most uses.
        /// </summary>
        public static StompClient _stompClient = null;
        /// <summary>
        /// Reassigned for every incoming MESSAGE frame, so it only ever refers to the most recent
        /// worker.
        /// </summary>
        private BackgroundWorker _bgWorker;

        // XingAPI 관련 변수
        public static bool _isSecLogin = false;
        /// <summary>
        /// Counts consecutive 1 s checks that found the session missing or disconnected; the third
        /// in a row triggers ProcessEbestLogout, and any successful check or new login resets it to
        /// 0.
        /// </summary>
        private int _secCheckCount = 0;
        /// <summary>
        /// Static so the order and price classes can reach the same brokerage session; it is nulled
        /// only in MainForm_FormClosed.
        /// </summary>
        public static XASession _xaSession = null;
        /// <summary>
        /// Serializes Request calls on the shared t0167 query object in Call_EBestRealServerTimer.
        /// </summary>
        private object _LOCK_XA_OBJ = null;

        /// <summary>
        /// Loop conditions read by Process_AutoTrading and Process_StockPriceInfo; STOP_THREAD_*
        /// clear them before aborting the threads.
        /// </summary>
        private Boolean _start_autoTrading = false;
        private Boolean _start_stockPriceInfo = false;
        /// <summary>
        /// Handles kept so STOP_THREAD_* can check IsAlive and abort a running loop before a new
        /// one is started.
        /// </summary>
        private System.Threading.Thread _th_autoTrading = null;
        private System.Threading.Thread _th_stockPriceInfo = null;

        /// <summary>
        /// Current position of lblScrollText; the scroll timer moves X left by 7 px per tick and
        /// writes the point back to the label.
        /// </summary>
        private Point _ptScrollText;

        /// <summary>
        /// Query object bound to t0167.res; its ReceiveData event goes to XaQuery_ReceiveData,
        /// which parses the server time.
        /// </summary>
        private XA_DATASETLib.XAQuery _xq_timer = null;
        private XA_DATASETLib.XAQuery _xq_t1101 = null;

        private DateTime _secCheckTimer;

        /// <summary>
        /// Payload for the hidden Hello button; StompClient.Send serializes its two properties as
        /// the message body.
        /// </summary>
        public class HelloMessage
        {
            public String name { get; set; }
            public String mesg { get; set; }
        }

        /// <summary>
        /// Hidden test button (Visible is false in the designer and again in InitProgramVariable).
        /// It sends a fixed greeting to /app/hello2 and does nothing without a client.
        /// </summary>
        private void btnHello_Click(object sender, EventArgs e)
        {
            if (_stompClient == null)
            {
                return;
            }

            HelloMessage hello = new HelloMessage();
            hello.name = "Stomp client";
            hello.mesg = "Hello World!!";

            _stompClient.Send("/app/hello2", hello);
        }

        /// <summary>
        /// Hidden button that asks the server for the products in use (USR20_RR01); the reply is
        /// handled in the USR20_RR01 case of ProcessTalvafenMessage, not here.
        /// </summary>
        private void btnUsingSig_Click(object sender, EventArgs e)
        {
            if (_stompClient == null)
            {
                return;
            }

            // A dead client only clears the login flag; the indicator and buttons stay as they are
            // until the 10 s checker runs ProcessTalvafenLogout.
            if (_stompClient.IsAlive == false)
            {
                _isTalvafenLogin = false;
                return;
            }

            // ComposeTalvafenMsg builds the request envelope for the given trCode; retData is
            // logged so the sent payload can be matched with the reply later.
            TalvafenMessage msg = ComposeTalvafenMessage.ComposeTalvafenMsg("USR20_RR01", null);
            _log.InfoFormat("[{0}] - 이용중인 상품 조회 : {1}", "USR20_RR01", msg.retData);
            _stompClient.Send("/app/user/USR20_RR01", msg);
        }

        //************************************************************************************************
        // ********* 라씨 관련 변수 *********
        //************************************************************************************************
        private readonly TalvafenMessageSerializer _serializer = new TalvafenMessageSerializer();

        /// <summary>
        /// System.Timers timers fire on thread-pool threads, so every Elapsed handler here only
        /// calls BeginInvoke and the real work runs on the UI thread.
        /// </summary>
        private System.Timers.Timer _talvafenTimer = new System.Timers.Timer();

        /// <summary>
        /// Set by the ORD10_RR01 handler on a worker thread when the user has no order settings;
        /// MainForm_Shown shows it once and clears it.
        /// </summary>
        private String _orderSettingMsg = String.Empty;
        /// <summary>
        /// Set by the USR10_SD02 handler once a free trial has started; shown and cleared in
        /// MainForm_Shown like _orderSettingMsg.
        /// </summary>
        private String _freeTrialMsg = String.Empty;

        //************************************************************************************************
        // ********* 이베스트 관련 변수 *********
        //************************************************************************************************
        private System.Timers.Timer _eBestTimer = new System.Timers.Timer();

        //************************************************************************************************
        // ********* 기타 화면 관련 변수 *********
        //************************************************************************************************
        private System.Timers.Timer _scrollTimer = new System.Timers.Timer();

        //************************************************************************************************
        // ********* 기타 *********
        //************************************************************************************************
        private LoginManageForm _loginMgrForm;
        /// <summary>
        /// Reply handlers refresh this list when the form exists: SIG10_PU01 and SIG20_RR01 call
        /// its RefreshButtonClickEvent.
        /// </summary>
        private SignalListForm _sigListForm;
        private TimelineForm _sigTimelineForm;

        /// <summary>
        /// Receives account info through SetUserAccountInfo after brokerage login, logout and each
        /// product list reply.
        /// </summary>
        private ManagedStockForm _mngedStockForm;
        /// <summary>
        /// Refreshed from RECV_OrderInfoObject after each order is merged into the local table.
        /// </summary>
        private OrderListForm _orderListForm;
        private MyPageForm _myPageForm;



        /// <summary>
        /// Builds the designer controls, forces the window handle and hooks MDI activation before
        /// Load runs.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            // Mono는 Load 중에 생성 스레드를 기록하지 않아 수신 Worker의 Invoke가 UI 스레드로 가지 않으므로 핸들을 먼저 생성.
            CreateHandle();
            // Mono는 최대화된 MDI 자식 화면에 Activated를 처음 한 번만 보내므로, 메뉴로 다시 불러온 화면도 목록을 다시 읽도록 한다.
            MdiChildActivate += new EventHandler(MainForm_MdiChildActivate);
        }

        /// <summary>
        /// 활성화된 MDI 자식 화면의 Activated 이벤트를 발생시킨다.
        /// </summary>
        private void MainForm_MdiChildActivate(object sender, EventArgs e)
        {
            // ActiveMdiChild is null when no child is open or the last one has just closed, and
            // there is nothing to notify then.
            if (ActiveMdiChild != null)
            {
                // OnActivated is protected on Form, so it is reached through reflection; calling
                // it raises the child's Activated handlers exactly as a real activation would.
                typeof(Form).GetMethod("OnActivated", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(ActiveMdiChild, new object[] { EventArgs.Empty });
            }
        }

        #region 폼 로드/클로즈 시 수행되는 메소드
        /// <summary>
        /// Startup runs in a fixed order: variables and timers, a program-start row, the logged-out
        /// status text, the modal server login, the modal brokerage login, and finally the
        /// real-time view. Both logins are modal dialogs, so their callbacks have already run by
        /// the time the next step starts.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            // 프로그램 변수(값) 초기화.
            InitProgramVariable();
            // Records program start in the local table; MainForm_FormClosed writes the matching
            // stop row.
            QueryLocalTable.Insert_ProgramStartStop(Consts.Consts.LogInOut.LOG_IN);
            // _isTalvafenLogin is still false here, so the label always reads the stopped state at
            // this point.
            Toggle_TalvafenLogInOutText(Consts.Consts.LogInOut.LOG_OUT);

            // 라씨 서버 로그인화면 Process 호출.
            ProcessTalvafenLogin();

            // EBESt 서버 로그인화면 Process 호출.
            ProcessEbestLogin();

            // Opens the real-time status view as if its menu item were clicked; that handler does
            // nothing when a forced terminate has already been flagged.
            실시간현황ToolStripMenuItem.PerformClick();

            // 로그인 대화상자 안에서 강제 종료(Application.Exit)되면 Mono에서는 메인 폼이 먼저 해제되어
            // 메인 메세지 루프가 끝나지 않으므로 프로세스를 종료한다.
            if (_isForcedTerminate == true)
            {
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Runs after Load, when the login replies have had time to be handled by their workers. It
        /// shows the messages they left in the two message fields, then warns about each product
        /// close to its end date.
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            // Each pending message is cleared after it is shown, so it appears only once.
            if ((_freeTrialMsg != null) && (!String.IsNullOrEmpty(_freeTrialMsg)))
            {
                // A new TopMost form is used as the owner so the box appears above the other
                // windows instead of behind the MDI children.
                MessageBox.Show(new Form { TopMost = true }, _freeTrialMsg, "라씨 자동매매", MessageBoxButtons.OK);
                _freeTrialMsg = String.Empty;
            }

            if ((_orderSettingMsg != null) && (!String.IsNullOrEmpty(_orderSettingMsg)))
            {
                MessageBox.Show(new Form { TopMost = true }, _orderSettingMsg, "라씨 자동매매", MessageBoxButtons.OK);
                _orderSettingMsg = String.Empty;
            }

            // The list stays null until the USR20_RR01 reply has been processed; if it has not
            // arrived yet, the expiry check is skipped.
            if (_usrOrderInfo.listUsingProdInfo == null) return;

            // Both sides are yyyyMMdd strings, so ordinal string order matches date order. An
            // endDate of today+3 compares as not greater than today+5 and opens the dialog;
            // today+6 does not.
            string todayPlus5Str = DateTime.Now.AddDays(5).ToString("yyyyMMdd");

            foreach (JSON_USR20_01 usingProdInfo in _usrOrderInfo.listUsingProdInfo)
            {
                // Products that have already ended also satisfy this test and get the dialog.
                if (todayPlus5Str.CompareTo(usingProdInfo.endDate) >= 0)
                {
                    // 상품 종료 일자가 5일 이내일 경우.
                    MyProductForm myProd = new MyProductForm(usingProdInfo);
                    // Each dialog is modal and disposed before the next one, so several expiring
                    // products are shown one after another.
                    myProd.StartPosition = FormStartPosition.CenterParent;
                    myProd.ShowDialog();
                    myProd.Dispose();
                }
            }
        }

        /// <summary>
        /// Program Global 변수 초기화
        /// </summary>
        private void InitProgramVariable()
        {
            // Any exception is logged and swallowed, and the remaining setup steps after the
            // failing line are skipped.
            try
            {
                // With a base directory <base>, the two steps below yield <base>\XingAPI\Res\, to
                // which .res file names are appended.
                _xingApiPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "XingAPI");

                btnHello.Visible = false;        // HelloWorld 버튼 숨김.
                btnUsingSig.Visible = false;     // R-UsingSig 버튼 숨김.

                if (!String.IsNullOrEmpty(_xingApiPath))
                {
                    _xingApiPath += "\\Res\\";
                }

                _log.DebugFormat("Search program ({0}) in path : {1}", "xingAPI", _xingApiPath);

                // 프로그램 버전 표시
                lblPgmVersion.Text = String.Format("[Ver. {0}]", Application.ProductVersion);

                // An existing instance is kept, so anything already stored in it survives this
                // call.
                if (_usrOrderInfo == null)
                {
                    _usrOrderInfo = new UserOrderInfo();
                }

                // Created before any brokerage tick can lock on it; _eBestTimer is started only
                // after a successful brokerage login.
                _LOCK_XA_OBJ = new Object();
                _xq_timer = new XA_DATASETLib.XAQueryClass();
                _xq_t1101 = new XA_DATASETLib.XAQueryClass();

                // 서버 시각(t0167) 조회 TR 설정 및 수신 Event 선언.
                _xq_timer.LoadFromResFile(_xingApiPath + "t0167.res");
                _xq_timer.ReceiveData += new XA_DATASETLib._IXAQueryEvents_ReceiveDataEventHandler(XaQuery_ReceiveData);

                _secCheckTimer = DateTime.Now;

                // The start button stays disabled until Check_AutoTradingStatus finds both logins
                // and an account.
                btnAutoTradeStart.Enabled = false;

                // 서비스 확인 기능 Timer interval 설정 및 Event 선언.
                _talvafenTimer.Interval = 10 * 1000;
                _talvafenTimer.Elapsed += new System.Timers.ElapsedEventHandler(TalvafenServerTimer);

                // Checked every second, so three failed checks in a row lead to a brokerage logout
                // after about 3 s.
                _eBestTimer.Interval = 1 * 1000;
                _eBestTimer.Elapsed += new System.Timers.ElapsedEventHandler(EBestRealServerTimer);

                _autoTradeStatus = new HasEvent();
                // Event_ToggleAutoTradingStatus re-checks the same three conditions as
                // Check_AutoTradingStatus whenever HasEvent raises StatusChanged.
                _autoTradeStatus.StatusChanged += new EventHandler<MyEvent>(Event_ToggleAutoTradingStatus);

                // 스크롤 텍스트 Timer interval 설정.
                _scrollTimer.Interval = 100;
                _scrollTimer.Elapsed += new System.Timers.ElapsedEventHandler(ScrollTextTimer);

                // 스크롤 텍스트의 위치 설정.
                _ptScrollText = new Point();
                // The text starts just past the right edge of Panel1 so it scrolls in from the
                // right; Y sits 3 px below the panel's top.
                _ptScrollText.X = splitContainer1.Panel1.Width;
                _ptScrollText.Y = splitContainer1.Panel1.Location.Y + 3;
                lblScrollText.Location = _ptScrollText;
                // The scroll timer runs for the whole life of the form, whether or not any login
                // succeeded.
                _scrollTimer.Start();
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception : {0}", ex.Message);
            }
        }

        /// <summary>
        /// 라씨 로그인/로그아웃 상태에 따른 시그널 수신 상태 Toggle
        /// </summary>
        /// <param name="pLogin"></param>
        private void Toggle_TalvafenLogInOutText(Consts.Consts.LogInOut pLogin)
        {
            // Shows the receiving text only when the caller reports a login and the login flag is
            // also set; every other combination shows the stopped text.
            if ((_isTalvafenLogin) && (pLogin == Consts.Consts.LogInOut.LOG_IN))
            {
                lblSignalStatus.Text = "수신중";
            }
            else
            {
                lblSignalStatus.Text = "수신 중지";
            }
        }

        /// <summary>
        /// 자동매매(시작/중지) 버튼 상태 Toggle
        /// </summary>
        /// <param name="pNowStatus"></param>
        private void Toggle_AutoTradingButtonStatus(String pNowStatus)
        {
            // The argument names the state just reached. "started" enables only Stop, "stopped"
            // enables only Start, and any other string, such as the "not possible" text used by
            // the status checks, disables both. PeachPuff marks the one button that can be
            // pressed.
            if ("자동매매 시작".Equals(pNowStatus))
            {
                btnAutoTradeStart.Enabled = false;
                btnAutoTradeStart.BackColor = System.Drawing.SystemColors.Control;

                btnAutoTradeStop.Enabled = true;
                btnAutoTradeStop.BackColor = System.Drawing.Color.PeachPuff;
            }
            else if ("자동매매 중지".Equals(pNowStatus))
            {
                btnAutoTradeStart.Enabled = true;
                btnAutoTradeStart.BackColor = System.Drawing.Color.PeachPuff;

                btnAutoTradeStop.Enabled = false;
                btnAutoTradeStop.BackColor = System.Drawing.SystemColors.Control;
            }
            else
            {
                btnAutoTradeStart.Enabled = false;
                btnAutoTradeStart.BackColor = System.Drawing.SystemColors.Control;

                btnAutoTradeStop.Enabled = false;
                btnAutoTradeStop.BackColor = System.Drawing.SystemColors.Control;
            }
        }

        /// <summary>
        /// 라씨 서버 로그인 상태 Indicator Toggle
        /// </summary>
        /// <param name="pGreen"></param>
        private void Toggle_IndicatorTalvafen(Boolean pGreen)
        {
            // Swaps the indicator image only; the login flag itself is set by the callers.
            if (pGreen == true)
            {
                picBoxTalvafen.Image = Resources.Green_Check_Mark;
            }
            else
            {
                picBoxTalvafen.Image = Resources.Red_Cross_Mark;
            }
        }

        /// <summary>
        /// 이베스트 서버 로그인 상태 Indicator Toggle
        /// </summary>
        /// <param name="pGreen"></param>
        private void Toggle_IndicatorEbest(Boolean pGreen)
        {
            // Same image swap as the server indicator, applied to the brokerage indicator box.
            if (pGreen == true)
            {
                picBoxSec.Image = Resources.Green_Check_Mark;
            }
            else
            {
                picBoxSec.Image = Resources.Red_Cross_Mark;
            }
        }

        #endregion

        #region 객체 이벤트 함수
        /// <summary>
        /// EventListener로 자동매매 상태 변경을 Listen함.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Event_ToggleAutoTradingStatus(Object sender, MyEvent e)
        {
            // Same test as Check_AutoTradingStatus, run when HasEvent raises StatusChanged. When
            // all three conditions hold it shows the stopped state (Start enabled); otherwise it
            // stops any running trading thread and disables both buttons.
            if (_isTalvafenLogin &&
                _isSecLogin &&
                !String.IsNullOrEmpty(_usrOrderInfo.selectedAccNo))
            {
                Toggle_AutoTradingButtonStatus("자동매매 중지");
            }
            else
            {
                STOP_THREAD_AutoTrading();
                Toggle_AutoTradingButtonStatus("자동매매 불가");
            }
        }

        /// <summary>
        /// Called after each login, logout and account change. Auto-trading needs the server login,
        /// the brokerage login and a non-empty account number; losing any one of them stops the
        /// trading thread.
        /// </summary>
        private void Check_AutoTradingStatus()
        {
            if (_isTalvafenLogin &&
                _isSecLogin &&
                !String.IsNullOrEmpty(_usrOrderInfo.selectedAccNo))
            {
                Toggle_AutoTradingButtonStatus("자동매매 중지");
            }
            else
            {
                STOP_THREAD_AutoTrading();
                Toggle_AutoTradingButtonStatus("자동매매 불가");
            }
        }

        #endregion

        #region 라씨 로그인 Callback 함수 - RECV_StompClientObject(), RECV_EBestSessionObject()
        /// <summary>
        /// (callback 함수) 로그인 폼 ==> 메인 화면. StompClient 객체를 받아서 처리.
        /// </summary>
        /// <param name="StompClient"></param>
        /// <param name="pUserId"></param>
        public void RECV_StompClientObject(StompClient pStompClient, String pUserId)
        {
            // Runs on the thread that raised the login form's event and waits one second before
            // checking whether the client is alive.
            try
            {
                System.Threading.Thread.Sleep(1000);

                // 라씨 로그인 실패시 - 객체 NULL
                if ((pStompClient == null) || (pStompClient.IsAlive == false))
                {
                    ProcessTalvafenLogout();
                    return;
                }

                // The client and flag are stored before Check_AutoTradingStatus runs so that the
                // check sees this login.
                _stompClient = pStompClient;
                _usrOrderInfo.talvafenUserId = pUserId;   // 라씨 회원 ID
                _isTalvafenLogin = true;

                // 라씨 서버 로그인 인디케이터 Green으로 변경
                Toggle_IndicatorTalvafen(true);
                Check_AutoTradingStatus();

                // 라씨 시그널 수신 상태 변경
                Toggle_TalvafenLogInOutText(Consts.Consts.LogInOut.LOG_IN);

                // Login Manage Form의 라씨 로그인 버튼 Toggle(로그인/로그아웃)
                if (_loginMgrForm != null)
                {
                    _loginMgrForm.Toggle_TalvafenLogingButtonStatus(pUserId);
                }

                // 라씨 서버 확인 타이머 시작.
                _talvafenTimer.Start();

                _log.Debug("라씨 로그인 데이터 생성");
                QueryLocalTable.Insert_LogInOutData("라씨", Consts.Consts.LogInOut.LOG_IN);

                // The handler is set before subscribing so that replies to the requests below
                // reach ProcessReceivedStompMessage.
                _stompClient.SetOnMessageByUserHandler(this.ProcessReceivedStompMessage);

                _stompClient.Subscribe("/user/queue");

                // One dictionary is reused for the parameterized requests and cleared before each
                // use.
                Dictionary<String, String> recvData = new Dictionary<string, string>();
                // Five requests follow with 200 ms pauses: user info, products in use, order
                // settings, the user's orders, and holdings per logic. Each reply is handled on
                // its own worker, and the user info reply may open the consent or free-trial
                // dialogs.
                TalvafenMessage talvafenMsg = ComposeTalvafenMessage.ComposeTalvafenMsg("USR10_RR01", null);
                _log.InfoFormat("[{0}] - 사용자 정보 조회 : {1}", "USR10_RR01", talvafenMsg.retData);
                _stompClient.Send("/app/user/USR10_RR01", talvafenMsg);

                System.Threading.Thread.Sleep(200);

                // 사용자 이용 상품 리스트 조회
                talvafenMsg = null;
                talvafenMsg = ComposeTalvafenMessage.ComposeTalvafenMsg("USR20_RR01", null);
                _log.InfoFormat("[{0}] - 이용중인 상품(서비스) 조회 : {1}", "USR20_RR01", talvafenMsg.retData);
                _stompClient.Send("/app/user/USR20_RR01", talvafenMsg);

                System.Threading.Thread.Sleep(200);

                talvafenMsg = null;
                talvafenMsg = ComposeTalvafenMessage.ComposeTalvafenMsg("ORD10_RR01", null);
                _log.InfoFormat("[{0}] - 주문 설정 정보 조회 : {1}", "ORD10_RR01", talvafenMsg.retData);
                _stompClient.Send("/app/user/ORD10_RR01", talvafenMsg);

                System.Threading.Thread.Sleep(200);

                recvData.Clear();
                // The prodCode key is sent with a null value.
                recvData.Add("prodCode", null);
                talvafenMsg = null;
                talvafenMsg = ComposeTalvafenMessage.ComposeTalvafenMsg("ORD20_RR01", recvData);
                _log.InfoFormat("[{0}] - 사용자의 주문(매매) 정보 조회 : {1}", "ORD20_RR01", talvafenMsg.retData);
                _stompClient.Send("/app/user/ORD20_RR01", talvafenMsg);

                System.Threading.Thread.Sleep(200);

                recvData.Clear();
                recvData.Add("prodCode", null);
                talvafenMsg = null;
                talvafenMsg = ComposeTalvafenMessage.ComposeTalvafenMsg("SIG20_RR02", recvData);
                _log.InfoFormat("[{0}] - 로직(시그널)별 보유 종목 조회 : {1}", "SIG20_RR02", talvafenMsg.retData);
                _stompClient.Send("/app/user/SIG20_RR02", talvafenMsg);


            }
            catch (Exception ex)
            {
                // Exceptions are logged only; a login that fails partway keeps whatever state was
                // already set above.
                _log.ErrorFormat("Exception : {0}", ex.Message);
            }
        }

        /// <summary>
        /// (callback 함수) 이베스트 로그인 폼 ==> 메인 화면. XASession 객체를 받아서 처리.
        /// </summary>
        public void RECV_EBestSessionObject(XASession pXaSession, String pSecId, int pServerType)
        {
            // Mirrors the server login callback for the brokerage session: store the session and
            // ids, turn the indicator green, re-check auto-trading, start the 1 s checker and
            // restart the price thread.
            try
            {
                // 이베스트 로그인 실패시 - 객체 NULL
                if ((pXaSession == null) || (pXaSession.IsConnected() == false))
                {
                    ProcessEbestLogout();
                    return;
                }

                _xaSession = pXaSession;
                _isSecLogin = true;
                // A fresh login starts the three-strikes disconnect count from zero.
                _secCheckCount = 0;
                _secUserId = pSecId;
                _svrType = Convert.ToString(pServerType);
                _usrOrderInfo.secUserId = pSecId;
                _usrOrderInfo.svrType = _svrType;

                // 이베스트 서버 로그인 인디케이터 Green으로 변경
                Toggle_IndicatorEbest(true);
                // The account is usually not chosen yet at this point, so this normally keeps the
                // auto-trade buttons disabled until RECV_AccountInfoObject runs.
                Check_AutoTradingStatus();

                // Login Manage Form의 이베스트 로그인 버튼 Toggle(로그인/로그아웃)
                if (_loginMgrForm != null)
                {
                    _loginMgrForm.Toggle_EbestLogingButtonStatus(pSecId);
                }

                _log.Debug("이베스트 로그인 데이터 생성");
                QueryLocalTable.Insert_LogInOutData("이베스트", Consts.Consts.LogInOut.LOG_IN);

                // 이베스트 서버 확인(서버 시각) 타이머 시작.
                _eBestTimer.Start();

                // 종목 현재가 표시 Thread 시작.
                STOP_THREAD_StockPriceInfo();
                // Any previous price thread is stopped first, so only one price loop runs; the new
                // thread is a background thread and does not keep the process alive.
                _start_stockPriceInfo = true;
                _th_stockPriceInfo = new System.Threading.Thread(Process_StockPriceInfo);
                _th_stockPriceInfo.IsBackground = true;
                _th_stockPriceInfo.Start();

                if (_mngedStockForm != null)
                {
                    // Passes the shared order info so the view can pick up the new brokerage ids.
                    _mngedStockForm.SetUserAccountInfo(_usrOrderInfo);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception : {0}", ex.Message);
            }
        }

        /// <summary>
        /// (callback 함수) 계좌 관리 폼 ==> 메인 화면. 계좌 정보 수신 처리.
        /// </summary>
        public void RECV_AccountInfoObject(String pAccNo, String pAccPw)
        {
            // Called by the real-time view when an account is chosen; an empty account number
            // makes Check_AutoTradingStatus stop trading and disable both buttons.
            _usrOrderInfo.selectedAccNo = pAccNo;
            _usrOrderInfo.selectedAccPw = pAccPw;

            Check_AutoTradingStatus();
        }

        /// <summary>
        /// (callback 함수) 주문 화면 ==> 메인 화면. 주문 정보 수신 처리.
        /// </summary>
        public void RECV_OrderInfoObject(OrderInfo pOrderInfo)
        {
            // Called from BuyStock or SellStock on the trading thread. The order is merged into
            // the local table, the order list is refreshed if it is open, and the order is then
            // sent to the server as ORD20_SD01, whose reply is handled in ProcessTalvafenMessage.
            _log.DebugFormat("[RECV_OrderInfoObject] 매수 정보 수신. 종목 : {0}/{1}, 주문번호 : {2}", pOrderInfo.stockCode,
                pOrderInfo.stockName, pOrderInfo.orderNo);
            // 주문정보 Merge.
            QueryLocalTable.Merge_USER_ORDER_INFO(pOrderInfo);

            // 주문 내역 Refresh 호출.
            if (_orderListForm != null)
            {
                _orderListForm.RefreshButtonClickEvent();
            }

            // 서버에 주문 정보 전송.
            TalvafenMessage talvafenMsg = ComposeTalvafenMessage.ComposeTalvafenMsg("ORD20_SD01", pOrderInfo);
            _log.InfoFormat("[{0}] - 주문 정보 전송 : {1}", "ORD20_SD01", talvafenMsg.retData);
            // Sent on _stompClient as it is at that moment; no liveness check is made here.
            _stompClient.Send("/app/user/ORD20_SD01", talvafenMsg);
        }

        /// <summary>
        /// (callback 함수) 실시간 시세 정보 Display
        /// </summary>
        public void RECV_StockPriceInfo(StockPriceInfo pStockPriceInfo)
        {
            // Maps the day-change code 1–5 to a background colour and a marker; any other code
            // keeps the default colour and an empty marker.
            Color lblColor = SystemColors.Control;
            String lblChange = "";

            switch (pStockPriceInfo.전일비)
            {
                case "1":			// 상한
                    lblColor = Color.OrangeRed;
                    lblChange = "↑";
                    break;
                case "2":			// 상승
                    lblColor = Color.LightPink;
                    lblChange = "▲";
                    break;
                case "3":			// 보합
                    lblColor = Color.LightGray;
                    lblChange = " ";
                    break;
                case "5":			// 하한
                    lblColor = Color.LightBlue;
                    lblChange = "▼";
                    break;
                case "4":			// 하락
                    lblColor = Color.SkyBlue;
                    lblChange = "↓";
                    break;
                default:
                    break;
            }
            try
            {
                // Uses the last t0167 time; before the first reply it shows "0001/01/01 00:00".
                String strRealTime = _secRealDateTime.ToString("yyyy/MM/dd HH:mm");

                // Each SetControlText call marshals to the UI thread, because this callback runs
                // on the price thread.
                SetControlText(lblSecTime, strRealTime, Control.DefaultBackColor);
                SetControlText(lblStockName, pStockPriceInfo.종목이름, Control.DefaultBackColor);
                // n0 adds group separators and no decimals, for example 12345 becomes "12,345"
                // under a culture that groups with commas.
                SetControlText(lblCurrPrice, String.Format("{0:n0}", pStockPriceInfo.현재가격), lblColor);
                SetControlText(lblSignChange, String.Format("{0} {1:n0}", lblChange, pStockPriceInfo.전일대비), lblColor);
                // The two-section format puts "+" on positive and zero values and a literal minus
                // on negatives: 1.5 gives "+1.5 %", 0 gives "+0 %", and -2.5 gives " -2.5 %".
                SetControlText(lblDiff, String.Format("{0:+0.##; -0.##} %", pStockPriceInfo.등락률), lblColor);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception : {0}", ex.Message);
            }
        }

        /// <summary>
        /// 받은 메세지에 맞는 처리 수행
        /// </summary>
        /// <param name="stompMsg"></param>
        public void ProcessReceivedStompMessage(StompMessage stompMsg)
        {
            // Frames with no command are ignored.
            if ((stompMsg == null) || (stompMsg.Command == null))
            {
                return;
            }

            // Only the logged copy is cut to 200 characters; the full body is deserialized below.
            String strBody = stompMsg.Body;
            if (strBody.Length > 200)
            {
                strBody = stompMsg.Body.Substring(0, 200);
            }

            _log.DebugFormat("[ProcessReceivedStompMessage] 수신 Command : {0}", stompMsg.Command);
            _log.DebugFormat("[ProcessReceivedStompMessage] 수신 Body    : {0}", strBody);

            // Only MESSAGE frames carry data; every other command is logged and dropped.
            if ("MESSAGE".Equals(stompMsg.Command))
            {
                ITraceWriter jsonTraceWriter = new MemoryTraceWriter();
                TalvafenMessage talvafenMsg = JsonConvert.DeserializeObject<TalvafenMessage>(stompMsg.Body, new JsonSerializerSettings { TraceWriter = jsonTraceWriter });

                // A body that deserializes to null or has no trCode is rejected here, before any
                // worker is started.
                if ((talvafenMsg == null) || (String.IsNullOrEmpty(talvafenMsg.trCode)))
                {
                    _log.ErrorFormat("##### {0}", UserMsg.TalvafenMsg.INVALID_TALVAFEN_MSG);
                    MessageBoxEx.Show(this, UserMsg.TalvafenMsg.INVALID_TALVAFEN_MSG, "라씨 자동매매",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // 수신 데이터 처리를 Background Thread에서 수행.
                _bgWorker = new BackgroundWorker();
                // Each incoming message gets its own worker. _bgWorker keeps only the latest, so
                // several messages can be processed at once and finish in any order.
                // ProcessTalvafenMessage therefore runs off the UI thread, which is why it opens its
                // boxes on new TopMost forms or through Invoke.
                _bgWorker.DoWork +=
                    new DoWorkEventHandler(worker_DoWork);
                _bgWorker.RunWorkerCompleted +=
                    new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);

                // Start the asynchronous operation.
                _bgWorker.RunWorkerAsync(talvafenMsg);
            }
        }

        /// <summary>
        /// Background Thread - 실제 데이터 처리 수행.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a worker thread; any exception here is passed to worker_RunWorkerCompleted
            // through e.Error.
            ProcessTalvafenMessage((TalvafenMessage)e.Argument);
        }

        /// <summary>
        /// Background Thread - 작업 종료시 호출.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception thrown inside ProcessTalvafenMessage ends up in e.Error. It is logged
            // here, and the next message is still processed.
            if (e.Cancelled == true)
            {
                return;
            }
            else if (e.Error != null)
            {
                _log.ErrorFormat("Exception : {0}", e.Error.Message);
                return;
            }
        }

        /// <summary>
        /// 라씨 서버 수신 메세지에 대한 처리.
        /// </summary>
        public void ProcessTalvafenMessage(TalvafenMessage pTalvafenMsg)
        {
            // Dispatches on trCode. Each case hands the message and client to the matching TR
            // class and calls doProcessRecv, and for the save replies a retCode of "0000" counts
            // as success.
            if (pTalvafenMsg == null)
            {
                return;
            }

            String trCode = pTalvafenMsg.trCode;

            switch (trCode)
            {
                // Reply to saving order settings. On success the same message is parsed again with
                // ORD10_RR01 so that _usrOrderInfo.orderSetting matches what was saved.
                case "ORD10_SD01":
                    if ("0000".Equals(pTalvafenMsg.retCode) == true)
                    {
                        MessageBox.Show(new Form { TopMost = true }, "주문 설정 정보가 저장되었습니다.", "라씨 자동매매");

                        ORD10_RR01 tr_ORD10_RR01 = new ORD10_RR01(pTalvafenMsg, _stompClient);
                        _usrOrderInfo.orderSetting = tr_ORD10_RR01.doProcessRecv();
                    }
                    else
                    {
                        String MSG = String.Format("주문/체결 내역 저장시 오류 발생 : {0}", pTalvafenMsg.retMsg);
                        _log.Error(MSG);

                        MessageBox.Show(new Form { TopMost = true }, MSG, "라씨 자동매매");
                    }
                    break;
                // A null setting leaves a message for MainForm_Shown, and btnAutoTradeStart later
                // refuses to start and opens the settings dialog.
                case "ORD10_RR01":
                    {
                        ORD10_RR01 tr_ORD10_RR01 = new ORD10_RR01(pTalvafenMsg, _stompClient);
                        _usrOrderInfo.orderSetting = tr_ORD10_RR01.doProcessRecv();

                        if (_usrOrderInfo.orderSetting == null)
                        {
                            _orderSettingMsg = "주문 설정 정보가 없습니다. [주문 설정] 메뉴에서 주문 정보를 설정후 사용하시기 바랍니다.";
                        }
                    }
                    break;
                // Reply to the ORD20_SD01 sent from RECV_OrderInfoObject; success is only logged.
                case "ORD20_SD01":
                    if ("0000".Equals(pTalvafenMsg.retCode))
                    {
                        _log.Info("주문/체결 내역이 저장되었습니다.");
                    }
                    else
                    {
                        MessageBox.Show(new Form { TopMost = true }, "주문/체결 내역 저장시 오류가 발생하였습니다.", "라씨 자동매매");
                    }
                    break;
                // The TR class does all the handling; nothing is stored on the form.
                case "ORD20_RR01":
                    {
                        ORD20_RR01 tr_ORD20_RR01 = new ORD20_RR01(pTalvafenMsg, _stompClient);
                        tr_ORD20_RR01.doProcessRecv();
                    }
                    break;
                // After the TR class handles it, the signal list is refreshed only if that view is
                // open.
                case "SIG10_PU01":
                    {
                        SIG10_PU01 tr_SIG10_PU01 = new SIG10_PU01(pTalvafenMsg, _stompClient);
                        tr_SIG10_PU01.doProcessRecv();

                        if (_sigListForm != null)
                        {
                            _sigListForm.RefreshButtonClickEvent();
                        }
                    }
                    break;
                case "SIG20_RR01":
                    {
                        SIG20_RR01 tr_SIG20_RR01 = new SIG20_RR01(pTalvafenMsg, _stompClient);
                        tr_SIG20_RR01.doProcessRecv();

                        if (_sigListForm != null)
                        {
                            _sigListForm.RefreshButtonClickEvent();
                        }
                    }
                    break;
                // Reply to the holdings request sent at login; the TR class handles it entirely.
                case "SIG20_RR02":
                    {
                        SIG20_RR02 tr_SIG20_RR02 = new SIG20_RR02(pTalvafenMsg, _stompClient);
                        tr_SIG20_RR02.doProcessRecv();
                    }
                    break;
                // User info is required; a null result sets the forced-terminate flag, tells the
                // user and exits the application, skipping the checks below.
                case "USR10_RR01":
                    {
                        USR10_RR01 tr_USR10_RR01 = new USR10_RR01(pTalvafenMsg, _stompClient);
                        _usrOrderInfo.userInfo = (JSON_USR10_01)tr_USR10_RR01.doProcessRecv();

                        if (_usrOrderInfo.userInfo == null)
                        {
                            _isForcedTerminate = true;
                            String eMsg = "회원 정보 조회시 오류가 발생하였습니다.\n회원정보를 확인하거나 프로그램을 재기동하시기 바랍니다.";
                            MessageBox.Show(new Form { TopMost = true }, "[사용자 정보 조회] " + eMsg, "라씨 자동매매");
                            Application.Exit();
                            break;
                        }

                        // 이용(결제)상품 개수 확인.
                        Int32 paidProdCnt = Convert.ToInt32(_usrOrderInfo.userInfo.paidProdCount);

                        // With no paid products and no trial used yet ("N"), the free-trial offer
                        // opens (true). Otherwise, with no paid products and a trial end time
                        // already past, the trial-ended dialog opens (false). With paid products
                        // neither dialog opens.
                        if ((paidProdCnt <= 0) && ("N".Equals(_usrOrderInfo.userInfo.freeTrialYn)))
                        {
                            // 무료 체험 안내/신청 화면.
                            _log.Info("[사용자 정보 조회] 자동매매 무료 체험 안내 및 신청");
                            ProcessFreeTrial(true);
                        }
                        else if ((_usrOrderInfo.userInfo.freeTrialEnd != null) &&
                                 (_usrOrderInfo.userInfo.freeTrialEnd.Length >= 8))
                        {
                            // 무료체험 이용 기간 확인.
                            DateTime freeEndDate =
                                DateTime.ParseExact(_usrOrderInfo.userInfo.freeTrialEnd, "yyyyMMddHHmmss", null);

                            if (paidProdCnt <= 0)
                            {
                                if (DateTime.Now.CompareTo(freeEndDate) >= 0)
                                {
                                    // 무료체험 이용 종료.
                                    _log.Info("[사용자 정보 조회] 자동매매 무료체험 이용 기간이 종료됨");
                                    ProcessFreeTrial(false);
                                }
                            }
                        }

                        // The consent check is independent of the trial branch, so a new user can
                        // get the trial dialog followed by the consent dialog.
                        if ("N".Equals(_usrOrderInfo.userInfo.autoTradeYn))
                        {
                            // 자동매매 사전 이용 동의 화면.
                            _log.Info("[사용자 정보 조회] 자동매매 사전 이용 동의");
                            ProcessPriorConsent();
                        }
                    }
                    break;
                // Reply to saving the auto-trading consent sent from the consent dialog.
                case "USR10_SD01":
                    if ("0000".Equals(pTalvafenMsg.retCode))
                    {
                        _log.Info("[자동매매 이용 동의] 정보가 서버에 저장되었습니다.");
                    }
                    else
                    {
                        MessageBox.Show(new Form { TopMost = true }, "[자동매매 이용 동의] 저장시 오류가 발생하였습니다.", "라씨 자동매매");
                    }
                    break;
                // Reply to the trial consent. Its payload is parsed as user info, and if the trial
                // now shows "Y" with a start time, the product list is requested again and a start
                // message is queued.
                case "USR10_SD02":
                    if ("0000".Equals(pTalvafenMsg.retCode))
                    {
                        _log.Info("[무료체험 이용 동의] 정보가 서버에 저장되었습니다.");

                        USR10_RR01 tr_USR10_RR01 = new USR10_RR01(pTalvafenMsg, _stompClient);
                        JSON_USR10_01 userInfo = (JSON_USR10_01)tr_USR10_RR01.doProcessRecv();

                        if (("Y".Equals(userInfo.freeTrialYn)) && (!String.IsNullOrEmpty(userInfo.freeTrialStart)))
                        {
                            // 이용중인 상품 리스트 조회.
                            TalvafenMessage talvafenMsg = ComposeTalvafenMessage.ComposeTalvafenMsg("USR20_RR01", null);
                            _log.InfoFormat("[{0}] - 무료체험 이용 동의 후 이용중인 상품 조회 : {1}", "USR20_RR01", talvafenMsg.retData);
                            _stompClient.Send("/app/user/USR20_RR01", talvafenMsg);

                            // 무료체험 메세지 생성.

                            String startDt = String.Format("{0:yyyy-MM-dd}",
                                                DateTime.ParseExact(userInfo.freeTrialStart, "yyyyMMddHHmmss", null));
                            // Both times are parsed with yyyyMMddHHmmss and shown as yyyy-MM-dd.
                            String endDt = String.Format("{0:yyyy-MM-dd}",
                                                DateTime.ParseExact(userInfo.freeTrialEnd, "yyyyMMddHHmmss", null));

                            // Left for MainForm_Shown to display, like the order-setting message.
                            _freeTrialMsg = String.Format("무료체험을 시작합니다.\n\n체험 기간 : {0} ~ {1}", startDt, endDt);
                        }
                    }
                    else
                    {
                        MessageBox.Show(new Form { TopMost = true }, "[무료체험 이용 동의] 저장시 오류가 발생하였습니다.", "라씨 자동매매");
                    }
                    break;
                // The new list replaces the old one in the shared order info, and the real-time
                // view is given the updated object.
                case "USR20_RR01":
                    {
                        USR20_RR01 tr_USR20_RR01 = new USR20_RR01(pTalvafenMsg, _stompClient);
                        _usrOrderInfo.listUsingProdInfo = (List<JSON_USR20_01>)tr_USR20_RR01.doProcessRecv();

                        if (_mngedStockForm != null)
                        {
                            _mngedStockForm.SetUserAccountInfo(_usrOrderInfo);
                        }
                    }
                    break;
                default:
                    // Unknown codes are only logged; no dialog is shown.
                    _log.ErrorFormat("NOT defined TR Code : {0}", pTalvafenMsg.trCode);
                    break;
            }
        }

        private void worker_DoWork_SIG20_RR01(object sender, DoWorkEventArgs e)
        {
            SIG20_RR01 tr_SIG20_RR01 = new SIG20_RR01((TalvafenMessage)e.Argument, _stompClient);
            tr_SIG20_RR01.doProcessRecv();
        }

        private void worker_RunWorkerCompleted_SIG20_RR01(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!e.Cancelled)
            {
                if (e.Error != null)
                {
                    throw (e.Error);
                }

                if (_sigListForm != null)
                {
                    _sigListForm.RefreshButtonClickEvent();
                }
            }
        }

        #endregion

        #region 메뉴 클릭 시 수행되는 메소드
        /// <summary>
        /// 열려 있는 Form의 Instance(수)를 체크하여 하나의 폼만 열리도록 제어.
        /// MDI 버전.
        /// 예) if (Check_Form_MDI_IsOpend(typeof(LoginManageForm)) == true) return;
        /// </summary>
        /// <param name="formType"></param>
        /// <returns></returns>
        private Boolean Check_Form_MDI_IsOpend(Type formType)
        {
            // Matches by exact runtime type and activates the first match; a true result means the
            // caller must not show another instance.
            foreach (Form childForm in this.MdiChildren)
            {
                if (childForm.GetType() == formType)
                {
                    childForm.Activate();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 열려 있는 Form의 Instance(수)를 체크하여 하나의 폼만 열리도록 제어.
        /// NEW 버전.
        /// </summary>
        /// <param name="formName"></param>
        /// <returns></returns>
        private Boolean Check_Form_NEW_IsOpend(String formName)
        {
            // Matches any open form by Name. A minimized match is restored and moved to the right
            // edge of the main window (its X plus Width) before it is activated.
            foreach (Form f in Application.OpenForms)
            {
                if (f.Name.Equals(formName))
                {
                    if (f.WindowState == FormWindowState.Minimized)
                    {
                        f.WindowState = FormWindowState.Normal;
                        f.Location = new Point(this.Location.X + this.Width, this.Location.Y);
                    }
                    f.Activate();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// MDI Main Form Resize시 폼 크기 제어
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainForm_Resize(object sender, EventArgs e)
        {
            // Reacts only to maximizing: each child that is not minimized is maximized too, and
            // nothing happens on restore or minimize.
            if (this.WindowState == FormWindowState.Maximized)
            {
                // 자식 폼을 최대화시킬 때 하단 Status Bar에 가리지 않도록 예외처리.
                foreach (Form childForm in this.MdiChildren)
                {
                    if (childForm.WindowState != FormWindowState.Minimized)
                    {
                        childForm.WindowState = this.WindowState;
                    }
                }
            }
        }
        #endregion

        private void timCheckConn_Tick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// True only when a client exists and reports IsAlive; most server calls in this form check
        /// it first.
        /// </summary>
        public static Boolean isValidStompClient()
        {
            if ((_stompClient == null) ||
                (!_stompClient.IsAlive))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Does nothing while a live client exists. Otherwise it shows the modal login form, whose
        /// SEND_StompObjectToCaller event delivers the new client to RECV_StompClientObject before
        /// ShowDialog returns.
        /// </summary>
        public void ProcessTalvafenLogin()
        {
            // 라씨 서버 로그인 확인 및 처리.
            if (isValidStompClient())
            {
                return;
            }

            _log.Info("라씨 서버 로그인 수행"); 
            
            LoginTalvafenForm loginTalvafenForm = null;
            if (loginTalvafenForm == null)
            {
                loginTalvafenForm = new LoginTalvafenForm();
            }

            // 라씨 로그인 폼이 열려 있는지 체크.
            if (Check_Form_NEW_IsOpend(loginTalvafenForm.Name))
            {
                return;
            }

            loginTalvafenForm.StartPosition = FormStartPosition.CenterParent;
            loginTalvafenForm.SEND_StompObjectToCaller += new ToMainStompObjectHandler(this.RECV_StompClientObject);
            loginTalvafenForm.ShowDialog();
            loginTalvafenForm.Dispose();
        }

        /// <summary>
        /// The timer is stopped first so that the 10 s check does not run this path again. The flag
        /// and indicator are reset before Check_AutoTradingStatus, so that check stops any trading
        /// thread.
        /// </summary>
        public void ProcessTalvafenLogout()
        {
            // 라씨 서버 로그아웃 확인 및 처리.
            _log.Info("라씨 서버 로그아웃 수행");

            if (_talvafenTimer != null)
            {
                _talvafenTimer.Stop(); 
            }

            _isTalvafenLogin = false;

            // 라씨 서버 로그인 인디케이터 RED로 변경.
            Toggle_IndicatorTalvafen(false);
            // 자동매매 상태 변경
            Check_AutoTradingStatus();

            // 라씨 Stomp 클라이언트 종료
            if (isValidStompClient())
            {
                // Only a client that is still alive is disposed here.
                _stompClient.Dispose();
            }

            _usrOrderInfo.talvafenUserId = null;

            // Login Manage Form의 라씨 로그인 버튼 Toggle(로그인/로그아웃)
            if (_loginMgrForm != null)
            {
                _loginMgrForm.Toggle_TalvafenLogingButtonStatus(null);
            }

            _log.Debug("라씨 자동매매 서버 로그아웃 데이터 생성");
            QueryLocalTable.Insert_LogInOutData("라씨", Consts.Consts.LogInOut.LOG_OUT);

            Toggle_TalvafenLogInOutText(Consts.Consts.LogInOut.LOG_OUT);
            // Shown on every logout, including those triggered by the 10 s checker.
            MessageBoxEx.Show(this,"라씨 자동매매 서버에서 로그아웃 하였습니다.", "라씨 자동매매",
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// An already connected session only re-marks the login and informs the user. Otherwise a
        /// modal login form delivers the session through RECV_EBestSessionObject.
        /// </summary>
        public void ProcessEbestLogin()
        {
            // 이베스트 서버 로그인 확인 및 처리.
            if ((_xaSession != null) &&
                (_xaSession.IsConnected()))
            {
                _isSecLogin = true;

                // 이베스트 서버 로그인 인디케이터 Green으로 변경
                Toggle_IndicatorEbest(true);

                MessageBoxEx.Show(this,"이베스트 서버에 로그인한 상태입니다.", "라씨 자동매매", MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                return;
            }

            _log.Info("이베스트 서버 로그인 수행");

            LoginEBestForm loginEBestForm = new LoginEBestForm();
            loginEBestForm.ToMainEBestSessionObject += new ToMainEBestSessionObjectHandler(this.RECV_EBestSessionObject);

            loginEBestForm.StartPosition = FormStartPosition.CenterParent;
            loginEBestForm.ShowDialog();
            loginEBestForm.Dispose();
        }

        /// <summary>
        /// Stops the 1 s checker, clears the flag, turns the indicator red and re-checks
        /// auto-trading before tearing down the session itself.
        /// </summary>
        public void ProcessEbestLogout()
        {
            // 증권사 로그아웃 확인 및 처리.
            _log.Info("이베스트 서버 로그아웃 수행");

            if (_eBestTimer != null)
            {
                _eBestTimer.Stop();
            }

            _isSecLogin = false;

            // 증권사 로그인 인디케이터 RED로 변경.
            Toggle_IndicatorEbest(false);
            // 자동매매 상태 변경
            Check_AutoTradingStatus();

            // Login Manage Form의 이베스트 로그인 버튼 Toggle(로그인/로그아웃)
            if (_loginMgrForm != null)
            {
                _loginMgrForm.Toggle_EbestLogingButtonStatus(null);
            }

            // 이베스트 서버 로그아웃 처리
            try
            {
                // Stop thread.
                STOP_THREAD_AutoTrading();
                STOP_THREAD_StockPriceInfo();

                _log.Error("Disconnect eBest session.");

                if ((_xaSession != null) &&
                    (_xaSession.IsConnected()))
                {
                    // The server is disconnected only if the session still reports a connection.
                    _xaSession.DisconnectServer();
                }

                QueryLocalTable.Insert_LogInOutData("이베스트", Consts.Consts.LogInOut.LOG_OUT);

                _usrOrderInfo.secUserId = null;
                _usrOrderInfo.svrType = null;
                _usrOrderInfo.secUserId = null;
                _usrOrderInfo.selectedAccNo = null;
                _usrOrderInfo.selectedAccPw = null;

                // Lets the real-time view drop the cleared ids and account.
                if (_mngedStockForm != null)
                {
                    _mngedStockForm.SetUserAccountInfo(_usrOrderInfo);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception : {0}", ex.Message);
            }

            // Repeated outside the try so the account is cleared even if the block above threw.
            _usrOrderInfo.selectedAccNo = null;
            _usrOrderInfo.selectedAccPw = null;
        }

        /// <summary>
        /// Called from ProcessTalvafenMessage on a worker thread, so the dialog is shown through
        /// Invoke on the UI thread and the worker waits until it closes. Any answer other than Yes
        /// forces a shutdown.
        /// </summary>
        private void ProcessPriorConsent()
        {
            // 사전 동의 화면 처리
            if (!isValidStompClient())
            {
                // Shown instead of the consent dialog when the server connection is gone.
                MessageBoxEx.Show(this, "라씨 자동매매 서버 로그인 오류.", "라씨 자동매매",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            PriorConsentForm priorConsentForm = new PriorConsentForm(_stompClient);
            priorConsentForm.StartPosition = FormStartPosition.CenterParent;

            this.Invoke((MethodInvoker)delegate
            {
                // runs on UI thread
                // Display a Dialog Box.
                if (priorConsentForm.ShowDialog() != DialogResult.Yes)
                {
                    _isForcedTerminate = true;
                    Application.Exit();
                }
                priorConsentForm.Dispose();
            });
        }

        /// <summary>
        /// isValid true opens the free-trial offer and false the trial-ended notice; as with the
        /// consent dialog, any answer other than Yes forces a shutdown.
        /// </summary>
        private void ProcessFreeTrial(Boolean isValid)
        {
            // 무료체험 안내/신청 화면 처리
            if (!isValidStompClient())
            {
                MessageBoxEx.Show(this, "라씨 자동매매 서버 로그인 오류.", "라씨 자동매매",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            FreeTrialGuideForm freeTrialForm = new FreeTrialGuideForm(_stompClient, isValid);
            freeTrialForm.StartPosition = FormStartPosition.CenterParent;

            this.Invoke((MethodInvoker)delegate
            {
                // runs on UI thread
                // Display a Dialog Box.

                if (freeTrialForm.ShowDialog() != DialogResult.Yes)
                {
                    _isForcedTerminate = true;
                    Application.Exit();
                }
                freeTrialForm.Dispose();
            });
        }

        /// <summary>
        /// Opens the credential view as a maximized MDI child. Its events are wired to the same
        /// RECV callbacks as the startup logins, so logins made from it update this form the same
        /// way.
        /// </summary>
        private void 로그인ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // 인증정보관리 화면 호출.
            if ((_loginMgrForm == null) || _loginMgrForm.IsDisposed)
            {
                // Each view is created on first use and kept until it is closed, which is why
                // callbacks check these fields for null.
                _loginMgrForm = new LoginManageForm();
            }

            // 인증정보관리(LoginManageForm) MDI 폼이 열려 있는지 체크.
            if (Check_Form_MDI_IsOpend(_loginMgrForm.GetType()))
            {
                return;
            }

            // Reached only when the form was not already open, so handlers are added only when the
            // form is shown.
            _loginMgrForm.ToMainStompObject += new ToMainStompObjectHandler(this.RECV_StompClientObject);
            _loginMgrForm.ToMainEBestSessionObject += new ToMainEBestSessionObjectHandler(this.RECV_EBestSessionObject);

            _loginMgrForm.MdiParent = this;
            _loginMgrForm.WindowState = FormWindowState.Maximized;
            _loginMgrForm.Show();
        }

        /// <summary>
        /// The real-time view is built with the shared order info and reports the chosen account
        /// back through RECV_AccountInfoObject.
        /// </summary>
        private void 실시간현황ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_isForcedTerminate == true)
            {
                return;
            }

            // 실시간 현황 화면 호출.
            if ((_mngedStockForm == null) || _mngedStockForm.IsDisposed)
            {
                _mngedStockForm = new ManagedStockForm(_usrOrderInfo);
            }

            // 실시간 현황(실시간 현황) MDI 폼이 열려 있는지 체크.
            if (Check_Form_MDI_IsOpend(_mngedStockForm.GetType()))
            {
                return;
            }

            _mngedStockForm.ToMainAccInfoObject += new ToMainAccInfoObjectHandler(this.RECV_AccountInfoObject);

            _mngedStockForm.MdiParent = this;
            _mngedStockForm.WindowState = FormWindowState.Maximized;
            _mngedStockForm.Show(); 
        }

        /// <summary>
        /// Same create-or-activate pattern as the other views; RECV_OrderInfoObject refreshes this
        /// form when it is open.
        /// </summary>
        private void 주문체결내역ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_isForcedTerminate == true)
            {
                return;
            }

            // 주문/체결 내역 화면 호출.
            if ((_orderListForm == null) || _orderListForm.IsDisposed)
            {
                _orderListForm = new OrderListForm();
            }

            // 주문/체결 내역(주문체결내역) MDI 폼이 열려 있는지 체크.
            if (Check_Form_MDI_IsOpend(_orderListForm.GetType()))
            {
                return;
            }

            _orderListForm.MdiParent = this;
            _orderListForm.WindowState = FormWindowState.Maximized;
            _orderListForm.Show();            
        }

        /// <summary>
        /// The view gets the client that exists when it is created.
        /// </summary>
        private void 시그널발생내역ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_isForcedTerminate == true)
            {
                return;
            }

            // 시그널 발생 내역 화면 호출.
            if ((_sigListForm == null) || _sigListForm.IsDisposed)
            {
                _sigListForm = new SignalListForm(_stompClient);
            }

            // 시그널 발생 내역(시그널발생내역) MDI 폼이 열려 있는지 체크.
            if (Check_Form_MDI_IsOpend(_sigListForm.GetType()))
            {
                return;
            }

            _sigListForm.MdiParent = this;
            _sigListForm.WindowState = FormWindowState.Maximized;
            _sigListForm.Show();
        }

        /// <summary>
        /// Order settings need a live server connection; the dialog receives the current setting,
        /// which is null when none was received.
        /// </summary>
        private void 주문설정ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_isForcedTerminate == true)
            {
                return;
            }

            if (isValidStompClient() == false)
            {
                MessageBoxEx.Show("현재 라씨 자동매매 서버에서 로그아웃 상태입니다.", "라씨 자동매매",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // 주문 설정 화면 호출.
            OrderSettingForm os = new OrderSettingForm(MainForm._stompClient, MainForm._usrOrderInfo.orderSetting);
            os.StartPosition = FormStartPosition.Manual;
            // The settings dialog opens offset by 200 and 50 px from the currently active form
            // (the main form when none is active, as under Mono without a window manager).
            Point activeFormLocation = (ActiveForm ?? this).Location;
            os.Location = new Point(activeFormLocation.X + 200, activeFormLocation.Y + 50);
            os.ShowDialog();
            os.Dispose();
        }

        /// <summary>
        /// Like the signal list, the timeline is given the client that exists when it is created.
        /// </summary>
        private void 타임라인ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_isForcedTerminate == true)
            {
                return;
            }

            // 시그널 타임라인 화면 호출.
            if ((_sigTimelineForm == null) || _sigTimelineForm.IsDisposed)
            {
                _sigTimelineForm = new TimelineForm(_stompClient);
            }

            // 시그널 발생 내역(시그널타임라인) MDI 폼이 열려 있는지 체크.
            if (Check_Form_MDI_IsOpend(_sigTimelineForm.GetType()))
            {
                return;
            }

            _sigTimelineForm.MdiParent = this;
            _sigTimelineForm.WindowState = FormWindowState.Maximized;
            _sigTimelineForm.Show();
        }

        /// <summary>
        /// Opens the manual with the system's default handler. A Win32Exception is shown only for
        /// the single error code tested below; other Win32 errors are ignored, and any other
        /// exception is logged and shown.
        /// </summary>
        private void 사용설명서ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start("https://docs.google.com/document/d/DOCUMENT_ID/edit?usp=sharing");
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                if (ex.ErrorCode == -2147467259)
                {
                    _log.ErrorFormat("Win32Exception : {0}", ex.Message);
                    MessageBoxEx.Show(this, ex.Message);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception : {0}", ex.Message);
                MessageBoxEx.Show(this, ex.Message);
            }
        }

        /// <summary>
        /// The FAQ item is hidden in the designer; its handler follows the same error handling as
        /// the manual item.
        /// </summary>
        private void faqToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start("http://help.example/");
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                if (ex.ErrorCode == -2147467259)
                {
                    _log.ErrorFormat("Win32Exception : {0}", ex.Message);
                    MessageBoxEx.Show(this, ex.Message);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception : {0}", ex.Message);
                MessageBoxEx.Show(this, ex.Message);
            }
        }

        /// <summary>
        /// Same create-or-activate pattern; the page is built with the shared order info.
        /// </summary>
        private void 마이페이지ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_isForcedTerminate == true)
            {
                return;
            }
            // 마이 페이지 화면 호출.
            if ((_myPageForm == null) || _myPageForm.IsDisposed)
            {
                _myPageForm = new MyPageForm(_usrOrderInfo);
            }

            // 마이 페이지 MDI 폼이 열려 있는지 체크.
            if (Check_Form_MDI_IsOpend(_myPageForm.GetType()))
            {
                return;
            }

            _myPageForm.MdiParent = this;
            _myPageForm.WindowState = FormWindowState.Maximized;
            _myPageForm.Show();    
        }

        /// <summary>
        /// Checks run in order, and the first failure stops with a message: order settings exist,
        /// today equals orderSetting.lastBizDate (yyyyMMdd), the time is not after 16:30:00, the
        /// brokerage is connected, and an account is chosen.
        /// </summary>
        private void btnAutoTradeStart_Click(object sender, EventArgs e)
        {
            // Any running trading thread is stopped first, so pressing Start never leaves two
            // loops running.
            STOP_THREAD_AutoTrading();

            if (_usrOrderInfo.orderSetting == null)
            {
                String msg = "주문 설정 정보가 없어서 자동매매를 할 수 없습니다. [주문 설정] 화면으로 이동합니다.";
                MessageBoxEx.Show(this, msg, "라씨 자동매매");

                // With no settings, the settings dialog opens instead of starting.
                주문설정ToolStripMenuItem.PerformClick();
                return;
            }

            if (!DateTime.Now.ToString("yyyyMMdd").Equals(_usrOrderInfo.orderSetting.lastBizDate))
            {
                MessageBoxEx.Show(this, "당일은 개장일이 아닙니다. 영업일을 확인해 주세요.", "라씨 자동매매");
                return;
            }

            // 현재 시각와 16시 30분 비교.
            Int32 currTime = Convert.ToInt32(DateTime.Now.ToString("HHmmss"));
            Int32 confTime = 163000;
            if (currTime > confTime)
            {
                // Closes on its own after 5000 ms.
                AutoClosingMessageBox.Show(this, "당일 정규 장이 마감되었습니다.","라씨 자동매매",5000);
                return;
            }

            if ((_xaSession == null) || ((_xaSession.IsConnected()) == false))
            {
                MessageBoxEx.Show(this, "[로그인] 메뉴에서 증권사 로그인을 진행해주세요.", "라씨 자동매매");
                return;
            }

            if (String.IsNullOrEmpty(_usrOrderInfo.selectedAccNo))
            {
                MessageBoxEx.Show(this, "[실시간 현황] 메뉴에서 계좌 비밀번호를 확인해주세요.", "라씨 자동매매");
                return;
            }

            Toggle_AutoTradingButtonStatus("자동매매 시작");

            // The flag is set before the thread starts, so its loop condition is already true when
            // it is first read.
            _start_autoTrading = true;
            _th_autoTrading = new System.Threading.Thread(Process_AutoTrading);
            _th_autoTrading.IsBackground = true;
            _th_autoTrading.Start();

            // Records the start locally; STOP_THREAD_AutoTrading writes the matching "N" only when
            // it stops a live thread.
            QueryLocalTable.Insert_AutoTradingData("Y");
        }

        private void btnAutoTradeStop_Click(object sender, EventArgs e)
        {
            // Stops the loop and puts the buttons back in the stopped state, with Start enabled.
            STOP_THREAD_AutoTrading();
            Toggle_AutoTradingButtonStatus("자동매매 중지");
        }

        private void 종료ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Close goes through MainForm_FormClosing, so the user is asked to confirm unless a
            // forced terminate is pending.
            this.Close();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A forced shutdown closes without asking.
            if (_isForcedTerminate == true)
            {
                e.Cancel = false;
                return;
            }

            // Any answer other than Yes cancels the close.
            if (MessageBoxEx.Show(this,Resources.TerminateConfirmMsg, "확인", MessageBoxButtons.YesNo,
                MessageBoxIcon.Question) != DialogResult.Yes)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Teardown order: timers first so no more ticks are queued, then both loops, then the
        /// server client and the brokerage session with their log-out rows, the program-stop row,
        /// and finally Application.Exit.
        /// </summary>
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // Stop timer.
                _talvafenTimer.Stop();
                _eBestTimer.Stop();
                _scrollTimer.Stop();

                // Stop thread.
                STOP_THREAD_AutoTrading();
                STOP_THREAD_StockPriceInfo();

                // 라씨 서버 로그아웃
                if (isValidStompClient())
                {
                    _stompClient.Dispose();
                    QueryLocalTable.Insert_LogInOutData("라씨", Consts.Consts.LogInOut.LOG_OUT);
                }

                // The brokerage log-out row is written whenever a session object exists, even if
                // it is no longer connected.
                if (_xaSession != null)
                {
                    QueryLocalTable.Insert_LogInOutData("이베스트", Consts.Consts.LogInOut.LOG_OUT);
                    _xaSession.Logout();
                    _xaSession.DisconnectServer();
                    _xaSession = null;
                }

                QueryLocalTable.Insert_ProgramStartStop(Consts.Consts.LogInOut.LOG_OUT);

                Application.Exit();
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception : {0}", ex.Message);
            }
        }


        #region 서버 연결 확인 처리 기능 Method.
        private void STOP_THREAD_AutoTrading()
        {
            // The flag is cleared first; a live thread is then aborted and the stop is recorded as
            // "N".
            _start_autoTrading = false;
            if ((_th_autoTrading != null) && (_th_autoTrading.IsAlive))
            {
                _th_autoTrading.Abort();
                QueryLocalTable.Insert_AutoTradingData("N");
            }
        }

        private void STOP_THREAD_StockPriceInfo()
        {
            // Same as for trading, without a local record.
            _start_stockPriceInfo = false;
            if ((_th_stockPriceInfo != null) && (_th_stockPriceInfo.IsAlive))
            {
                _th_stockPriceInfo.Abort();
            }
        }

        /// <summary>
        /// 라씨 서버 확인 Timer - 별도의 Thread에서 UI를 Update하기 위한 메서드.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TalvafenServerTimer(object sender, System.Timers.ElapsedEventArgs e)
        {
            // 라씨 서버 상태 체크 - UI Update
            BeginInvoke(new TimerEventFiredDelegate(Call_TalvafenServerChecker));
        }

        /// <summary>
        /// 별도의 Thread에서 UI를 Update하기 위한 메서드.
        /// </summary>
        private delegate void TimerEventFiredDelegate();

        /// <summary>
        /// 라씨 서버 확인 기능 수행.
        /// </summary>
        private void Call_TalvafenServerChecker()
        {
            // Runs on the UI thread every 10 s while logged in.
            try
            {
                // 라씨 서버 상태 체크.
                if (!isValidStompClient())
                {
                    // 라씨 서버에서 logout 되었으면 처리.
                    _log.Info("[Call_TalvafenServerChecker] 라씨 서버 로그아웃 수행");
                    // ProcessTalvafenLogout stops this timer, so this branch runs at most once per
                    // login.
                    ProcessTalvafenLogout();

                    // 자동 로그인 기능 사용 여부 체크.
                    String autoLoginYn = Settings.Default.isTalvafenAutoLogIn;
                    // Auto-login runs only when the saved setting is exactly "Y".
                    if ("Y".Equals(autoLoginYn))
                    {
                        // 자동 로그인 수행.
                        _log.Info("[Call_TalvafenServerChecker] 라씨 서버 자동 로그인 수행");

                        // Waits one second on the UI thread before showing the login dialog again.
                        System.Threading.Thread.Sleep(1000);
                        ProcessTalvafenLogin();
                    }
                }
                else
                {
                    // A live client restores the flag and the green indicator, for example after
                    // btnUsingSig cleared the flag.
                    if (_stompClient.IsAlive)
                    {
                        _isTalvafenLogin = true;

                        // 라씨 서버 로그인 인디케이터 Green으로 변경
                        Toggle_IndicatorTalvafen(true);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception : {0}", ex.Message);
                // After any exception the checker stops for good until the next successful login
                // restarts it.
                _talvafenTimer.Stop();
                MessageBoxEx.Show(this, ex.Message, "라씨 자동매매",
                    MessageBoxButtons.OK);
            }
        }


        /// <summary>
        /// 별도의 Thread에서 UI를 Update하기 위한 메서드.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EBestRealServerTimer(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Hands the brokerage check to the UI thread, which is where the query object and the
            // counter are used.
            BeginInvoke(new TimerEventFiredDelegate(Call_EBestRealServerTimer));
        }

        /// <summary>
        /// 이베스트 서버 확인 기능 수행. 서버 시각(t0167)을 요청하고, 연결 끊김이 3회 연속 확인되면 로그아웃한다.
        /// </summary>
        private void Call_EBestRealServerTimer()
        {
            // Three failed checks in a row trigger logout: the first logs 1 and the count becomes
            // 1, the second makes it 2, the third reaches 3, resets it to 0 and calls
            // ProcessEbestLogout. A connected check in between resets the count to 0.
            try
            {
                if ((_xaSession == null) || (!_xaSession.IsConnected()))
                {
                    _log.ErrorFormat("[Call_EBestRealServerTimer] 이베스트 서버 연결 끊김. 횟수 : [{0}]", _secCheckCount + 1);
                    if (++_secCheckCount >= 3)
                    {
                        _secCheckCount = 0;
                        ProcessEbestLogout();
                    }
                    return;
                }
                _secCheckCount = 0;

                // Only the request is locked; the reply arrives later through ReceiveData.
                lock (_LOCK_XA_OBJ)
                {
                    _xq_timer.Request(false);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception : {0}", ex.Message);
            }
        }

        /// <summary>
        /// Raised by the query object; only t0167 replies are handled, and any other code is
        /// ignored.
        /// </summary>
        private void XaQuery_ReceiveData(String szTrCode)
        {
            if (szTrCode == "t0167")
            {
                process_t0167();
            }
        }

        /// <summary>
        /// 서버 시각(t0167) 수신 - 이베스트 서버 시각을 저장하고 표시한다.
        /// </summary>
        private void process_t0167()
        {
            // Joins the dt field (yyyyMMdd) with the first six characters of time (HHmmss), so a
            // time of "093015" followed by extra digits parses to 09:30:15 on that date. A shorter
            // or malformed value throws and is only logged.
            try
            {
                String dt = _xq_timer.GetFieldData("t0167OutBlock", "dt", 0);
                String time = _xq_timer.GetFieldData("t0167OutBlock", "time", 0);
                _secRealDateTime = DateTime.ParseExact(dt + time.Substring(0, 6), "yyyyMMddHHmmss", null);

                // Updates the time label right away instead of waiting for the next price update.
                SetControlText(lblSecTime, _secRealDateTime.ToString("yyyy/MM/dd HH:mm"), Control.DefaultBackColor);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception : {0}", ex.Message);
            }
        }

        #endregion

        #region 스크롤 기능 관련 메서드.
        /// <summary>
        /// Moves the scroll step to the UI thread because lblScrollText is a control.
        /// </summary>
        private void ScrollTextTimer(object sender, System.Timers.ElapsedEventArgs e)
        {
            // 증권사 이벤트 수신 화면 처리 - UI Update
            BeginInvoke(new TimerEventFiredDelegate(Call_ScrollTextTimer));
        }

        private void Call_ScrollTextTimer()
        {
            // The hint text is set only while the brokerage is not connected.
            if ((_xaSession == null) || (!_xaSession.IsConnected()))
            {
                lblScrollText.Text = "증권사 로그인을 하시면 시세 관련 정보를 보실 수 있습니다.";
            }

            // With Panel1 902 px wide and a label 125 px wide, X starts at 902 and after 147 ticks
            // reaches -127, which is past -125, so it wraps back to 902.
            _ptScrollText.X -= 7;
            if (_ptScrollText.X < -lblScrollText.Width)
            {
                _ptScrollText.X = splitContainer1.Panel1.Width;
            }
            lblScrollText.Location = _ptScrollText;
        }
        #endregion

        #region 자동매매 기능 관련 메서드.
        /// <summary>
        /// Waits 1 s, then alternates one pass over pending signals with a 10 s sleep. It ends when
        /// the flag is seen cleared after a sleep, or when the thread is aborted, which is also
        /// caught and logged here.
        /// </summary>
        public void Process_AutoTrading()
        {
            try
            {
                // 초기 1초 딜레이
                System.Threading.Thread.Sleep(1000);

                while (_start_autoTrading)
                {
                    _log.Debug("##### 자동매매 처리 함수 호출 #####");
                    Thread_AutoTrading();

                    // Thread Sleep (10초) - 지정된 시간만큼 Thread Sleep 시켜 Context Switching.
                    System.Threading.Thread.Sleep(10000);
                    _log.Debug("##### 자동매매 처리 함수 호출 - Thread.Sleep 종료 #####");
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Process_AutoTrading Exception : {0}", e.Message);
            }
        }

        /// <summary>
        /// Signals read from the local table are filtered again, and only those that are targets,
        /// not processed and not in error are acted on. tradeFlag "B" buys, "S" sells, and any
        /// other value is skipped.
        /// </summary>
        private void Thread_AutoTrading()
        {
            // 자동매매를 위해서 아직 처리되지 않은 시그널의 리스트를 가져온다.
            List<SignalInfo> listOfSignalIssue = QueryLocalTable.Select_SIGNAL_ISSUE_Today(true, true);
            if ((listOfSignalIssue == null) || (listOfSignalIssue.Count < 1))
            {
                _log.Debug("발생 시그널(신호) 리스트 없음.");
                return;
            }

            foreach (SignalInfo sigInfo in listOfSignalIssue)
            {
                if ((sigInfo.isTarget) && (!sigInfo.isProcessed) && (!sigInfo.isError))
                {
                    // Both sides are strings, so == compares their contents.
                    if ("B" == sigInfo.tradeFlag)
                    {
                        DO_AutoTrading_BUY(_usrOrderInfo, sigInfo);
                    }
                    else if ("S" == sigInfo.tradeFlag)
                    {
                        DO_AutoTrading_SELL(_usrOrderInfo, sigInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Each signal's failure is logged and does not stop the remaining signals.
        /// </summary>
        private void DO_AutoTrading_BUY(UserOrderInfo usrOrderInfo, SignalInfo sigInfo)
        {
            // 자동 매수 주문 처리.
            try
            {
                // Runs synchronously on the trading thread; the buy result comes back through
                // RECV_OrderInfoObject.
                BuyStock bs = new BuyStock(usrOrderInfo, sigInfo);
                bs.SEND_OrderInfoToMain += new ToMainOrderInfoObjectHandler(this.RECV_OrderInfoObject);

                bs.Do_Buy_Stock();
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("DO_AutoTrading_BUY Exception : {0}", ex.Message);
            }
        }

        private void DO_AutoTrading_SELL(UserOrderInfo usrOrderInfo, SignalInfo sigInfo)
        {
            // 자동 매도 주문 처리.
            try
            {
                // A sell needs a matching holding in the local table (same product code and stock
                // code).
                ManagedStock msInfo = SearchUserStockBalance(sigInfo.prodCode, sigInfo.stockCode);
                if (msInfo == null)
                {
                    String dataDesc = String.Format("보유중인 종목이 아님. Stock : {0}/{1}", sigInfo.stockCode, sigInfo.stockName);
                    _log.InfoFormat(dataDesc);

                    // 종목이 Local DB를 확인하여 없을 경우에는 매도 시그널 처리 완료.
                    sigInfo.isTarget = false;
                    sigInfo.isProcessed = true;
                    sigInfo.isError = true;
                    sigInfo.dataDesc = dataDesc;
                    QueryLocalTable.Update_SIGNAL_ISSUE(sigInfo);

                    // 주문 내역에 보유안함 표시.
                    OrderInfo orderInfo = QueryLocalTable.CopySignalInfo(sigInfo);
                    // A matching order row with status "C" and the same description records that
                    // no sell was placed.
                    orderInfo.orderDate = DateTime.Now.ToString("yyyyMMddHHmmss");
                    orderInfo.orderStat = "C";
                    orderInfo.dataDesc = dataDesc;
                    QueryLocalTable.Merge_USER_ORDER_INFO(orderInfo);

                    return;
                }

                SellStock ss = new SellStock(usrOrderInfo, sigInfo);
                ss.SEND_OrderInfoToMain += new ToMainOrderInfoObjectHandler(this.RECV_OrderInfoObject);
                // The found holding is passed to the sell, and its result also arrives through
                // RECV_OrderInfoObject.
                ss.Do_Sell_Stock(msInfo);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("DO_AutoTrading_SELL Exception : {0}", ex.Message);
            }
        }

        /// <summary>
        /// 로컬 DB에서 매도 대상 시그널에 포함된 종목이 있는지 체크한다.
        /// </summary>
        /// <param name="pProdCode"></param>
        /// <param name="pStockCode"></param>
        /// <returns></returns>
        private ManagedStock SearchUserStockBalance(String pProdCode, String pStockCode)
        {
            // Scans the local holdings linearly and returns the first row whose product code and
            // stock code both match, or null when none does.
            ManagedStock userStock = null;

            List<ManagedStock> userBalance = QueryLocalTable.Select_USER_MANAGED_STOCK(null);

            foreach (ManagedStock ub in userBalance)
            {
                if ((pProdCode.Equals(ub.prodCode)) &&
                    (pStockCode.Equals(ub.stockCode)))
                {
                    userStock = ub;
                    break;
                }
            }

            return userStock;
        }
        #endregion

        #region 종목 현재가 정보 관련 메서드
        /// <summary>
        /// Repeats a price update each second after a 1 s start delay; the loop ends when
        /// Thread_StockPriceInfo clears the flag on a lost connection or when the thread is
        /// aborted.
        /// </summary>
        public void Process_StockPriceInfo()
        {
            try
            {
                // 초기 1초 딜레이
                System.Threading.Thread.Sleep(1000);

                while (_start_stockPriceInfo)
                {
                    _log.Debug("##### 종목 가격 정보 처리 - 시작 #####");
                    Thread_StockPriceInfo();

                    // Thread Sleep (1초) - 지정된 시간만큼 Thread Sleep 시켜 Context Switching.
                    System.Threading.Thread.Sleep(1000);
                    _log.Debug("##### 종목 가격 정보 처리 - 종료 #####");
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Process_StockPriceInfo Exception : {0}", e.Message);
            }
        }

        private void Thread_StockPriceInfo()
        {
            // On a lost session the flag is cleared, so the loop exits after its next sleep; a new
            // brokerage login starts a fresh thread.
            if ((_xaSession == null) || (_xaSession.IsConnected() == false))
            {
                _start_stockPriceInfo = false;
                _log.Error("##### [Thread_StockPriceInfo] 종목 가격 정보 처리 Thread. XASession is disconnected. #####");
                return;
            }

            try
            {
                // A new DisplayStockPrice is built on each pass and reports back through
                // RECV_StockPriceInfo.
                DisplayStockPrice ds = new DisplayStockPrice();
                ds.SEND_StockPriceInfoToMain += new ToMainStockPriceInfoHandler(this.RECV_StockPriceInfo);

                ds.DO_DisplayStockPrice();
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Thread_StockPriceInfo Exception : {0}", e.Message);
            }
        }
        #endregion

        #region 다른 스레드에서는 Control에 직접 쓸 수 없기 때문에 안전한 쓰레드 호출을 위한 메서드.
        /// <summary>
        /// Delegate matching SetControlText so the call can be marshalled with Control.Invoke.
        /// </summary>
        private delegate void DelegSetControlText(Control ctl, string text, Color color);

        /// <summary>
        /// Off the UI thread it calls itself again through Invoke, which blocks the caller until
        /// done; on the UI thread InvokeRequired is false, so text and colour are set directly.
        /// </summary>
        private void SetControlText(Control ctl, string text, Color color)
        {
            if (ctl.InvokeRequired)
            {
                ctl.Invoke(new DelegSetControlText(SetControlText), new object[] { ctl, text, color });
            }
            else
            {
                ctl.Text = text;
                ctl.BackColor = color;
            }
        }

        #endregion

    }
}
