/*
 * Modal consent dialog. 동의 sends USR10_SD01 with no payload over STOMP and closes with Yes; every
 * other way of closing ends with No, which the notice text ties to exiting the program.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using log4net;
using CybeRex.Messages;
using StompHelper;

namespace CybeRex.Forms
{
    /// <summary>
    /// 자동매매 사전 이용 동의 화면. 동의하면 USR10_SD01을 전송하고 Yes, 동의하지 않으면 No를 돌려준다.
    /// </summary>
    public class PriorConsentForm : Form
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private StompClient _stompClient;

        public PriorConsentForm(StompClient pStompClient)
        {
            InitializeComponent();

            _stompClient = pStompClient;
        }

        private void btnAgree_Click(object sender, EventArgs e)
        {
            // 자동매매 이용 동의 정보 서버 전송.
            TalvafenMessage talvafenMsg = ComposeTalvafenMessage.ComposeTalvafenMsg("USR10_SD01", null);
            _log.InfoFormat("[{0}] - 자동매매 이용 동의 : {1}", "USR10_SD01", talvafenMsg.retData);
            _stompClient.Send("/app/user/USR10_SD01", talvafenMsg);

            // Yes is set before Close so the FormClosing handler keeps it.
            this.DialogResult = DialogResult.Yes;
            this.Close();
        }

        private void btnDisagree_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.No;
            this.Close();
        }

        private void PriorConsentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 동의 버튼 외의 방법으로 닫으면 동의 안함.
            if (this.DialogResult != DialogResult.Yes)
            {
                this.DialogResult = DialogResult.No;
            }
        }

        #region PriorConsentForm.Designer.cs
        private IContainer components = null;

        private Label lblTitle;
        private TextBox txtConsent;
        private Label lblNotice;
        private Button btnAgree;
        private Button btnDisagree;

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
            this.txtConsent = new TextBox();
            this.lblNotice = new Label();
            this.btnAgree = new Button();
            this.btnDisagree = new Button();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new Font("맑은 고딕", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(129)));
            this.lblTitle.Location = new Point(20, 15);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(440, 25);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "자동매매 서비스 이용 동의";
            // 
            // txtConsent
            // 
            this.txtConsent.BackColor = SystemColors.Window;
            this.txtConsent.Location = new Point(20, 50);
            this.txtConsent.Multiline = true;
            this.txtConsent.Name = "txtConsent";
            this.txtConsent.ReadOnly = true;
            this.txtConsent.ScrollBars = ScrollBars.Vertical;
            this.txtConsent.Size = new Size(440, 230);
            this.txtConsent.TabIndex = 1;
            this.txtConsent.TabStop = false;
            this.txtConsent.Text =
                "1. 자동매매는 라씨 서비스가 보내는 매매 신호(시그널)에 따라 이용자의 증권 계좌에서 " +
                "주식 매수/매도 주문을 자동으로 내는 기능입니다.\r\n\r\n" +
                "2. 매매 신호는 투자 판단을 돕기 위한 참고 정보일 뿐 수익을 보장하지 않습니다. " +
                "시장 상황에 따라 투자 원금의 일부 또는 전부를 잃을 수 있습니다.\r\n\r\n" +
                "3. 자동으로 낸 주문과 그 결과에 대한 책임은 이용자 본인에게 있습니다.\r\n\r\n" +
                "4. 통신 장애, 증권사 시스템 점검, 프로그램 종료 등으로 주문이 늦어지거나 " +
                "실행되지 않을 수 있습니다.\r\n\r\n" +
                "5. 주문 금액, 종목 수, 주문 유형은 이용자가 [주문 설정] 메뉴에서 직접 정하며 " +
                "언제든지 바꾸거나 자동매매를 중지할 수 있습니다.";
            // 
            // lblNotice
            // 
            this.lblNotice.Location = new Point(20, 290);
            this.lblNotice.Name = "lblNotice";
            this.lblNotice.Size = new Size(440, 40);
            this.lblNotice.TabIndex = 2;
            this.lblNotice.Text = "위 내용을 읽고 이해하였으며 자동매매 서비스 이용에 동의합니다.\r\n동의하지 않으시면 프로그램이 종료됩니다.";
            // 
            // btnAgree
            // 
            this.btnAgree.Location = new Point(130, 340);
            this.btnAgree.Name = "btnAgree";
            this.btnAgree.Size = new Size(105, 30);
            this.btnAgree.TabIndex = 3;
            this.btnAgree.Text = "동의";
            this.btnAgree.UseVisualStyleBackColor = true;
            this.btnAgree.Click += new EventHandler(this.btnAgree_Click);
            // 
            // btnDisagree
            // 
            this.btnDisagree.Location = new Point(245, 340);
            this.btnDisagree.Name = "btnDisagree";
            this.btnDisagree.Size = new Size(105, 30);
            this.btnDisagree.TabIndex = 4;
            this.btnDisagree.Text = "동의 안함";
            this.btnDisagree.UseVisualStyleBackColor = true;
            this.btnDisagree.Click += new EventHandler(this.btnDisagree_Click);
            // 
            // PriorConsentForm
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(480, 385);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.txtConsent);
            this.Controls.Add(this.lblNotice);
            this.Controls.Add(this.btnAgree);
            this.Controls.Add(this.btnDisagree);
            this.Font = new Font("맑은 고딕", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(129)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PriorConsentForm";
            this.ShowInTaskbar = false;
            this.Text = "자동매매 이용 동의";
            this.TopMost = true;
            this.FormClosing += new FormClosingEventHandler(this.PriorConsentForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
