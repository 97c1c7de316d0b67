/*
 * Takes an ID, a password, a certificate password and a server choice, then starts an asynchronous
 * xingAPI login. A fresh XASession is connected to the address and port held in Settings, and its
 * Login event is subscribed. The request is sent with the button disabled. The result arrives on
 * another thread and is posted to the UI thread, where Process_Login runs. On code "0000" it hands
 * the session, ID and server type to ToMainEBestSessionObject and closes with OK. Any other code
 * disconnects, re-enables the button and keeps the form open.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

using log4net;
using CybeRex.Properties;
using XA_SESSIONLib;

namespace CybeRex.Forms
{
    /// <summary>
    /// 이베스트(xingAPI) 로그인 화면. 로그인에 성공하면 XASession 객체를 ToMainEBestSessionObject로 넘기고 닫힌다.
    /// </summary>
    public partial class LoginEBestForm : Form
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public event ToMainEBestSessionObjectHandler ToMainEBestSessionObject;

        // 로그인 요청 중인 세션 정보
        private XASession _xaSession = null;
        /// <summary>
        /// Captured at click time, so the callback reports the ID and server that were actually
        /// requested, even if the radio buttons change while the login is pending.
        /// </summary>
        private String _secUserId = String.Empty;
        private int _serverType = (int)XA_SERVER_TYPE.XA_SIMUL_SERVER;

        public LoginEBestForm()
        {
            InitializeComponent();
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            String userId = txtUserId.Text.Trim();
            String userPw = txtUserPw.Text;

            // Only the ID (trimmed) and the password (not trimmed) are required. The certificate
            // password is passed exactly as typed, even when empty.
            if (String.IsNullOrEmpty(userId) || String.IsNullOrEmpty(userPw))
            {
                MessageBox.Show(this, "아이디와 비밀번호를 입력해 주세요.", "이베스트 로그인", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }

            _secUserId = userId;
            // The designer checks rdoSimulServer by default, so the simulated server is used
            // unless the user picks the real one.
            _serverType = rdoRealServer.Checked ? (int)XA_SERVER_TYPE.XA_REAL_SERVER : (int)XA_SERVER_TYPE.XA_SIMUL_SERVER;

            try
            {
                // Each click creates a new session. A failed ConnectServer returns before any
                // handler is attached and before _xaSession is replaced.
                XASession session = new XASessionClass();

                // 이베스트 서버 접속.
                if (!session.ConnectServer(Settings.Default.EBestServerAddress, Settings.Default.EBestServerPort))
                {
                    String errMsg = session.GetErrorMessage(session.GetLastError());
                    _log.ErrorFormat("[LoginEBestForm] 이베스트 서버 접속 실패 : {0}", errMsg);
                    MessageBox.Show(this, errMsg, "이베스트 로그인", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Login 이벤트는 다른 Thread에서 수신되므로 BeginInvoke로 화면 Thread에서 처리한다.
                // (Handler는 제거하지 않음 - Mono에서 Event Provider의 remove 처리가 불안정함)
                ((_IXASessionEvents_Event)session).Login += new _IXASessionEvents_LoginEventHandler(XaSession_Login);
                // Stored before Login is called, because Process_Login needs it both to pass on
                // after success and to disconnect after failure.
                _xaSession = session;

                // Disabling the button blocks a second request while one is pending. The
                // failed-request path, the exception path and the failed-callback path all
                // re-enable it.
                btnLogin.Enabled = false;
                // A true return only means the request was accepted. The real result arrives later
                // through XaSession_Login.
                if (!session.Login(userId, userPw, txtCertPw.Text, _serverType, false))
                {
                    btnLogin.Enabled = true;
                    String errMsg = session.GetErrorMessage(session.GetLastError());
                    _log.ErrorFormat("[LoginEBestForm] 이베스트 로그인 요청 실패 : {0}", errMsg);
                    session.DisconnectServer();
                    MessageBox.Show(this, errMsg, "이베스트 로그인", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                btnLogin.Enabled = true;
                _log.ErrorFormat("Exception : {0}", ex.Message);
                MessageBox.Show(this, ex.Message, "이베스트 로그인", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void XaSession_Login(String szCode, String szMsg)
        {
            // BeginInvoke returns at once without blocking the event thread. Process_Login then
            // runs on the form's UI thread, where touching controls and calling Close is allowed.
            BeginInvoke((MethodInvoker)delegate
            {
                Process_Login(szCode, szMsg);
            });
        }

        /// <summary>
        /// 로그인 결과 처리. "0000"이면 세션을 메인 화면으로 넘기고 닫으며, 그 외에는 증권사 메시지를 보여주고 화면을 유지한다.
        /// </summary>
        private void Process_Login(String szCode, String szMsg)
        {
            _log.InfoFormat("[LoginEBestForm] 이베스트 로그인 결과 : [{0}] {1}", szCode, szMsg);

            // The code string must match exactly. A null or any other code takes the failure path.
            if ("0000".Equals(szCode))
            {
                if (ToMainEBestSessionObject != null)
                {
                    // On success the session is not disconnected here. The subscriber receives it
                    // as a live connection.
                    ToMainEBestSessionObject(_xaSession, _secUserId, _serverType);
                }

                DialogResult = DialogResult.OK;
                Close();
                return;
            }

            // 로그인 실패 - 접속 해제 후 화면 유지.
            if (_xaSession != null)
            {
                _xaSession.DisconnectServer();
            }
            btnLogin.Enabled = true;
            MessageBox.Show(this, szMsg, "이베스트 로그인", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
