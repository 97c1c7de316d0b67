/*
 * Shows a fixed, topmost wait dialog, hidden from the taskbar and without a control box, with a
 * centered message above a marquee progress bar docked at the bottom.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CybeRex.Forms
{
    /// <summary>
    /// 데이터 조회 대기 화면. SignalListForm이 Show()로 띄우고, 타이머 또는 요청 불가 시 Close()로 닫는다.
    /// </summary>
    public class ProgressBarForm : Form
    {
        public ProgressBarForm()
        {
            InitializeComponent();
        }

        private Label lblWaitMsg;
        private ProgressBar progressBar;

        private void InitializeComponent()
        {
            this.lblWaitMsg = new Label();
            this.progressBar = new ProgressBar();
            this.SuspendLayout();
            // 
            // lblWaitMsg
            // 
            this.lblWaitMsg.Dock = DockStyle.Fill;
            this.lblWaitMsg.Font = new Font("맑은 고딕", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(129)));
            this.lblWaitMsg.Location = new Point(12, 12);
            this.lblWaitMsg.Name = "lblWaitMsg";
            this.lblWaitMsg.Size = new Size(296, 53);
            this.lblWaitMsg.TabIndex = 0;
            this.lblWaitMsg.Text = "시그널 내역을 조회중입니다. 잠시만 기다려 주세요.";
            this.lblWaitMsg.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // progressBar
            // 
            this.progressBar.Dock = DockStyle.Bottom;
            this.progressBar.Location = new Point(12, 65);
            this.progressBar.MarqueeAnimationSpeed = 30;
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(296, 23);
            this.progressBar.Style = ProgressBarStyle.Marquee;
            this.progressBar.TabIndex = 1;
            // 
            // ProgressBarForm
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(320, 100);
            this.ControlBox = false;
            this.Controls.Add(this.lblWaitMsg);
            this.Controls.Add(this.progressBar);
            this.Font = new Font("맑은 고딕", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(129)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressBarForm";
            this.Padding = new Padding(12);
            this.ShowInTaskbar = false;
            this.Text = "라씨 자동매매";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
