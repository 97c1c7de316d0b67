/*
 * Dialog that fills its controls from the current order setting and validates what the user types.
 * On save, it builds a fresh JSON_ORD10_01, wraps it with ComposeTalvafenMsg and sends it over
 * STOMP to /app/user/ORD10_SD01. It closes with DialogResult.OK once the Send call returns without
 * an exception; this means the message was handed to the client, not that the server accepted it.
 * The caller's setting object is never modified.
 */
using log4net;
using CybeRex.Json.Order;
using CybeRex.Messages;
using StompHelper;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;

namespace CybeRex.Forms
{
    /// <summary>
    /// 주문 설정 화면. 현재 설정(JSON_ORD10_01)을 보여주고, 저장하면 ORD10_SD01로 라씨 서버에 보낸다.
    /// 서버의 응답은 MainForm.ProcessTalvafenMessage가 처리한다.
    /// </summary>
    public class OrderSettingForm : Form
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private StompClient _stompClient;
        /// <summary>
        /// May be null. It is read only for display and to carry regDate and lastBizDate into the
        /// saved copy.
        /// </summary>
        private JSON_ORD10_01 _orderSetting;

        public OrderSettingForm(StompClient pStompClient, JSON_ORD10_01 pOrderSetting)
        {
            InitializeComponent();

            _stompClient = pStompClient;
            _orderSetting = pOrderSetting;

            ShowOrderSetting();
        }

        /// <summary>
        /// 현재 설정값을 화면에 표시. 설정이 없으면(null) 빈 값 또는 기본값(지정가, 무시 않음).
        /// </summary>
        private void ShowOrderSetting()
        {
            JSON_ORD10_01 setting = _orderSetting ?? new JSON_ORD10_01();
            int value;

            // 매수 가능 총금액은 천단위 구분 기호로 표시 (예: 10,000,000)
            txtBuyMaxAmount.Text = Int32.TryParse(setting.buyMaxAmount, out value) ? value.ToString("n0", CultureInfo.InvariantCulture) : setting.buyMaxAmount;

            // Values outside the control's range (0 to 999 as designed) are clamped: "1500" shows
            // 999 and "-3" shows 0. Missing or non-numeric text also shows 0, which Save then
            // rejects.
            numBuyMaxStock.Value = Int32.TryParse(setting.buyMaxStock, out value) ? Math.Max(numBuyMaxStock.Minimum, Math.Min(numBuyMaxStock.Maximum, value)) : 0;

            // 주문 방식 코드(1: 지정가, 2: 시장가, 3: 장전, 4: 장후)는 콤보 순서 + 1
            cboBuyPriceType.SelectedIndex = PriceTypeToIndex(setting.buyPriceType);
            cboSellPriceType.SelectedIndex = PriceTypeToIndex(setting.sellPriceType);

            // Only the exact text "Y" selects 무시함; null, "N" or "y" select 무시 않음, so exactly one
            // button is checked.
            rdoIgnoreSigTimeY.Checked = "Y".Equals(setting.ignoreSigTime);
            rdoIgnoreSigTimeN.Checked = !rdoIgnoreSigTimeY.Checked;

            txtSigValidTime.Text = setting.sigValidTime;
        }

