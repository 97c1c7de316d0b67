/*
 * Shown inside MainForm as an MDI child, this form displays login status for two servers and
 * switches each between login and logout. On Load it reads MainForm's static login flags and user
 * info. Each button checks its recorded ID: if one is set, it calls MainForm's logout method for
 * that server. Otherwise it opens the matching login dialog modally and relays the dialog's result
 * through this form's own events to the main form. The button handlers never update the labels
 * themselves; the status changes only when a caller invokes the public Toggle methods.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using log4net;
using StompHelper;
using XA_SESSIONLib;

namespace CybeRex.Forms
{
    /// <summary>
    /// 인증정보관리 화면 (MDI). 라씨 서버와 이베스트 서버의 로그인 상태를 보여주고 각각 로그인/로그아웃한다.
    /// 로그인 결과는 ToMainStompObject, ToMainEBestSessionObject 이벤트로 메인 화면에 전달한다.
    /// </summary>
    public class LoginManageForm : Form
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public event ToMainStompObjectHandler ToMainStompObject;
        public event ToMainEBestSessionObjectHandler ToMainEBestSessionObject;

        // 로그인한 ID (null : 로그아웃 상태)
        private String _talvafenUserId = null;
        /// <summary>
        /// These two fields decide whether each button logs in or logs out. They change only
        /// through the Toggle methods, which keep them in step with the labels.
        /// </summary>
        private String _ebestUserId = null;

        public LoginManageForm()
        {
            InitializeComponent();
        }

        private void LoginManageForm_Load(object sender, EventArgs e)
        {
            // 화면을 열 때 현재 로그인 상태 표시.
            Toggle_TalvafenLogingButtonStatus(MainForm._isTalvafenLogin ? MainForm._usrOrderInfo.talvafenUserId : null);
            // The stored user ID is passed only when the matching MainForm flag is true. Otherwise
            // null is passed, so a leftover ID is never shown as logged in.
            Toggle_EbestLogingButtonStatus(MainForm._isSecLogin ? MainForm._usrOrderInfo.secUserId : null);
        }

        /// <summary>
        /// 라씨 서버 로그인 상태 및 버튼 Toggle (pUserId가 null이면 로그아웃 상태)
        /// </summary>
        /// <param name="pUserId"></param>
        public void Toggle_TalvafenLogingButtonStatus(String pUserId)
        {
            _talvafenUserId = pUserId;
            ShowLoginStatus(lblTalvafenStatus, btnTalvafenLogin, pUserId);
        }

        /// <summary>
        /// 이베스트 서버 로그인 상태 및 버튼 Toggle (pUserId가 null이면 로그아웃 상태)
        /// </summary>
        /// <param name="pUserId"></param>
        public void Toggle_EbestLogingButtonStatus(String pUserId)
        {
            _ebestUserId = pUserId;
            ShowLoginStatus(lblEbestStatus, btnEbestLogin, pUserId);
        }

        /// <summary>
        /// 로그인 상태 표시 및 버튼 Toggle (pUserId가 null이면 로그아웃 상태)
        /// </summary>
        private static void ShowLoginStatus(Label pStatusLabel, Button pLoginButton, String pUserId)
        {
            // Only null counts as logged out. An empty string would display as logged in, with an
            // empty ID.
            if (pUserId != null)
            {
                pStatusLabel.Text = String.Format("로그인 상태 (ID : {0})", pUserId);
                pStatusLabel.ForeColor = Color.Blue;
                pLoginButton.Text = "로그아웃";
            }
            else
            {
                pStatusLabel.Text = "로그아웃 상태";
                pStatusLabel.ForeColor = Color.Red;
                pLoginButton.Text = "로그인";
            }
        }

        private void btnTalvafenLogin_Click(object sender, EventArgs e)
        {
            // The logout branch casts MdiParent to MainForm, so this form must be opened as an MDI
            // child of MainForm. The field is left as it is until the main form calls
            // Toggle_TalvafenLogingButtonStatus.
            if (_talvafenUserId != null)
            {
                // 라씨 서버 로그아웃.
                _log.Info("[인증정보관리] 라씨 서버 로그아웃");
                ((MainForm)this.MdiParent).ProcessTalvafenLogout();
                return;
            }

            // 라씨 서버 로그인 화면 호출. 결과는 RECV_StompClientObject를 거쳐 메인 화면으로 전달.
            _log.Info("[인증정보관리] 라씨 서버 로그인");
            LoginTalvafenForm loginTalvafenForm = new LoginTalvafenForm();
            // The relay is subscribed before ShowDialog, because the login form raises its event
            // while the dialog is still open.
            loginTalvafenForm.SEND_StompObjectToCaller += new ToMainStompObjectHandler(this.RECV_StompClientObject);
            loginTalvafenForm.StartPosition = FormStartPosition.CenterParent;
            loginTalvafenForm.ShowDialog();
            // Disposed explicitly, because a form shown with ShowDialog is not disposed when it
            // closes.
            loginTalvafenForm.Dispose();
        }

        private void btnEbestLogin_Click(object sender, EventArgs e)
        {
            // Works like the other server's branch: logout goes through the MainForm cast, and the
            // status label waits for Toggle_EbestLogingButtonStatus.
            if (_ebestUserId != null)
            {
                // 이베스트 서버 로그아웃.
                _log.Info("[인증정보관리] 이베스트 서버 로그아웃");
                ((MainForm)this.MdiParent).ProcessEbestLogout();
                return;
            }

            // 이베스트 서버 로그인 화면 호출. 결과는 RECV_EBestSessionObject를 거쳐 메인 화면으로 전달.
            _log.Info("[인증정보관리] 이베스트 서버 로그인");
            LoginEBestForm loginEBestForm = new LoginEBestForm();
            loginEBestForm.ToMainEBestSessionObject += new ToMainEBestSessionObjectHandler(this.RECV_EBestSessionObject);
            loginEBestForm.StartPosition = FormStartPosition.CenterParent;
            loginEBestForm.ShowDialog();
            loginEBestForm.Dispose();
        }

        /// <summary>
        /// (callback 함수) 라씨 로그인 폼 ==> 인증정보관리 화면 ==> 메인 화면.
        /// </summary>
        private void RECV_StompClientObject(StompClient pStompClient, String pUserId)
        {
            // If nothing is subscribed, the STOMP client and ID are dropped without error.
            if (ToMainStompObject != null)
            {
                ToMainStompObject(pStompClient, pUserId);
            }
        }

        /// <summary>
        /// (callback 함수) 이베스트 로그인 폼 ==> 인증정보관리 화면 ==> 메인 화면.
        /// </summary>
        private void RECV_EBestSessionObject(XASession pXaSession, String pSecId, int pServerType)
        {
            // The same relay for the xingAPI session. The session, ID and server type are passed
            // on unchanged.
            if (ToMainEBestSessionObject != null)
            {
                ToMainEBestSessionObject(pXaSession, pSecId, pServerType);
            }
        }

        private GroupBox grpTalvafen;
        private Label lblTalvafenTitle;
        private Label lblTalvafenStatus;
        private Button btnTalvafenLogin;
        private GroupBox grpEbest;
        private Label lblEbestTitle;
        private Label lblEbestStatus;
        private Button btnEbestLogin;

        /// <summary>
        /// ControlBox is set to false below, so this MDI child has no window buttons to close it.
        /// Its status text starts as logged out until Load runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpTalvafen = new GroupBox();
            this.lblTalvafenTitle = new Label();
            this.lblTalvafenStatus = new Label();
            this.btnTalvafenLogin = new Button();
            this.grpEbest = new GroupBox();
            this.lblEbestTitle = new Label();
            this.lblEbestStatus = new Label();
            this.btnEbestLogin = new Button();
            this.grpTalvafen.SuspendLayout();
            this.grpEbest.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpTalvafen
            // 
            this.grpTalvafen.Controls.Add(this.lblTalvafenTitle);
            this.grpTalvafen.Controls.Add(this.lblTalvafenStatus);
            this.grpTalvafen.Controls.Add(this.btnTalvafenLogin);
            this.grpTalvafen.Location = new Point(20, 20);
            this.grpTalvafen.Name = "grpTalvafen";
            this.grpTalvafen.Size = new Size(480, 80);
            this.grpTalvafen.TabIndex = 0;
            this.grpTalvafen.TabStop = false;
            this.grpTalvafen.Text = "라씨 자동매매 서버";
            // 
            // lblTalvafenTitle
            // 
            this.lblTalvafenTitle.Location = new Point(16, 34);
            this.lblTalvafenTitle.Name = "lblTalvafenTitle";
            this.lblTalvafenTitle.Size = new Size(80, 20);
            this.lblTalvafenTitle.TabIndex = 0;
            this.lblTalvafenTitle.Text = "접속 상태 :";
            // 
            // lblTalvafenStatus
            // 
            this.lblTalvafenStatus.Location = new Point(100, 34);
            this.lblTalvafenStatus.Name = "lblTalvafenStatus";
            this.lblTalvafenStatus.Size = new Size(250, 20);
            this.lblTalvafenStatus.TabIndex = 1;
            this.lblTalvafenStatus.Text = "로그아웃 상태";
            // 
            // btnTalvafenLogin
            // 
            this.btnTalvafenLogin.Location = new Point(370, 28);
            this.btnTalvafenLogin.Name = "btnTalvafenLogin";
            this.btnTalvafenLogin.Size = new Size(90, 30);
            this.btnTalvafenLogin.TabIndex = 2;
            this.btnTalvafenLogin.Text = "로그인";
            this.btnTalvafenLogin.UseVisualStyleBackColor = true;
            this.btnTalvafenLogin.Click += new EventHandler(this.btnTalvafenLogin_Click);
            // 
            // grpEbest
            // 
            this.grpEbest.Controls.Add(this.lblEbestTitle);
            this.grpEbest.Controls.Add(this.lblEbestStatus);
            this.grpEbest.Controls.Add(this.btnEbestLogin);
            this.grpEbest.Location = new Point(20, 115);
            this.grpEbest.Name = "grpEbest";
            this.grpEbest.Size = new Size(480, 80);
            this.grpEbest.TabIndex = 1;
            this.grpEbest.TabStop = false;
            this.grpEbest.Text = "이베스트 증권 서버";
            // 
            // lblEbestTitle
            // 
            this.lblEbestTitle.Location = new Point(16, 34);
            this.lblEbestTitle.Name = "lblEbestTitle";
            this.lblEbestTitle.Size = new Size(80, 20);
            this.lblEbestTitle.TabIndex = 0;
            this.lblEbestTitle.Text = "접속 상태 :";
            // 
            // lblEbestStatus
            // 
            this.lblEbestStatus.Location = new Point(100, 34);
            this.lblEbestStatus.Name = "lblEbestStatus";
            this.lblEbestStatus.Size = new Size(250, 20);
            this.lblEbestStatus.TabIndex = 1;
            this.lblEbestStatus.Text = "로그아웃 상태";
            // 
            // btnEbestLogin
            // 
            this.btnEbestLogin.Location = new Point(370, 28);
            this.btnEbestLogin.Name = "btnEbestLogin";
            this.btnEbestLogin.Size = new Size(90, 30);
            this.btnEbestLogin.TabIndex = 2;
            this.btnEbestLogin.Text = "로그인";
            this.btnEbestLogin.UseVisualStyleBackColor = true;
            this.btnEbestLogin.Click += new EventHandler(this.btnEbestLogin_Click);
            // 
            // LoginManageForm
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(744, 562);
            this.ControlBox = false;
            this.Controls.Add(this.grpTalvafen);
            this.Controls.Add(this.grpEbest);
            this.Font = new Font("맑은 고딕", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(129)));
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "LoginManageForm";
            this.Text = "인증 정보 관리";
            this.Load += new EventHandler(this.LoginManageForm_Load);
            this.grpTalvafen.ResumeLayout(false);
            this.grpEbest.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
