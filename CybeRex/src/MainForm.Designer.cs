namespace CybeRex
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnHello = new System.Windows.Forms.Button();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.로그인ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.실시간현황ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.주문체결내역ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.시그널발생내역ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.타임라인ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.주문설정ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.사용설명서ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.faqToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.마이페이지ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.종료ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlMainStatus = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.picBoxSec = new System.Windows.Forms.PictureBox();
            this.picBoxTalvafen = new System.Windows.Forms.PictureBox();
            this.lblSignalStatus = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnAutoTradeStop = new System.Windows.Forms.Button();
            this.btnAutoTradeStart = new System.Windows.Forms.Button();
            this.btnUsingSig = new System.Windows.Forms.Button();
            this.timCheckConn = new System.Windows.Forms.Timer(this.components);
            this.lblStkPriceInfo = new System.Windows.Forms.Label();
            this.lblScrollText = new System.Windows.Forms.Label();
            this.lblRealTime = new System.Windows.Forms.Label();
            this.lblSecTime = new System.Windows.Forms.Label();
            this.lblStockName = new System.Windows.Forms.Label();
            this.lblCurrPrice = new System.Windows.Forms.Label();
            this.lblSignChange = new System.Windows.Forms.Label();
            this.lblDiff = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.lblPgmVersion = new System.Windows.Forms.Label();
            this.menuStrip1.SuspendLayout();
            this.pnlMainStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxSec)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxTalvafen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnHello
            // 
            this.btnHello.Location = new System.Drawing.Point(862, 4);
            this.btnHello.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnHello.Name = "btnHello";
            this.btnHello.Size = new System.Drawing.Size(76, 38);
            this.btnHello.TabIndex = 0;
            this.btnHello.Text = "Hello";
            this.btnHello.UseVisualStyleBackColor = true;
            this.btnHello.Visible = false;
            this.btnHello.Click += new System.EventHandler(this.btnHello_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.로그인ToolStripMenuItem,
            this.실시간현황ToolStripMenuItem,
            this.주문체결내역ToolStripMenuItem,
            this.시그널발생내역ToolStripMenuItem,
            this.타임라인ToolStripMenuItem,
            this.주문설정ToolStripMenuItem,
            this.사용설명서ToolStripMenuItem,
            this.faqToolStripMenuItem,
            this.마이페이지ToolStripMenuItem,
            this.종료ToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1084, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // 로그인ToolStripMenuItem
            // 
            this.로그인ToolStripMenuItem.Name = "로그인ToolStripMenuItem";
            this.로그인ToolStripMenuItem.Size = new System.Drawing.Size(69, 20);
            this.로그인ToolStripMenuItem.Text = "로그인(&L)";
            this.로그인ToolStripMenuItem.Click += new System.EventHandler(this.로그인ToolStripMenuItem_Click);
            // 
            // 실시간현황ToolStripMenuItem
            // 
            this.실시간현황ToolStripMenuItem.Name = "실시간현황ToolStripMenuItem";
            this.실시간현황ToolStripMenuItem.Size = new System.Drawing.Size(98, 20);
            this.실시간현황ToolStripMenuItem.Text = "실시간 현황(&R)";
            this.실시간현황ToolStripMenuItem.Click += new System.EventHandler(this.실시간현황ToolStripMenuItem_Click);
            // 
            // 주문체결내역ToolStripMenuItem
            // 
            this.주문체결내역ToolStripMenuItem.Name = "주문체결내역ToolStripMenuItem";
            this.주문체결내역ToolStripMenuItem.Size = new System.Drawing.Size(117, 20);
            this.주문체결내역ToolStripMenuItem.Text = "주문/체결 내역(&O)";
            this.주문체결내역ToolStripMenuItem.Click += new System.EventHandler(this.주문체결내역ToolStripMenuItem_Click);
            // 
            // 시그널발생내역ToolStripMenuItem
            // 
            this.시그널발생내역ToolStripMenuItem.Name = "시그널발생내역ToolStripMenuItem";
            this.시그널발생내역ToolStripMenuItem.Size = new System.Drawing.Size(98, 20);
            this.시그널발생내역ToolStripMenuItem.Text = "시그널 내역(&S)";
            this.시그널발생내역ToolStripMenuItem.Click += new System.EventHandler(this.시그널발생내역ToolStripMenuItem_Click);
            // 
            // 타임라인ToolStripMenuItem
            // 
            this.타임라인ToolStripMenuItem.Name = "타임라인ToolStripMenuItem";
            this.타임라인ToolStripMenuItem.Size = new System.Drawing.Size(81, 20);
            this.타임라인ToolStripMenuItem.Text = "타임라인(&T)";
            this.타임라인ToolStripMenuItem.Click += new System.EventHandler(this.타임라인ToolStripMenuItem_Click);
            // 
            // 주문설정ToolStripMenuItem
            // 
            this.주문설정ToolStripMenuItem.Name = "주문설정ToolStripMenuItem";
            this.주문설정ToolStripMenuItem.Size = new System.Drawing.Size(87, 20);
            this.주문설정ToolStripMenuItem.Text = "주문 설정(&C)";
            this.주문설정ToolStripMenuItem.Click += new System.EventHandler(this.주문설정ToolStripMenuItem_Click);
            // 
            // 사용설명서ToolStripMenuItem
            // 
            this.사용설명서ToolStripMenuItem.Name = "사용설명서ToolStripMenuItem";
            this.사용설명서ToolStripMenuItem.Size = new System.Drawing.Size(95, 20);
            this.사용설명서ToolStripMenuItem.Text = "사용설명서(&G)";
            this.사용설명서ToolStripMenuItem.Click += new System.EventHandler(this.사용설명서ToolStripMenuItem_Click);
            // 
            // faqToolStripMenuItem
            // 
            this.faqToolStripMenuItem.Name = "faqToolStripMenuItem";
            this.faqToolStripMenuItem.Size = new System.Drawing.Size(42, 20);
            this.faqToolStripMenuItem.Text = "FAQ";
            this.faqToolStripMenuItem.Visible = false;
            this.faqToolStripMenuItem.Click += new System.EventHandler(this.faqToolStripMenuItem_Click);
            // 
            // 마이페이지ToolStripMenuItem
            // 
            this.마이페이지ToolStripMenuItem.Name = "마이페이지ToolStripMenuItem";
            this.마이페이지ToolStripMenuItem.Size = new System.Drawing.Size(102, 20);
            this.마이페이지ToolStripMenuItem.Text = "마이 페이지(&M)";
            this.마이페이지ToolStripMenuItem.Click += new System.EventHandler(this.마이페이지ToolStripMenuItem_Click);
            // 
            // 종료ToolStripMenuItem
            // 
            this.종료ToolStripMenuItem.Name = "종료ToolStripMenuItem";
            this.종료ToolStripMenuItem.Size = new System.Drawing.Size(57, 20);
            this.종료ToolStripMenuItem.Text = "종료(&E)";
            this.종료ToolStripMenuItem.Click += new System.EventHandler(this.종료ToolStripMenuItem_Click);
            // 
            // pnlMainStatus
            // 
            this.pnlMainStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlMainStatus.Controls.Add(this.label3);
            this.pnlMainStatus.Controls.Add(this.label2);
            this.pnlMainStatus.Controls.Add(this.picBoxSec);
            this.pnlMainStatus.Controls.Add(this.picBoxTalvafen);
            this.pnlMainStatus.Controls.Add(this.lblSignalStatus);
            this.pnlMainStatus.Controls.Add(this.label1);
            this.pnlMainStatus.Controls.Add(this.btnAutoTradeStop);
            this.pnlMainStatus.Controls.Add(this.btnAutoTradeStart);
            this.pnlMainStatus.Controls.Add(this.btnUsingSig);
            this.pnlMainStatus.Controls.Add(this.btnHello);
            this.pnlMainStatus.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlMainStatus.Location = new System.Drawing.Point(0, 24);
            this.pnlMainStatus.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pnlMainStatus.Name = "pnlMainStatus";
            this.pnlMainStatus.Size = new System.Drawing.Size(1084, 50);
            this.pnlMainStatus.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label3.Location = new System.Drawing.Point(125, 15);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(91, 17);
            this.label3.TabIndex = 4;
            this.label3.Text = "증권사 로그인";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label2.Location = new System.Drawing.Point(7, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(78, 17);
            this.label2.TabIndex = 4;
            this.label2.Text = "라씨 로그인";
            // 
            // picBoxSec
            // 
            this.picBoxSec.Image = global::CybeRex.Properties.Resources.Red_Cross_Mark;
            this.picBoxSec.Location = new System.Drawing.Point(221, 13);
            this.picBoxSec.Name = "picBoxSec";
            this.picBoxSec.Size = new System.Drawing.Size(20, 20);
            this.picBoxSec.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picBoxSec.TabIndex = 2;
            this.picBoxSec.TabStop = false;
            // 
            // picBoxTalvafen
            // 
            this.picBoxTalvafen.Image = global::CybeRex.Properties.Resources.Red_Cross_Mark;
            this.picBoxTalvafen.Location = new System.Drawing.Point(89, 13);
            this.picBoxTalvafen.Name = "picBoxTalvafen";
            this.picBoxTalvafen.Size = new System.Drawing.Size(20, 20);
            this.picBoxTalvafen.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picBoxTalvafen.TabIndex = 2;
            this.picBoxTalvafen.TabStop = false;
            // 
            // lblSignalStatus
            // 
            this.lblSignalStatus.AutoSize = true;
            this.lblSignalStatus.Location = new System.Drawing.Point(392, 15);
            this.lblSignalStatus.Name = "lblSignalStatus";
            this.lblSignalStatus.Size = new System.Drawing.Size(52, 15);
            this.lblSignalStatus.TabIndex = 1;
            this.lblSignalStatus.Text = "수신중...";
            this.lblSignalStatus.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(280, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(106, 15);
            this.label1.TabIndex = 1;
            this.label1.Text = "시그널 수신 상태 :";
            this.label1.Visible = false;
            // 
            // btnAutoTradeStop
            // 
            this.btnAutoTradeStop.Enabled = false;
            this.btnAutoTradeStop.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.btnAutoTradeStop.Location = new System.Drawing.Point(584, 4);
            this.btnAutoTradeStop.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnAutoTradeStop.Name = "btnAutoTradeStop";
            this.btnAutoTradeStop.Size = new System.Drawing.Size(100, 38);
            this.btnAutoTradeStop.TabIndex = 1;
            this.btnAutoTradeStop.Text = "자동매매 중지";
            this.btnAutoTradeStop.UseVisualStyleBackColor = true;
            this.btnAutoTradeStop.Click += new System.EventHandler(this.btnAutoTradeStop_Click);
            // 
            // btnAutoTradeStart
            // 
            this.btnAutoTradeStart.Enabled = false;
            this.btnAutoTradeStart.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.btnAutoTradeStart.Location = new System.Drawing.Point(467, 4);
            this.btnAutoTradeStart.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnAutoTradeStart.Name = "btnAutoTradeStart";
            this.btnAutoTradeStart.Size = new System.Drawing.Size(101, 38);
            this.btnAutoTradeStart.TabIndex = 0;
            this.btnAutoTradeStart.Text = "자동매매 시작";
            this.btnAutoTradeStart.UseVisualStyleBackColor = true;
            this.btnAutoTradeStart.Click += new System.EventHandler(this.btnAutoTradeStart_Click);
            // 
            // btnUsingSig
            // 
            this.btnUsingSig.Location = new System.Drawing.Point(944, 4);
            this.btnUsingSig.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnUsingSig.Name = "btnUsingSig";
            this.btnUsingSig.Size = new System.Drawing.Size(94, 38);
            this.btnUsingSig.TabIndex = 0;
            this.btnUsingSig.Text = "R-UsingSig";
            this.btnUsingSig.UseVisualStyleBackColor = true;
            this.btnUsingSig.Visible = false;
            this.btnUsingSig.Click += new System.EventHandler(this.btnUsingSig_Click);
            // 
            // timCheckConn
            // 
            this.timCheckConn.Enabled = true;
            this.timCheckConn.Interval = 1000;
            this.timCheckConn.Tick += new System.EventHandler(this.timCheckConn_Tick);
            // 
            // lblStkPriceInfo
            // 
            this.lblStkPriceInfo.AutoSize = true;
            this.lblStkPriceInfo.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lblStkPriceInfo.Location = new System.Drawing.Point(55, 5);
            this.lblStkPriceInfo.Name = "lblStkPriceInfo";
            this.lblStkPriceInfo.Size = new System.Drawing.Size(109, 17);
            this.lblStkPriceInfo.TabIndex = 0;
            this.lblStkPriceInfo.Text = "실시간 시세 정보";
            // 
            // lblScrollText
            // 
            this.lblScrollText.AutoSize = true;
            this.lblScrollText.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lblScrollText.Location = new System.Drawing.Point(13, 5);
            this.lblScrollText.Name = "lblScrollText";
            this.lblScrollText.Size = new System.Drawing.Size(125, 17);
            this.lblScrollText.TabIndex = 0;
            this.lblScrollText.Text = "스크롤 텍스트(임시)";
            this.lblScrollText.Visible = false;
            // 
            // lblRealTime
            // 
            this.lblRealTime.AutoSize = true;
            this.lblRealTime.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lblRealTime.Location = new System.Drawing.Point(12, 5);
            this.lblRealTime.Name = "lblRealTime";
            this.lblRealTime.Size = new System.Drawing.Size(78, 17);
            this.lblRealTime.TabIndex = 0;
            this.lblRealTime.Text = "증권사 시간";
            // 
            // lblSecTime
            // 
            this.lblSecTime.AutoSize = true;
            this.lblSecTime.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lblSecTime.Location = new System.Drawing.Point(169, 5);
            this.lblSecTime.Name = "lblSecTime";
            this.lblSecTime.Size = new System.Drawing.Size(78, 17);
            this.lblSecTime.TabIndex = 0;
            this.lblSecTime.Text = "증권사 시각";
            this.lblSecTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblStockName
            // 
            this.lblStockName.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lblStockName.Location = new System.Drawing.Point(307, 5);
            this.lblStockName.Name = "lblStockName";
            this.lblStockName.Size = new System.Drawing.Size(128, 17);
            this.lblStockName.TabIndex = 0;
            this.lblStockName.Text = "종목 이름";
            this.lblStockName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCurrPrice
            // 
            this.lblCurrPrice.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lblCurrPrice.Location = new System.Drawing.Point(441, 5);
            this.lblCurrPrice.Name = "lblCurrPrice";
            this.lblCurrPrice.Size = new System.Drawing.Size(74, 17);
            this.lblCurrPrice.TabIndex = 0;
            this.lblCurrPrice.Text = "현재가";
            this.lblCurrPrice.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblSignChange
            // 
            this.lblSignChange.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lblSignChange.Location = new System.Drawing.Point(519, 5);
            this.lblSignChange.Name = "lblSignChange";
            this.lblSignChange.Size = new System.Drawing.Size(74, 17);
            this.lblSignChange.TabIndex = 0;
            this.lblSignChange.Text = "전일 대비";
            this.lblSignChange.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblDiff
            // 
            this.lblDiff.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lblDiff.Location = new System.Drawing.Point(597, 5);
            this.lblDiff.Name = "lblDiff";
            this.lblDiff.Size = new System.Drawing.Size(65, 17);
            this.lblDiff.TabIndex = 0;
            this.lblDiff.Text = "등락률";
            this.lblDiff.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitContainer1.Location = new System.Drawing.Point(0, 631);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.lblStkPriceInfo);
            this.splitContainer1.Panel1.Controls.Add(this.lblPgmVersion);
            this.splitContainer1.Panel1.Controls.Add(this.lblDiff);
            this.splitContainer1.Panel1.Controls.Add(this.lblScrollText);
            this.splitContainer1.Panel1.Controls.Add(this.lblSignChange);
            this.splitContainer1.Panel1.Controls.Add(this.lblCurrPrice);
            this.splitContainer1.Panel1.Controls.Add(this.lblSecTime);
            this.splitContainer1.Panel1.Controls.Add(this.lblStockName);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.lblRealTime);
            this.splitContainer1.Size = new System.Drawing.Size(1084, 30);
            this.splitContainer1.SplitterDistance = 902;
            this.splitContainer1.TabIndex = 10;
            // 
            // lblPgmVersion
            // 
            this.lblPgmVersion.AutoSize = true;
            this.lblPgmVersion.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lblPgmVersion.Location = new System.Drawing.Point(795, 5);
            this.lblPgmVersion.Name = "lblPgmVersion";
            this.lblPgmVersion.Size = new System.Drawing.Size(91, 17);
            this.lblPgmVersion.TabIndex = 0;
            this.lblPgmVersion.Text = "프로그램 버전";
            this.lblPgmVersion.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1084, 661);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.pnlMainStatus);
            this.Controls.Add(this.menuStrip1);
            this.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "라씨 자동매매 프로그램";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.pnlMainStatus.ResumeLayout(false);
            this.pnlMainStatus.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxSec)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxTalvafen)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnHello;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 실시간현황ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 시그널발생내역ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 주문설정ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 타임라인ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem faqToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 마이페이지ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 종료ToolStripMenuItem;
        private System.Windows.Forms.Panel pnlMainStatus;
        private System.Windows.Forms.Button btnUsingSig;
        private System.Windows.Forms.Timer timCheckConn;
        private System.Windows.Forms.ToolStripMenuItem 로그인ToolStripMenuItem;
        private System.Windows.Forms.Button btnAutoTradeStart;
        private System.Windows.Forms.Label lblSignalStatus;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnAutoTradeStop;
        private System.Windows.Forms.PictureBox picBoxTalvafen;
        private System.Windows.Forms.PictureBox picBoxSec;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ToolStripMenuItem 사용설명서ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 주문체결내역ToolStripMenuItem;
        private System.Windows.Forms.Label lblScrollText;
        private System.Windows.Forms.Label lblRealTime;
        private System.Windows.Forms.Label lblStkPriceInfo;
        private System.Windows.Forms.Label lblDiff;
        private System.Windows.Forms.Label lblSignChange;
        private System.Windows.Forms.Label lblCurrPrice;
        private System.Windows.Forms.Label lblStockName;
        private System.Windows.Forms.Label lblSecTime;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Label lblPgmVersion;
    }
}
