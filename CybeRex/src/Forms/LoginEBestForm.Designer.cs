namespace CybeRex.Forms
{
    partial class LoginEBestForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblUserId = new System.Windows.Forms.Label();
            this.lblUserPw = new System.Windows.Forms.Label();
            this.lblCertPw = new System.Windows.Forms.Label();
            this.txtUserId = new System.Windows.Forms.TextBox();
            this.txtUserPw = new System.Windows.Forms.TextBox();
            this.txtCertPw = new System.Windows.Forms.TextBox();
            this.grpServerType = new System.Windows.Forms.GroupBox();
            this.rdoRealServer = new System.Windows.Forms.RadioButton();
            this.rdoSimulServer = new System.Windows.Forms.RadioButton();
            this.btnLogin = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpServerType.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblUserId
            // 
            this.lblUserId.AutoSize = true;
            this.lblUserId.Location = new System.Drawing.Point(24, 27);
            this.lblUserId.Name = "lblUserId";
            this.lblUserId.Size = new System.Drawing.Size(44, 17);
            this.lblUserId.TabIndex = 0;
            this.lblUserId.Text = "아이디";
            // 
            // lblUserPw
            // 
            this.lblUserPw.AutoSize = true;
            this.lblUserPw.Location = new System.Drawing.Point(24, 62);
            this.lblUserPw.Name = "lblUserPw";
            this.lblUserPw.Size = new System.Drawing.Size(56, 17);
            this.lblUserPw.TabIndex = 2;
            this.lblUserPw.Text = "비밀번호";
            // 
            // lblCertPw
            // 
            this.lblCertPw.AutoSize = true;
            this.lblCertPw.Location = new System.Drawing.Point(24, 97);
            this.lblCertPw.Name = "lblCertPw";
            this.lblCertPw.Size = new System.Drawing.Size(96, 17);
            this.lblCertPw.TabIndex = 4;
            this.lblCertPw.Text = "인증서 비밀번호";
            // 
            // txtUserId
            // 
            this.txtUserId.Location = new System.Drawing.Point(130, 24);
            this.txtUserId.Name = "txtUserId";
            this.txtUserId.Size = new System.Drawing.Size(170, 25);
            this.txtUserId.TabIndex = 1;
            // 
            // txtUserPw
            // 
            this.txtUserPw.Location = new System.Drawing.Point(130, 59);
            this.txtUserPw.Name = "txtUserPw";
            this.txtUserPw.PasswordChar = '*';
            this.txtUserPw.Size = new System.Drawing.Size(170, 25);
            this.txtUserPw.TabIndex = 3;
            // 
            // txtCertPw
            // 
            this.txtCertPw.Location = new System.Drawing.Point(130, 94);
            this.txtCertPw.Name = "txtCertPw";
            this.txtCertPw.PasswordChar = '*';
            this.txtCertPw.Size = new System.Drawing.Size(170, 25);
            this.txtCertPw.TabIndex = 5;
            // 
            // grpServerType
            // 
            this.grpServerType.Controls.Add(this.rdoRealServer);
            this.grpServerType.Controls.Add(this.rdoSimulServer);
            this.grpServerType.Location = new System.Drawing.Point(24, 130);
            this.grpServerType.Name = "grpServerType";
            this.grpServerType.Size = new System.Drawing.Size(276, 55);
            this.grpServerType.TabIndex = 6;
            this.grpServerType.TabStop = false;
            this.grpServerType.Text = "접속 서버";
            // 
            // rdoRealServer
            // 
            this.rdoRealServer.AutoSize = true;
            this.rdoRealServer.Location = new System.Drawing.Point(20, 22);
            this.rdoRealServer.Name = "rdoRealServer";
            this.rdoRealServer.Size = new System.Drawing.Size(65, 21);
            this.rdoRealServer.TabIndex = 0;
            this.rdoRealServer.Text = "실서버";
            this.rdoRealServer.UseVisualStyleBackColor = true;
            // 
            // rdoSimulServer
            // 
            this.rdoSimulServer.AutoSize = true;
            this.rdoSimulServer.Checked = true;
            this.rdoSimulServer.Location = new System.Drawing.Point(140, 22);
            this.rdoSimulServer.Name = "rdoSimulServer";
            this.rdoSimulServer.Size = new System.Drawing.Size(78, 21);
            this.rdoSimulServer.TabIndex = 1;
            this.rdoSimulServer.TabStop = true;
            this.rdoSimulServer.Text = "모의투자";
            this.rdoSimulServer.UseVisualStyleBackColor = true;
            // 
            // btnLogin
            // 
            this.btnLogin.Location = new System.Drawing.Point(70, 200);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(90, 30);
            this.btnLogin.TabIndex = 7;
            this.btnLogin.Text = "로그인";
            this.btnLogin.UseVisualStyleBackColor = true;
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(170, 200);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 30);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "취소";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // LoginEBestForm
            // 
            this.AcceptButton = this.btnLogin;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(326, 250);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnLogin);
            this.Controls.Add(this.grpServerType);
            this.Controls.Add(this.txtCertPw);
            this.Controls.Add(this.txtUserPw);
            this.Controls.Add(this.txtUserId);
            this.Controls.Add(this.lblCertPw);
            this.Controls.Add(this.lblUserPw);
            this.Controls.Add(this.lblUserId);
            this.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoginEBestForm";
            this.ShowInTaskbar = false;
            this.Text = "이베스트 로그인";
            this.grpServerType.ResumeLayout(false);
            this.grpServerType.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblUserId;
        private System.Windows.Forms.Label lblUserPw;
        private System.Windows.Forms.Label lblCertPw;
        private System.Windows.Forms.TextBox txtUserId;
        private System.Windows.Forms.TextBox txtUserPw;
        private System.Windows.Forms.TextBox txtCertPw;
        private System.Windows.Forms.GroupBox grpServerType;
        private System.Windows.Forms.RadioButton rdoRealServer;
        private System.Windows.Forms.RadioButton rdoSimulServer;
        private System.Windows.Forms.Button btnLogin;
        private System.Windows.Forms.Button btnCancel;
    }
}
