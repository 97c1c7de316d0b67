/*
 * Login dialog for the STOMP server: Load fills the fields from saved settings when auto-login is
 * on, Shown then logs in at once, and otherwise the login button starts the same DoLogin path.
 * DoLogin connects a new StompClient with the user id and a SHA-256 hash of the password. On
 * success it may persist the credentials, hands the client and id to any subscriber of
 * SEND_StompObjectToCaller, and closes with OK. Unchecking auto-login wipes the saved credentials
 * immediately, while checking it only takes effect after a successful login.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using log4net;
using CybeRex.Consts;
using CybeRex.Functions;
using CybeRex.Properties;
using CybeRex.Utils;
using StompHelper;

namespace CybeRex.Forms
{
    /// <summary>
    /// 라씨 서버 로그인 화면. STOMP로 접속하여 CONNECTED를 받으면 StompClient를 호출한 화면에 넘기고 닫힌다.
    /// 자동 로그인을 사용하면 저장된 아이디/비밀번호로 화면이 열리자마자 로그인한다.
    /// </summary>
    public class LoginTalvafenForm : Form
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Raised only after a successful connect and before the form closes; this form keeps no
        /// reference to the client, so the subscriber takes it over.
        /// </summary>
        public event ToMainStompObjectHandler SEND_StompObjectToCaller;

        public LoginTalvafenForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs before Shown, so the fields and check box are filled by the time
        /// LoginTalvafenForm_Shown tests chkAutoLogin.Checked.
        /// </summary>
        private void LoginTalvafenForm_Load(object sender, EventArgs e)
        {
            // 자동 로그인 사용시 저장된 아이디/비밀번호 표시.
            if ("Y".Equals(Settings.Default.isTalvafenAutoLogIn))
            {
                txtUserId.Text = Settings.Default.TalvafenUserId;
                // An empty stored password is not decrypted, so the password box stays empty and
                // an automatic DoLogin stops at its empty-field warning.
                if (!String.IsNullOrEmpty(Settings.Default.TalvafenUserPw))
                {
                    txtUserPw.Text = Des3.Decrypt(Settings.Default.TalvafenUserPw);
                }
                // Setting Checked raises chkAutoLogin_CheckedChanged, but that handler acts only
                // when the box becomes unchecked, so nothing is cleared here.
                chkAutoLogin.Checked = true;
            }
        }

        /// <summary>
        /// Shown fires once after first display, so an auto-login warning or error box appears over
        /// a visible window.
        /// </summary>
        private void LoginTalvafenForm_Shown(object sender, EventArgs e)
        {
            // 자동 로그인 수행.
            if (chkAutoLogin.Checked)
            {
                _log.Info("[LoginTalvafenForm] 라씨 서버 자동 로그인");
                DoLogin();
            }
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            DoLogin();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel tells the caller that no client was handed over.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void chkAutoLogin_CheckedChanged(object sender, EventArgs e)
        {
            // 자동 로그인 해제시 저장된 로그인 정보 삭제. 사용 설정은 로그인 성공시 저장한다.
            if ((!chkAutoLogin.Checked) && ("Y".Equals(Settings.Default.isTalvafenAutoLogIn)))
            {
                // Only the saved values change; the text boxes keep what the user typed.
                Settings.Default.isTalvafenAutoLogIn = "N";
                Settings.Default.TalvafenUserId = String.Empty;
                Settings.Default.TalvafenUserPw = String.Empty;
                SaveSettings();
            }
        }

        /// <summary>
        /// 설정 저장. Mono는 기본값 그대로인 설정을 빈 값으로 저장하므로 모든 설정을 다시 넣은 뒤 저장한다.
        /// </summary>
        private static void SaveSettings()
        {
            foreach (SettingsProperty property in Settings.Default.Properties)
            {
                Settings.Default[property.Name] = Settings.Default[property.Name];
            }
            Settings.Default.Save();
        }

        /// <summary>
        /// 라씨 서버 로그인. 성공시 StompClient 전달 후 화면 종료, 실패시 메세지 표시 후 화면 유지.
        /// </summary>
        private void DoLogin()
        {
            // The id is trimmed but the password is taken as typed, so leading or trailing spaces
            // count as part of it.
            String userId = txtUserId.Text.Trim();
            String userPw = txtUserPw.Text;

            if (String.IsNullOrEmpty(userId) || String.IsNullOrEmpty(userPw))
            {
                MessageBox.Show(this, "아이디와 비밀번호를 입력해 주세요.", "라씨 자동매매",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // A new client is made for every attempt; when the connect fails or throws, the method
            // returns without passing it on.
            StompClient stompClient = new StompClient(Settings.Default.TalvafenServerUrl);
            try
            {
                this.Cursor = Cursors.WaitCursor;

                // The server receives the SHA-256 hash of the password, not the typed text;
                // LastError supplies the reason for the log.
                if (!stompClient.Connect(userId, EncrypFunctions.EncrypToSHA256(userPw)))
                {
                    _log.ErrorFormat("[LoginTalvafenForm] 라씨 서버 로그인 실패. ID : {0}, {1}", userId, stompClient.LastError);
                    MessageBox.Show(this, UserMsg.TP_USER_NOT_FOUND, "라씨 자동매매",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception : {0}", ex.Message);
                MessageBox.Show(this, UserMsg.TP_API_ERROR, "라씨 자동매매",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            finally
            {
                // Restores the cursor on every exit from the try: the failure return, the
                // exception return and the success path.
                this.Cursor = Cursors.Default;
            }

            _log.InfoFormat("[LoginTalvafenForm] 라씨 서버 로그인 성공. ID : {0}", userId);

            // 자동 로그인 정보 저장 (비밀번호는 Des3 암호화).
            if (chkAutoLogin.Checked)
            {
                // Saved only after a successful connect, so a rejected password is never stored;
                // it is kept Des3-encrypted and decrypted again in LoginTalvafenForm_Load.
                Settings.Default.isTalvafenAutoLogIn = "Y";
                Settings.Default.TalvafenUserId = userId;
                Settings.Default.TalvafenUserPw = Des3.Encrypt(userPw);
                SaveSettings();
            }

            // With no subscriber the connected client is not passed anywhere, yet the form still
            // closes with OK.
            if (SEND_StompObjectToCaller != null)
            {
                SEND_StompObjectToCaller(stompClient, userId);
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        #region LoginTalvafenForm.Designer.cs
        private IContainer components = null;

        private Label lblTitle;
        private Label lblUserId;
        private Label lblUserPw;
        private TextBox txtUserId;
        private TextBox txtUserPw;
        private CheckBox chkAutoLogin;
        private Button btnLogin;
        private Button btnCancel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblTitle = new Label();
            this.lblUserId = new Label();
            this.lblUserPw = new Label();
            this.txtUserId = new TextBox();
            this.txtUserPw = new TextBox();
            this.chkAutoLogin = new CheckBox();
            this.btnLogin = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new Font("맑은 고딕", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(129)));
            this.lblTitle.Location = new Point(20, 15);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(300, 25);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "라씨 자동매매 서버 로그인";
            // 
            // lblUserId
            // 
            this.lblUserId.Location = new Point(20, 55);
            this.lblUserId.Name = "lblUserId";
            this.lblUserId.Size = new Size(70, 23);
            this.lblUserId.TabIndex = 1;
            this.lblUserId.Text = "아이디";
            this.lblUserId.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtUserId
            // 
            this.txtUserId.Location = new Point(95, 55);
            this.txtUserId.MaxLength = 50;
            this.txtUserId.Name = "txtUserId";
            this.txtUserId.Size = new Size(220, 23);
            this.txtUserId.TabIndex = 2;
            // 
            // lblUserPw
            // 
            this.lblUserPw.Location = new Point(20, 90);
            this.lblUserPw.Name = "lblUserPw";
            this.lblUserPw.Size = new Size(70, 23);
            this.lblUserPw.TabIndex = 3;
            this.lblUserPw.Text = "비밀번호";
            this.lblUserPw.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtUserPw
            // 
            this.txtUserPw.Location = new Point(95, 90);
            this.txtUserPw.MaxLength = 50;
            this.txtUserPw.Name = "txtUserPw";
            this.txtUserPw.PasswordChar = '*';
            this.txtUserPw.Size = new Size(220, 23);
            this.txtUserPw.TabIndex = 4;
            // 
            // chkAutoLogin
            // 
            this.chkAutoLogin.Location = new Point(95, 122);
            this.chkAutoLogin.Name = "chkAutoLogin";
            this.chkAutoLogin.Size = new Size(150, 23);
            this.chkAutoLogin.TabIndex = 5;
            this.chkAutoLogin.Text = "자동 로그인";
            this.chkAutoLogin.CheckedChanged += new EventHandler(this.chkAutoLogin_CheckedChanged);
            // 
            // btnLogin
            // 
            this.btnLogin.Location = new Point(95, 158);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new Size(105, 30);
            this.btnLogin.TabIndex = 6;
            this.btnLogin.Text = "로그인";
            this.btnLogin.UseVisualStyleBackColor = true;
            this.btnLogin.Click += new EventHandler(this.btnLogin_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(210, 158);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(105, 30);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "취소";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // LoginTalvafenForm
            // 
            this.AcceptButton = this.btnLogin;
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(340, 205);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblUserId);
            this.Controls.Add(this.txtUserId);
            this.Controls.Add(this.lblUserPw);
            this.Controls.Add(this.txtUserPw);
            this.Controls.Add(this.chkAutoLogin);
            this.Controls.Add(this.btnLogin);
            this.Controls.Add(this.btnCancel);
            this.Font = new Font("맑은 고딕", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(129)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoginTalvafenForm";
            this.ShowInTaskbar = false;
            this.Text = "라씨 로그인";
            this.Load += new EventHandler(this.LoginTalvafenForm_Load);
            this.Shown += new EventHandler(this.LoginTalvafenForm_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
