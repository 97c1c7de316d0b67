/*
 * Shows the member's details and the list of products in use, both read from the UserOrderInfo
 * handed to the constructor. Every time the form is activated, RefreshMyPage fills the text boxes
 * and rebuilds the grid. It uses ToDateText and ToPeriodText to format dates and ToGradeName to
 * turn grade codes into names. A missing UserOrderInfo or missing member info leaves blank fields
 * instead of failing. ToPeriodText is internal so that MyProductForm formats periods the same way.
 */
using log4net;
using CybeRex.FormData;
using CybeRex.Json.User;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;

namespace CybeRex.Forms
{
    /// <summary>
    /// 마이 페이지. 회원 정보(JSON_USR10_01)와 이용중인 상품(JSON_USR20_01 리스트)을 보여준다.
    /// 화면이 활성화될 때마다 UserOrderInfo에서 다시 읽는다.
    /// </summary>
    public class MyPageForm : Form
    {
        /// <summary>
        /// Logger named after this class; used only to record exceptions raised while refreshing.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// May be null; RefreshMyPage treats null as having no member info and no products.
        /// </summary>
        private UserOrderInfo _usrOrderInfo;

        public MyPageForm(UserOrderInfo pUserOrderInfo)
        {
            InitializeComponent();

            _usrOrderInfo = pUserOrderInfo;
        }

        /// <summary>
        /// Runs on every activation, not just the first, so the display is rebuilt from the current
        /// contents each time the form regains focus.
        /// </summary>
        private void MyPageForm_Activated(object sender, EventArgs e)
        {
            RefreshMyPage();
        }