        /// <summary>
        /// Maps codes "1" to "4" onto indexes 0 to 3, so "2" gives 1 (시장가). Null, "0", "7" or
        /// non-numeric text fall back to index 0.
        /// </summary>
        private int PriceTypeToIndex(String pPriceType)
        {
            int priceType;
            if (Int32.TryParse(pPriceType, out priceType) && (priceType >= 1) && (priceType <= 4))
            {
                return priceType - 1;
            }
            return 0;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            int buyMaxAmount;
            int sigValidTime;

            // 매수 가능 총금액 : 빈 값이나 숫자가 아닌 값은 저장하지 않음 (천단위 구분 기호는 허용)
            if (!Int32.TryParse(txtBuyMaxAmount.Text.Trim(), NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out buyMaxAmount))
            {
                MessageBox.Show(this, "매수 가능 총금액을 숫자로 입력해 주세요.", "라씨 자동매매", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtBuyMaxAmount.Focus();
                return;
            }

            // Zero is the lowest value the control allows, so this check is what enforces at least
            // one stock.
            if (numBuyMaxStock.Value == 0)
            {
                MessageBox.Show(this, "최대 매수 종목수는 1 이상으로 입력해 주세요.", "라씨 자동매매", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                numBuyMaxStock.Focus();
                return;
            }

            // 신호 유효 시간은 비워 둘 수 있음 (비어 있으면 유효 시간을 검사하지 않음)
            String strSigValidTime = txtSigValidTime.Text.Trim();
            // NumberStyles.None accepts digits only: "30" passes, while "+30", "-5" or "1.5" are
            // refused. The setting keeps the trimmed text itself, so "030" is stored as "030".
            if ((strSigValidTime.Length > 0) && !Int32.TryParse(strSigValidTime, NumberStyles.None, CultureInfo.InvariantCulture, out sigValidTime))
            {
                MessageBox.Show(this, "신호 유효 시간(분)을 숫자로 입력해 주세요.", "라씨 자동매매", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtSigValidTime.Focus();
                return;
            }

            JSON_ORD10_01 setting = new JSON_ORD10_01();
            setting.buyMaxAmount = buyMaxAmount.ToString(CultureInfo.InvariantCulture);
            // Value has no decimals here, so 5 becomes "5".
            setting.buyMaxStock = numBuyMaxStock.Value.ToString(CultureInfo.InvariantCulture);
            // Inverse of PriceTypeToIndex: index 1 is sent as "2".
            setting.buyPriceType = (cboBuyPriceType.SelectedIndex + 1).ToString(CultureInfo.InvariantCulture);
            setting.sellPriceType = (cboSellPriceType.SelectedIndex + 1).ToString(CultureInfo.InvariantCulture);
            setting.ignoreSigTime = rdoIgnoreSigTimeY.Checked ? "Y" : "N";
            setting.sigValidTime = strSigValidTime;
            // regDate and lastBizDate are carried over from the shown setting so the sent object
            // keeps them. With no prior setting, they stay at the new object's defaults.
            if (_orderSetting != null)
            {
                setting.regDate = _orderSetting.regDate;
                setting.lastBizDate = _orderSetting.lastBizDate;
            }

            try
            {
                TalvafenMessage talvafenMsg = ComposeTalvafenMessage.ComposeTalvafenMsg("ORD10_SD01", setting);
                _log.InfoFormat("[{0}] - 주문 설정 정보 저장 : {1}", "ORD10_SD01", talvafenMsg.retData);
                // Exceptions from composing or sending are caught below, so the form stays open
                // for another try and DialogResult is not set.
                _stompClient.Send("/app/user/ORD10_SD01", talvafenMsg);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception : {0}", ex.Message);
                MessageBox.Show(this, "주문 설정 정보 전송중 오류가 발생했습니다.\n잠시 후에 다시 시도해 주세요.", "라씨 자동매매", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Reached only after a send that raised no exception.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #region Windows Form 디자이너에서 생성한 코드
        private IContainer components = null;
        private Label lblBuyMaxAmount;
        private Label lblBuyMaxStock;
        private Label lblBuyPriceType;
        private Label lblSellPriceType;
        private Label lblIgnoreSigTime;
        private Label lblSigValidTime;
        private Label lblWon;
        private Label lblMinute;
        private TextBox txtBuyMaxAmount;
        private NumericUpDown numBuyMaxStock;
        private ComboBox cboBuyPriceType;
        private ComboBox cboSellPriceType;
        private RadioButton rdoIgnoreSigTimeY;
        private RadioButton rdoIgnoreSigTimeN;
        private Panel pnlIgnoreSigTime;
        private TextBox txtSigValidTime;
        private Button btnSave;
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
            this.lblBuyMaxAmount = new Label();
            this.lblBuyMaxStock = new Label();
            this.lblBuyPriceType = new Label();
            this.lblSellPriceType = new Label();
            this.lblIgnoreSigTime = new Label();
            this.lblSigValidTime = new Label();
            this.lblWon = new Label();
            this.lblMinute = new Label();
            this.txtBuyMaxAmount = new TextBox();
            this.numBuyMaxStock = new NumericUpDown();
            this.cboBuyPriceType = new ComboBox();
            this.cboSellPriceType = new ComboBox();
            this.rdoIgnoreSigTimeY = new RadioButton();
            this.rdoIgnoreSigTimeN = new RadioButton();
            this.pnlIgnoreSigTime = new Panel();
            this.txtSigValidTime = new TextBox();
            this.btnSave = new Button();
            this.btnCancel = new Button();
            ((ISupportInitialize)(this.numBuyMaxStock)).BeginInit();
            this.pnlIgnoreSigTime.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblBuyMaxAmount
            // 
            this.lblBuyMaxAmount.Location = new Point(20, 23);
            this.lblBuyMaxAmount.Name = "lblBuyMaxAmount";
            this.lblBuyMaxAmount.Size = new Size(130, 20);
            this.lblBuyMaxAmount.Text = "매수 가능 총금액";
            // 
            // txtBuyMaxAmount
            // 
            this.txtBuyMaxAmount.Location = new Point(160, 20);
            this.txtBuyMaxAmount.Name = "txtBuyMaxAmount";
            this.txtBuyMaxAmount.Size = new Size(150, 23);
            this.txtBuyMaxAmount.TabIndex = 0;
            this.txtBuyMaxAmount.TextAlign = HorizontalAlignment.Right;
            // 
            // lblWon
            // 
            this.lblWon.Location = new Point(315, 23);
            this.lblWon.Name = "lblWon";
            this.lblWon.Size = new Size(40, 20);
            this.lblWon.Text = "원";
            // 
            // lblBuyMaxStock
            // 
            this.lblBuyMaxStock.Location = new Point(20, 58);
            this.lblBuyMaxStock.Name = "lblBuyMaxStock";
            this.lblBuyMaxStock.Size = new Size(130, 20);
            this.lblBuyMaxStock.Text = "최대 매수 종목수";
            // 
            // numBuyMaxStock
            // 
            this.numBuyMaxStock.Location = new Point(160, 55);
            this.numBuyMaxStock.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            this.numBuyMaxStock.Name = "numBuyMaxStock";
            this.numBuyMaxStock.Size = new Size(80, 23);
            this.numBuyMaxStock.TabIndex = 1;
            // 
            // lblBuyPriceType
            // 
            this.lblBuyPriceType.Location = new Point(20, 93);
            this.lblBuyPriceType.Name = "lblBuyPriceType";
            this.lblBuyPriceType.Size = new Size(130, 20);
            this.lblBuyPriceType.Text = "매수 주문 방식";
            // 
            // cboBuyPriceType
            // 
            this.cboBuyPriceType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboBuyPriceType.Items.AddRange(new object[] { "지정가", "시장가", "장전", "장후" });
            this.cboBuyPriceType.Location = new Point(160, 90);
            this.cboBuyPriceType.Name = "cboBuyPriceType";
            this.cboBuyPriceType.Size = new Size(120, 23);
            this.cboBuyPriceType.TabIndex = 2;
            // 
            // lblSellPriceType
            // 
            this.lblSellPriceType.Location = new Point(20, 128);
            this.lblSellPriceType.Name = "lblSellPriceType";
            this.lblSellPriceType.Size = new Size(130, 20);
            this.lblSellPriceType.Text = "매도 주문 방식";
            // 
            // cboSellPriceType
            // 
            this.cboSellPriceType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboSellPriceType.Items.AddRange(new object[] { "지정가", "시장가", "장전", "장후" });
            this.cboSellPriceType.Location = new Point(160, 125);
            this.cboSellPriceType.Name = "cboSellPriceType";
            this.cboSellPriceType.Size = new Size(120, 23);
            this.cboSellPriceType.TabIndex = 3;
            // 
            // lblIgnoreSigTime
            // 
            this.lblIgnoreSigTime.Location = new Point(20, 163);
            this.lblIgnoreSigTime.Name = "lblIgnoreSigTime";
            this.lblIgnoreSigTime.Size = new Size(130, 20);
            this.lblIgnoreSigTime.Text = "신호 시간 무시";
            // 
            // pnlIgnoreSigTime
            // 
            this.pnlIgnoreSigTime.Controls.Add(this.rdoIgnoreSigTimeY);
            this.pnlIgnoreSigTime.Controls.Add(this.rdoIgnoreSigTimeN);
            this.pnlIgnoreSigTime.Location = new Point(160, 158);
            this.pnlIgnoreSigTime.Name = "pnlIgnoreSigTime";
            this.pnlIgnoreSigTime.Size = new Size(200, 28);
            this.pnlIgnoreSigTime.TabIndex = 4;
            // 
            // rdoIgnoreSigTimeY
            // 
            this.rdoIgnoreSigTimeY.Location = new Point(0, 3);
            this.rdoIgnoreSigTimeY.Name = "rdoIgnoreSigTimeY";
            this.rdoIgnoreSigTimeY.Size = new Size(90, 22);
            this.rdoIgnoreSigTimeY.TabIndex = 0;
            this.rdoIgnoreSigTimeY.Text = "무시함(Y)";
            // 
            // rdoIgnoreSigTimeN
            // 
            this.rdoIgnoreSigTimeN.Location = new Point(95, 3);
            this.rdoIgnoreSigTimeN.Name = "rdoIgnoreSigTimeN";
            this.rdoIgnoreSigTimeN.Size = new Size(105, 22);
            this.rdoIgnoreSigTimeN.TabIndex = 1;
            this.rdoIgnoreSigTimeN.Text = "무시 않음(N)";
            // 
            // lblSigValidTime
            // 
            this.lblSigValidTime.Location = new Point(20, 198);
            this.lblSigValidTime.Name = "lblSigValidTime";
            this.lblSigValidTime.Size = new Size(130, 20);
            this.lblSigValidTime.Text = "신호 유효 시간";
            // 
            // txtSigValidTime
            // 
            this.txtSigValidTime.Location = new Point(160, 195);
            this.txtSigValidTime.Name = "txtSigValidTime";
            this.txtSigValidTime.Size = new Size(80, 23);
            this.txtSigValidTime.TabIndex = 5;
            this.txtSigValidTime.TextAlign = HorizontalAlignment.Right;
            // 
            // lblMinute
            // 
            this.lblMinute.Location = new Point(245, 198);
            this.lblMinute.Name = "lblMinute";
            this.lblMinute.Size = new Size(110, 20);
            this.lblMinute.Text = "분";
            // 
            // btnSave
            // 
            this.btnSave.Location = new Point(95, 240);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(85, 30);
            this.btnSave.TabIndex = 6;
            this.btnSave.Text = "저장";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(195, 240);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(85, 30);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "취소";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // OrderSettingForm
            // 
            this.AcceptButton = this.btnSave;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(375, 290);
            this.Controls.Add(this.lblBuyMaxAmount);
            this.Controls.Add(this.txtBuyMaxAmount);
            this.Controls.Add(this.lblWon);
            this.Controls.Add(this.lblBuyMaxStock);
            this.Controls.Add(this.numBuyMaxStock);
            this.Controls.Add(this.lblBuyPriceType);
            this.Controls.Add(this.cboBuyPriceType);
            this.Controls.Add(this.lblSellPriceType);
            this.Controls.Add(this.cboSellPriceType);
            this.Controls.Add(this.lblIgnoreSigTime);
            this.Controls.Add(this.pnlIgnoreSigTime);
            this.Controls.Add(this.lblSigValidTime);
            this.Controls.Add(this.txtSigValidTime);
            this.Controls.Add(this.lblMinute);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.Font = new Font("맑은 고딕", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(129)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OrderSettingForm";
            this.ShowInTaskbar = false;
            this.Text = "주문 설정";
            ((ISupportInitialize)(this.numBuyMaxStock)).EndInit();
            this.pnlIgnoreSigTime.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
