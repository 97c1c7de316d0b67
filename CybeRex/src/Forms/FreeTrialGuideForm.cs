/*
 * Shows a fixed-size, topmost dialog in one of two modes chosen at construction: offering a free
 * trial, or announcing that it has ended. In offer mode the apply button sends a USR10_SD02
 * message over the caller's STOMP client and closes with Yes, and cancel closes with No. In end
 * mode only the confirm button is visible, and it closes with OK. Callers tell the outcome apart
 * by DialogResult alone.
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
    /// 무료체험 안내/신청 화면. pIsValid가 true면 무료체험을 안내하고 신청시 USR10_SD02를 전송하고 Yes,
    /// false면 무료체험 종료를 알리며 확인 버튼은 OK(Yes가 아님)를 돌려준다.
    /// </summary>
    public class FreeTrialGuideForm : Form
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Supplied by the caller and used only by btnApply_Click. Dispose below releases only
        /// components, so this form never disposes the client.
        /// </summary>
        private StompClient _stompClient;

        public FreeTrialGuideForm(StompClient pStompClient, Boolean pIsValid)
        {
            InitializeComponent();

            _stompClient = pStompClient;

            // Each branch hides the buttons of the other mode. btnConfirm (x 167–272) overlaps
            // both btnApply (110–215) and btnCancel (225–330), so without this hiding the buttons
            // would cover each other.
            if (pIsValid)
            {
                this.Text = "무료체험 안내";
                lblTitle.Text = "라씨 자동매매 무료체험 안내";
                lblGuide.Text =
                    "현재 이용중인 상품이 없습니다.\r\n\r\n" +
                    "무료체험을 신청하시면 신청한 날부터 체험 기간 동안 라씨의 매매 신호(시그널) 상품으로 " +
                    "자동매매를 무료로 이용하실 수 있습니다.\r\n\r\n" +
                    "무료체험은 회원당 한 번만 신청할 수 있으며, 체험 기간이 끝나면 상품을 구매하셔야 " +
                    "계속 이용하실 수 있습니다.\r\n\r\n" +
                    "무료체험을 신청하시겠습니까?";
                btnConfirm.Visible = false;
            }
            else
            {
                this.Text = "무료체험 종료";
                lblTitle.Text = "라씨 자동매매 무료체험 종료";
                lblGuide.Text =
                    "무료체험 기간이 종료되었습니다.\r\n\r\n" +
                    "자동매매를 계속 이용하시려면 라씨 서비스에서 상품을 구매해 주세요.\r\n\r\n" +
                    "확인을 누르시면 프로그램이 종료됩니다.";
                btnApply.Visible = false;
                btnCancel.Visible = false;
                // Only end mode gets an AcceptButton. Enter therefore confirms the end notice, but
                // it never submits a trial application in offer mode.
                this.AcceptButton = btnConfirm;
            }
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            // 무료체험 신청 정보 서버 전송.
            TalvafenMessage talvafenMsg = ComposeTalvafenMessage.ComposeTalvafenMsg("USR10_SD02", null);
            // Yes is set right after Send, without waiting for any server reply. The dialog result
            // only means the request was sent.
            _log.InfoFormat("[{0}] - 무료체험 신청 : {1}", "USR10_SD02", talvafenMsg.retData);
            _stompClient.Send("/app/user/USR10_SD02", talvafenMsg);

            this.DialogResult = DialogResult.Yes;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.No;
            this.Close();
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        #region FreeTrialGuideForm.Designer.cs
        private IContainer components = null;

        private Label lblTitle;
        private Label lblGuide;
        private Button btnApply;
        private Button btnCancel;
        private Button btnConfirm;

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
            this.lblGuide = new Label();
            this.btnApply = new Button();
            this.btnCancel = new Button();
            this.btnConfirm = new Button();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new Font("맑은 고딕", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(129)));
            this.lblTitle.Location = new Point(20, 15);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(400, 25);
            this.lblTitle.TabIndex = 0;
            // 
            // lblGuide
            // 
            this.lblGuide.Location = new Point(20, 50);
            this.lblGuide.Name = "lblGuide";
            this.lblGuide.Size = new Size(400, 170);
            this.lblGuide.TabIndex = 1;
            // 
            // btnApply
            // 
            this.btnApply.Location = new Point(110, 230);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new Size(105, 30);
            this.btnApply.TabIndex = 2;
            this.btnApply.Text = "신청";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new EventHandler(this.btnApply_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(225, 230);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(105, 30);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "취소";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnConfirm
            // 
            this.btnConfirm.Location = new Point(167, 230);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new Size(105, 30);
            this.btnConfirm.TabIndex = 4;
            this.btnConfirm.Text = "확인";
            this.btnConfirm.UseVisualStyleBackColor = true;
            this.btnConfirm.Click += new EventHandler(this.btnConfirm_Click);
            // 
            // FreeTrialGuideForm
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(440, 275);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblGuide);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnConfirm);
            this.Font = new Font("맑은 고딕", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(129)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FreeTrialGuideForm";
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