        /// <summary>
        /// 회원 정보와 이용중인 상품 목록 표시. 값이 없으면(null) 빈 칸.
        /// </summary>
        private void RefreshMyPage()
        {
            try
            {
                // Substituting an empty JSON_USR10_01 lets the field reads below run without null
                // checks.
                JSON_USR10_01 userInfo = (_usrOrderInfo == null) ? null : _usrOrderInfo.userInfo;
                if (userInfo == null)
                {
                    userInfo = new JSON_USR10_01();
                }

                txtUserId.Text = userInfo.userId;
                txtUserNick.Text = userInfo.userNick;
                txtUserName.Text = userInfo.userName;
                txtUserHp.Text = userInfo.userHp;

                // 자동매매 동의 여부 (Y: 동의, N: 미동의)와 동의 일자
                if ("Y".Equals(userInfo.autoTradeYn))
                {
                    // If the date parses, it appears in brackets as yyyy-MM-dd. If it is null or
                    // empty, plain 동의 is shown.
                    String autoTradeDate = ToDateText(userInfo.autoTradeDate);
                    txtAutoTrade.Text = String.IsNullOrEmpty(autoTradeDate) ? "동의" : String.Format("동의 ({0})", autoTradeDate);
                }
                else if ("N".Equals(userInfo.autoTradeYn))
                {
                    txtAutoTrade.Text = "미동의";
                }
                else
                {
                    // Any value other than exactly "Y" or "N", including null or lowercase, leaves
                    // the box blank.
                    txtAutoTrade.Text = String.Empty;
                }

                txtFreeTrial.Text = ToPeriodText(userInfo.freeTrialStart, userInfo.freeTrialEnd);

                // Clearing first keeps repeated activations from stacking duplicate rows.
                dgvProdList.Rows.Clear();
                if ((_usrOrderInfo != null) && (_usrOrderInfo.listUsingProdInfo != null))
                {
                    foreach (JSON_USR20_01 prodInfo in _usrOrderInfo.listUsingProdInfo)
                    {
                        // Values must stay in the order of the designer columns: name, grade,
                        // period, remaining days.
                        dgvProdList.Rows.Add(prodInfo.prodName, ToGradeName(prodInfo.gradeCode),
                            ToPeriodText(prodInfo.startDate, prodInfo.endDate), prodInfo.remainDays);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged. Controls filled before the failure keep their new
                // values, and later ones keep their old values.
                _log.ErrorFormat("Exception : {0}", ex.Message);
            }
        }

        /// <summary>
        /// yyyyMMdd(HHmmss) 일자를 yyyy-MM-dd로. 날짜가 아니면 받은 그대로(null은 빈 값).
        /// </summary>
        private static String ToDateText(String pDate)
        {
            DateTime date;
            // The length check must come before Substring, which would otherwise throw on strings
            // shorter than 8 characters. Any time part after the first eight characters is
            // ignored.
            if ((pDate != null) && (pDate.Length >= 8) &&
                DateTime.TryParseExact(pDate.Substring(0, 8), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            {
                return date.ToString("yyyy-MM-dd");
            }
            // Unparseable input such as "abc" is returned unchanged; null becomes an empty string.
            return pDate ?? String.Empty;
        }

        /// <summary>
        /// 이용 기간 "시작일 ~ 종료일" (이용중인 상품 안내 화면도 사용).
        /// </summary>
        internal static String ToPeriodText(String pStart, String pEnd)
        {
            // Only when both ends are missing is the result empty. With just the start missing,
            // the result is " ~ " followed by the formatted end date.
            if (String.IsNullOrEmpty(pStart) && String.IsNullOrEmpty(pEnd))
            {
                return String.Empty;
            }
            return String.Format("{0} ~ {1}", ToDateText(pStart), ToDateText(pEnd));
        }

        /// <summary>
        /// 수강 등급 코드( 1050001 : 베이식, 1050002 : 프리미엄, 1050003 : 뉴비, 1050004 : 탄럭자, 1050005 : 마스터)
        /// </summary>
        private static String ToGradeName(String pGradeCode)
        {
            switch (pGradeCode)
            {
                case "1050001": return "베이식";
                case "1050002": return "프리미엄";
                case "1050003": return "뉴비";
                case "1050004": return "탄럭자";
                case "1050005": return "마스터";
                // Unknown codes, and null, are shown as they are.
                default: return pGradeCode;
            }
        }

        #region Windows Form 디자이너에서 생성한 코드
        private IContainer components = null;
        private GroupBox grpUserInfo;
        private GroupBox grpProdList;
        private Label lblUserId;
        private Label lblUserNick;
        private Label lblUserName;
        private Label lblUserHp;
        private Label lblAutoTrade;
        private Label lblFreeTrial;
        private TextBox txtUserId;
        private TextBox txtUserNick;
        private TextBox txtUserName;
        private TextBox txtUserHp;
        private TextBox txtAutoTrade;
        private TextBox txtFreeTrial;
        private DataGridView dgvProdList;
        private DataGridViewTextBoxColumn colProdName;
        private DataGridViewTextBoxColumn colGrade;
        private DataGridViewTextBoxColumn colPeriod;
        private DataGridViewTextBoxColumn colRemainDays;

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
            this.grpUserInfo = new GroupBox();
            this.grpProdList = new GroupBox();
            this.lblUserId = new Label();
            this.lblUserNick = new Label();
            this.lblUserName = new Label();
            this.lblUserHp = new Label();
            this.lblAutoTrade = new Label();
            this.lblFreeTrial = new Label();
            this.txtUserId = new TextBox();
            this.txtUserNick = new TextBox();
            this.txtUserName = new TextBox();
            this.txtUserHp = new TextBox();
            this.txtAutoTrade = new TextBox();
            this.txtFreeTrial = new TextBox();
            this.dgvProdList = new DataGridView();
            this.colProdName = new DataGridViewTextBoxColumn();
            this.colGrade = new DataGridViewTextBoxColumn();
            this.colPeriod = new DataGridViewTextBoxColumn();
            this.colRemainDays = new DataGridViewTextBoxColumn();
            this.grpUserInfo.SuspendLayout();
            this.grpProdList.SuspendLayout();
            ((ISupportInitialize)(this.dgvProdList)).BeginInit();
            this.SuspendLayout();
            // 
            // grpUserInfo
            // 
            this.grpUserInfo.Controls.Add(this.lblUserId);
            this.grpUserInfo.Controls.Add(this.txtUserId);
            this.grpUserInfo.Controls.Add(this.lblUserNick);
            this.grpUserInfo.Controls.Add(this.txtUserNick);
            this.grpUserInfo.Controls.Add(this.lblUserName);
            this.grpUserInfo.Controls.Add(this.txtUserName);
            this.grpUserInfo.Controls.Add(this.lblUserHp);
            this.grpUserInfo.Controls.Add(this.txtUserHp);
            this.grpUserInfo.Controls.Add(this.lblAutoTrade);
            this.grpUserInfo.Controls.Add(this.txtAutoTrade);
            this.grpUserInfo.Controls.Add(this.lblFreeTrial);
            this.grpUserInfo.Controls.Add(this.txtFreeTrial);
            this.grpUserInfo.Dock = DockStyle.Top;
            this.grpUserInfo.Location = new Point(0, 0);
            this.grpUserInfo.Name = "grpUserInfo";
            this.grpUserInfo.Size = new Size(744, 140);
            this.grpUserInfo.TabIndex = 0;
            this.grpUserInfo.TabStop = false;
            this.grpUserInfo.Text = "회원 정보";
            // 
            // lblUserId
            // 
            this.lblUserId.Location = new Point(20, 30);
            this.lblUserId.Name = "lblUserId";
            this.lblUserId.Size = new Size(90, 20);
            this.lblUserId.Text = "아이디";
            // 
            // txtUserId
            // 
            this.txtUserId.Location = new Point(115, 27);
            this.txtUserId.Name = "txtUserId";
            this.txtUserId.ReadOnly = true;
            this.txtUserId.Size = new Size(200, 23);
            // 
            // lblUserNick
            // 
            this.lblUserNick.Location = new Point(360, 30);
            this.lblUserNick.Name = "lblUserNick";
            this.lblUserNick.Size = new Size(90, 20);
            this.lblUserNick.Text = "닉네임";
            // 
            // txtUserNick
            // 
            this.txtUserNick.Location = new Point(455, 27);
            this.txtUserNick.Name = "txtUserNick";
            this.txtUserNick.ReadOnly = true;
            this.txtUserNick.Size = new Size(200, 23);
            // 
            // lblUserName
            // 
            this.lblUserName.Location = new Point(20, 65);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new Size(90, 20);
            this.lblUserName.Text = "이름";
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new Point(115, 62);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.ReadOnly = true;
            this.txtUserName.Size = new Size(200, 23);
            // 
            // lblUserHp
            // 
            this.lblUserHp.Location = new Point(360, 65);
            this.lblUserHp.Name = "lblUserHp";
            this.lblUserHp.Size = new Size(90, 20);
            this.lblUserHp.Text = "휴대폰 번호";
            // 
            // txtUserHp
            // 
            this.txtUserHp.Location = new Point(455, 62);
            this.txtUserHp.Name = "txtUserHp";
            this.txtUserHp.ReadOnly = true;
            this.txtUserHp.Size = new Size(200, 23);
            // 
            // lblAutoTrade
            // 
            this.lblAutoTrade.Location = new Point(20, 100);
            this.lblAutoTrade.Name = "lblAutoTrade";
            this.lblAutoTrade.Size = new Size(90, 20);
            this.lblAutoTrade.Text = "자동매매 동의";
            // 
            // txtAutoTrade
            // 
            this.txtAutoTrade.Location = new Point(115, 97);
            this.txtAutoTrade.Name = "txtAutoTrade";
            this.txtAutoTrade.ReadOnly = true;
            this.txtAutoTrade.Size = new Size(200, 23);
            // 
            // lblFreeTrial
            // 
            this.lblFreeTrial.Location = new Point(360, 100);
            this.lblFreeTrial.Name = "lblFreeTrial";
            this.lblFreeTrial.Size = new Size(90, 20);
            this.lblFreeTrial.Text = "무료 체험 기간";
            // 
            // txtFreeTrial
            // 
            this.txtFreeTrial.Location = new Point(455, 97);
            this.txtFreeTrial.Name = "txtFreeTrial";
            this.txtFreeTrial.ReadOnly = true;
            this.txtFreeTrial.Size = new Size(200, 23);
            // 
            // grpProdList
            // 
            this.grpProdList.Controls.Add(this.dgvProdList);
            this.grpProdList.Dock = DockStyle.Fill;
            this.grpProdList.Location = new Point(0, 140);
            this.grpProdList.Name = "grpProdList";
            this.grpProdList.Size = new Size(744, 422);
            this.grpProdList.TabIndex = 1;
            this.grpProdList.TabStop = false;
            this.grpProdList.Text = "이용중인 상품";
            // 
            // dgvProdList
            // 
            this.dgvProdList.AllowUserToAddRows = false;
            this.dgvProdList.AllowUserToDeleteRows = false;
            this.dgvProdList.AllowUserToResizeRows = false;
            this.dgvProdList.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvProdList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvProdList.Columns.AddRange(new DataGridViewColumn[] {
            this.colProdName,
            this.colGrade,
            this.colPeriod,
            this.colRemainDays});
            this.dgvProdList.Dock = DockStyle.Fill;
            this.dgvProdList.Name = "dgvProdList";
            this.dgvProdList.ReadOnly = true;
            this.dgvProdList.RowHeadersVisible = false;
            this.dgvProdList.RowTemplate.Height = 23;
            this.dgvProdList.TabIndex = 0;
            // 
            // colProdName
            // 
            this.colProdName.HeaderText = "상품명";
            this.colProdName.Name = "colProdName";
            this.colProdName.ReadOnly = true;
            // 
            // colGrade
            // 
            this.colGrade.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.colGrade.HeaderText = "수강 등급";
            this.colGrade.Name = "colGrade";
            this.colGrade.ReadOnly = true;
            // 
            // colPeriod
            // 
            this.colPeriod.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.colPeriod.HeaderText = "이용 기간";
            this.colPeriod.Name = "colPeriod";
            this.colPeriod.ReadOnly = true;
            // 
            // colRemainDays
            // 
            this.colRemainDays.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.colRemainDays.HeaderText = "남은 일수";
            this.colRemainDays.Name = "colRemainDays";
            this.colRemainDays.ReadOnly = true;
            // 
            // MyPageForm
            // 
            this.ClientSize = new Size(744, 562);
            this.ControlBox = false;
            this.Controls.Add(this.grpProdList);
            this.Controls.Add(this.grpUserInfo);
            this.Font = new Font("맑은 고딕", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(129)));
            this.Name = "MyPageForm";
            this.Text = "마이 페이지";
            this.Activated += new EventHandler(this.MyPageForm_Activated);
            this.grpUserInfo.ResumeLayout(false);
            this.grpUserInfo.PerformLayout();
            this.grpProdList.ResumeLayout(false);
            ((ISupportInitialize)(this.dgvProdList)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
