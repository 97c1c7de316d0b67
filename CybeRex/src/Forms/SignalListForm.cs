/*
 * Shows signal records from the local SQLite table signal_issue in a read-only grid, newest first,
 * and pages through them on the client at 20 rows per page using five numbered buttons plus first,
 * back, forward and last arrows. Each load and each activation re-reads the whole table into
 * _signalBaseList, recomputes _totPagesCount, redraws the button strip and copies the slice for
 * _currentPage into _signalTempList, which becomes the grid's data source. If the table is empty
 * at load, a progress window opens, a timer closes it after 15 ticks, and a SIG20_RR01 request for
 * server page _pageNo is sent over the STOMP client. The refresh and more buttons send the same
 * request, for page 0 or for the next page number.
 */
using log4net;
using System;
using System.Data;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Globalization;
using System.ComponentModel;
namespace CybeRex.Forms {
    using CybeRex.FormData;
    using CybeRex.Messages;
    using CybeRex.Utils;
    using CybeRex.SQLite;
    using StompHelper;
    public class SignalListForm : Form {
        private static readonly ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// One-based index of the grid page on screen; ToolStripButtonClick keeps it between 1 and
        /// _totPagesCount.
        /// </summary>
        private int _currentPage = 1;
        /// <summary>
        /// Item count sent as pageItemSize in each server request; unrelated to _totPageRows, which
        /// sets the local grid page size.
        /// </summary>
        private int _pageItemSize = 100;
        /// <summary>
        /// ceil(row count / _totPageRows); 0 when the table has no rows.
        /// </summary>
        private int _totPagesCount = 1;
        /// <summary>
        /// Rows shown per grid page; RefreshDataGridView and RebindGridForPageChange both depend on
        /// it.
        /// </summary>
        private int _totPageRows = 20;
        /// <summary>
        /// Server page number for REQUEST_NextPage; starts at 0, btnRefresh_Click resets it to 0
        /// and btnMore_Click increments it.
        /// </summary>
        private int _pageNo;
        /// <summary>
        /// Counts timer ticks; timerProgress_Tick stops the timer when it reaches 15.
        /// </summary>
        private int _timerCount;
        private ProgressBarForm _progressForm;
        /// <summary>
        /// Every row of the table, in query order.
        /// </summary>
        private BindingList<SignalInfo> _signalBaseList;
        /// <summary>
        /// Only the rows of the current page; this list is what the grid is bound to.
        /// </summary>
        private BindingList<SignalInfo> _signalTempList;
        /// <summary>
        /// Client used for server requests; the button handlers replace it with
        /// MainForm._stompClient before sending.
        /// </summary>
        private StompClient _stompClient;
        public SignalListForm(StompClient pStompClient) {
            this.InitializeComponent();
            this._stompClient = pStompClient;
        }
        /// <summary>
        /// Columns must be built by InitProgramVariable before RefreshDataGridView binds data,
        /// because the grid does not auto-generate columns.
        /// </summary>
        private void SignalListForm_Load(object sender, EventArgs e) {
            this.InitProgramVariable();
            this.RefreshDataGridView();
        }
        /// <summary>
        /// Re-reads the table on every activation, so the grid shows what is in the file now while
        /// _currentPage is kept.
        /// </summary>
        private void SignalListForm_Activated(object sender, EventArgs e) {
            this.RefreshDataGridView();
        }

        /// <summary>
        /// Any exception is logged by message only and the form stays open, possibly with no
        /// columns built.
        /// </summary>
        private void InitProgramVariable() {
            try {
                this.SetHeaderText_SignalListView();
                this._currentPage = 1;
                this._signalBaseList = this.Select_SIGNAL_ISSUE_BindingList();
                // Select_SIGNAL_ISSUE_BindingList returns a list even when it fails, so a failed
                // read also counts as empty here and causes a server request.
                if (this._signalBaseList == null || this._signalBaseList.Count == 0) {
                    this.timerProgress.Start();
                    this._progressForm = new ProgressBarForm();
                    this._progressForm.StartPosition = FormStartPosition.CenterParent;
                    this._progressForm.Show();
                    // _pageNo is still 0 here on a first load, so the first server page is
                    // requested.
                    this.REQUEST_NextPage("", this._pageNo, this._pageItemSize);
                }
            }
            catch (Exception ex) {
                _log.ErrorFormat("Exception : {0}", ex.Message);
            }
        }

        /// <summary>
        /// Public entry point for other code to re-read the table and redraw the grid.
        /// </summary>
        public void RefreshButtonClickEvent() {
            this.RefreshDataGridView();
        }

        /// <summary>
        /// Clears the designer's columns and adds eight text columns bound by DataPropertyName to
        /// SignalInfo properties. With AutoGenerateColumns off, SignalInfo members not listed here,
        /// such as sigIdx or isTarget, get no column.
        /// </summary>
        private void SetHeaderText_SignalListView() {
            this.dgvSignalList.Columns.Clear();
            this.dgvSignalList.AutoGenerateColumns = false;
            DataGridViewTextBoxColumn columnNo = new DataGridViewTextBoxColumn();
            columnNo.DataPropertyName = "idxNo";
            columnNo.HeaderText = "No.";
            columnNo.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            DataGridViewTextBoxColumn columnProdName = new DataGridViewTextBoxColumn();
            columnProdName.DataPropertyName = "prodName";
            columnProdName.HeaderText = "로직 이름";
            columnProdName.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            DataGridViewTextBoxColumn columnIssueDate = new DataGridViewTextBoxColumn();
            columnIssueDate.DataPropertyName = "issueDate";
            columnIssueDate.HeaderText = "시그널 발생일시";
            columnIssueDate.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            DataGridViewTextBoxColumn columnStockCode = new DataGridViewTextBoxColumn();
            columnStockCode.DataPropertyName = "stockCode";
            columnStockCode.HeaderText = "종목 코드";
            columnStockCode.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            DataGridViewTextBoxColumn columnStockName = new DataGridViewTextBoxColumn();
            columnStockName.DataPropertyName = "stockName";
            columnStockName.HeaderText = "종목 이름";
            columnStockName.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            DataGridViewTextBoxColumn columnTradeFlag = new DataGridViewTextBoxColumn();
            columnTradeFlag.DataPropertyName = "tradeText";
            columnTradeFlag.HeaderText = "주문 구분";
            columnTradeFlag.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            DataGridViewTextBoxColumn columnTradePrice = new DataGridViewTextBoxColumn();
            columnTradePrice.DataPropertyName = "tradePrice";
            columnTradePrice.HeaderText = "시그널 가격";
            columnTradePrice.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            DataGridViewTextBoxColumn columnCurrPrice = new DataGridViewTextBoxColumn();
            columnCurrPrice.DataPropertyName = "currentPrice";
            columnCurrPrice.HeaderText = "현재가";
            columnCurrPrice.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.dgvSignalList.Columns.Add(columnNo);
            this.dgvSignalList.Columns.Add(columnProdName);
            this.dgvSignalList.Columns.Add(columnIssueDate);
            this.dgvSignalList.Columns.Add(columnStockCode);
            this.dgvSignalList.Columns.Add(columnStockName);
            this.dgvSignalList.Columns.Add(columnTradeFlag);
            this.dgvSignalList.Columns.Add(columnTradePrice);
            this.dgvSignalList.Columns.Add(columnCurrPrice);
            foreach (DataGridViewColumn column in this.dgvSignalList.Columns) {
                column.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                // 12-pixel bold header font, set on each column after all eight are added.
                column.HeaderCell.Style.Font = new Font("맑은 고딕", 12F, FontStyle.Bold, GraphicsUnit.Pixel);
                column.HeaderCell.Style.ForeColor = Color.Black;
                column.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            }
            this.dgvSignalList.ColumnHeadersDefaultCellStyle.BackColor = Color.PeachPuff;
            // WinForms ignores custom header colors while header visual styles are on, so turning
            // them off lets the PeachPuff back color show.
            this.dgvSignalList.EnableHeadersVisualStyles = false;
        }
        private void RefreshDataGridView() {
            this._signalBaseList = this.Select_SIGNAL_ISSUE_BindingList();
            // Multiplying by 1.0 forces floating division: 45 rows give 45 / 20.0 = 2.25, ceiling
            // 3 pages, where integer division would give 2 and hide the last five rows.
            this._totPagesCount = Convert.ToInt32(Math.Ceiling(this._signalBaseList.Count * 1.0 / this._totPageRows));
            this.RefreshGridPagination();
            this.RebindGridForPageChange();
        }
        /// <summary>
        /// Reads the whole table ordered by issue_date descending and maps each row to a SignalInfo
        /// with display-ready strings. The list is created outside the try, so on any exception the
        /// rows added before the failure are still returned, down to an empty list.
        /// </summary>
        private BindingList<SignalInfo> Select_SIGNAL_ISSUE_BindingList() {
            BindingList<SignalInfo> signalInfoList = new BindingList<SignalInfo>();
            try {
                using (SqLiteUtil sqlite = new SqLiteUtil(SQLiteConfig.DataFile)) {
                    sqlite.OpenConnection();

                    // SQL Query
                    String tableName = "signal_issue";
                    StringBuilder sb = new StringBuilder();
                    sb.Append("SELECT * FROM ").Append(tableName);
                    sb.Append(" ORDER BY issue_date DESC ");
                    DataTable dt = sqlite.GetDataTable(sb.ToString());
                    // idxNo counts down from the row count, so with 3 rows the newest gets 3 and
                    // the oldest 1.
                    int idxNo = dt.Rows.Count;
                    for (int ix = 0; ix < dt.Rows.Count; ix += 1) {
                        // The stored date must be exactly 14 digits in yyyyMMddHHmmss form; any
                        // other value throws, ending the loop for that row and all later ones.
                        DateTime dateTime = DateTime.ParseExact(dt.Rows[ix].ReadString("issue_date"), "yyyyMMddHHmmss", null);
                        String _issueDate = dateTime.ToString("yyyy/MM/dd HH:mm:ss");
                        String _tradeFlag = dt.Rows[ix].ReadString("trade_flag");
                        // Only "B" maps to the buy label; every other value, including null or
                        // empty, maps to the sell label.
                        if ("B".Equals(_tradeFlag)) {
                            _tradeFlag = "매수";
                        }
                        else {
                            _tradeFlag = "매도";
                        }
                        SignalInfo signalInfo = new SignalInfo();
                        signalInfo.idxNo = idxNo--;
                        signalInfo.sigIdx = dt.Rows[ix].ReadString("sig_idx");
                        signalInfo.issueDate = _issueDate;
                        signalInfo.prodCode = dt.Rows[ix].ReadString("prod_code");
                        signalInfo.prodName = dt.Rows[ix].ReadString("prod_name");
                        signalInfo.logicCode = dt.Rows[ix].ReadString("logic_code");
                        signalInfo.stockCode = dt.Rows[ix].ReadString("stock_code");
                        signalInfo.stockName = dt.Rows[ix].ReadString("stock_name");
                        String flagYn = dt.Rows[ix].ReadString("is_target");
                        // Null, empty or "N" mean false; any other text means true. The same rule
                        // holds for is_processed and is_error below.
                        if (string.IsNullOrEmpty(flagYn) || "N".Equals(flagYn)) {
                            signalInfo.isTarget = false;
                        }
                        else {
                            signalInfo.isTarget = true;
                        }
                        flagYn = dt.Rows[ix].ReadString("is_processed");
                        if (string.IsNullOrEmpty(flagYn) || "N".Equals(flagYn)) {
                            signalInfo.isProcessed = false;
                        }
                        else {
                            signalInfo.isProcessed = true;
                        }
                        flagYn = dt.Rows[ix].ReadString("is_error");
                        if (string.IsNullOrEmpty(flagYn) || "N".Equals(flagYn)) {
                            signalInfo.isError = false;
                        }
                        else {
                            signalInfo.isError = true;
                        }
                        // The raw flag is kept in tradeFlag while the grid shows the translated
                        // tradeText.
                        signalInfo.tradeFlag = dt.Rows[ix].ReadString("trade_flag");
                        signalInfo.tradeText = _tradeFlag;
                        signalInfo.tradeDate = dt.Rows[ix].ReadString("trade_date");
                        // {0:n0} adds group separators with no decimals in the current culture, so
                        // 12345 is shown as "12,345" in an en-US culture.
                        signalInfo.tradePrice = string.Format("{0:n0}", dt.Rows[ix].ReadStringToInt("trade_price"));
                        signalInfo.currentPrice = string.Format("{0:n0}", dt.Rows[ix].ReadStringToInt("current_price"));
                        signalInfoList.Add(signalInfo);
                    }
                    // Closed explicitly inside the using block, before the SqLiteUtil is disposed.
                    sqlite.CloseConnection();
                }
            }
            catch (Exception ex) {
                _log.ErrorFormat("Exception : {0}", ex.Message);
            }
            return signalInfoList;
        }
        /// <summary>
        /// One handler for all nine paging buttons: arrows move relative to _currentPage, and
        /// numbered buttons jump to the page number in their Text.
        /// </summary>
        private void ToolStripButtonClick(object sender, EventArgs ea) {
            try {
                ToolStripButton btn = (ToolStripButton)sender;
                if (btn == this.btnBackward) {
                    this._currentPage--;
                }
                else if (btn == this.btnForward) {
                    this._currentPage++;
                }
                else if (btn == this.btnLast) {
                    this._currentPage = this._totPagesCount;
                }
                else if (btn == this.btnFirst) {
                    this._currentPage = 1;
                }
                else {
                    // RefreshGridPagination writes these texts with the invariant culture, so
                    // parsing with the same culture reads them back exactly.
                    this._currentPage = Convert.ToInt32(btn.Text, CultureInfo.InvariantCulture);
                }
                // Clamping keeps _currentPage within 1.._totPagesCount when an arrow click or a
                // stale button text steps past either end. The upper bound goes first, so with 0
                // pages the page still ends at 1.
                if (this._currentPage > this._totPagesCount) {
                    this._currentPage = this._totPagesCount;
                }
                if (this._currentPage < 1) {
                    this._currentPage = 1;
                }
                // Rebinds the grid for the new page first, then redraws the strip so the highlight
                // and arrow states match it.
                this.RebindGridForPageChange();
                this.RefreshGridPagination();
            }
            catch (Exception ex) {
                _log.ErrorFormat("Exception : {0}", ex.Message);
            }
        }
        /// <summary>
        /// Delegate types let the setters below call themselves again on the UI thread through
        /// Invoke.
        /// </summary>
        private delegate void DelegSetEnableToolStripButton(string itemName, Boolean value);
        private delegate void DelegSetVisibleToolStripButton(string itemName, Boolean value);
        private delegate void DelegSetColorToolStripButton(string itemName, Color bgColor, Color fgColor);
        /// <summary>
        /// Enables or disables the strip item whose Name matches itemName. Off the UI thread it
        /// re-enters itself synchronously through Invoke. The foreach casts every item to
        /// ToolStripButton, which holds for all nine items added in InitializeComponent, but any
        /// other item type would throw InvalidCastException.
        /// </summary>
        private void SetEnableToolStripButton(string itemName, Boolean value) {
            if (this.toolStripPaging.InvokeRequired) {
                var d = new DelegSetEnableToolStripButton(this.SetEnableToolStripButton);
                this.toolStripPaging.Invoke(d, new object[] { itemName, value });
            }
            else {
                foreach (ToolStripButton btn in this.toolStripPaging.Items) {
                    if (itemName == btn.Name) {
                        btn.Enabled = value;
                    }
                }
            }
        }
        /// <summary>
        /// Shows or hides the strip item whose Name matches itemName, marshalled to the UI thread
        /// the same way as SetEnableToolStripButton.
        /// </summary>
        private void SetVisibleToolStripButton(string itemName, Boolean value) {
            if (this.toolStripPaging.InvokeRequired) {
                var d = new DelegSetVisibleToolStripButton(this.SetVisibleToolStripButton);
                this.toolStripPaging.Invoke(d, new object[] { itemName, value });
            }
            else {
                foreach (ToolStripButton btn in this.toolStripPaging.Items) {
                    if (itemName == btn.Name) {
                        btn.Visible = value;
                    }
                }
            }
        }
        /// <summary>
        /// Sets both colors on the strip item whose Name matches itemName, marshalled to the UI
        /// thread the same way.
        /// </summary>
        private void SetColorToolStripButton(string itemName, Color bgColor, Color fgColor) {
            if (this.toolStripPaging.InvokeRequired) {
                var d = new DelegSetColorToolStripButton(this.SetColorToolStripButton);
                this.toolStripPaging.Invoke(d, new object[] { itemName, bgColor, fgColor });
            }
            else {
                foreach (ToolStripButton btn in this.toolStripPaging.Items) {
                    if (itemName == btn.Name) {
                        btn.BackColor = bgColor;
                        btn.ForeColor = fgColor;
                    }
                }
            }
        }
        /// <summary>
        /// Chooses a window of five page numbers around _currentPage. With 10 pages and page 6,
        /// start = 4 and buttons show 4..8. On page 9, 9 &gt; 10 - 2, so start = 6 and buttons show
        /// 6..10. With 5 pages or fewer, start stays 1 and buttons above the page count are hidden.
        /// </summary>
        private void RefreshGridPagination() {
            ToolStripButton[] pageBtn = new ToolStripButton[5] {
                toolStripBtn1, toolStripBtn2, toolStripBtn3, toolStripBtn4, toolStripBtn5
            };
            int startPageNo = 1;
            if (this._totPagesCount > 5 && this._currentPage > 2) {
                startPageNo = this._currentPage - 2;
            }
            if (this._totPagesCount > 5 && this._currentPage > this._totPagesCount - 2) {
                startPageNo = this._totPagesCount - 4;
            }
            // Makes everything visible first so buttons hidden on an earlier call come back when
            // the page count grows.
            foreach (ToolStripButton btn in this.toolStripPaging.Items) {
                this.SetVisibleToolStripButton(btn.Name, true);
            }
            for (int ix = startPageNo; ix < startPageNo + 5; ix++) {
                int bx = ix - startPageNo;
                if (ix > this._totPagesCount) {
                    this.SetVisibleToolStripButton(pageBtn[bx].Name, false);
                    continue;
                }
                pageBtn[bx].Text = ix.ToString(CultureInfo.InvariantCulture);
                // The current page is drawn white on black, all other pages black on white.
                if (ix == this._currentPage) {
                    SetColorToolStripButton(pageBtn[bx].Name, Color.Black, Color.White);
                }
                else {
                    SetColorToolStripButton(pageBtn[bx].Name, Color.White, Color.Black);
                }
            }
            if (this._currentPage == 1) {
                this.SetEnableToolStripButton(this.btnBackward.Name, false);
                this.SetEnableToolStripButton(this.btnFirst.Name, false);
            }
            else {
                this.SetEnableToolStripButton(this.btnBackward.Name, true);
                this.SetEnableToolStripButton(this.btnFirst.Name, true);
            }
            // On the last page, forward and last are disabled; with one page, both arrow pairs are
            // disabled. With 0 pages the current page is 1, so forward and last stay enabled.
            if (this._currentPage == this._totPagesCount) {
                this.SetEnableToolStripButton(this.btnForward.Name, false);
                this.SetEnableToolStripButton(this.btnLast.Name, false);
            }
            else {
                this.SetEnableToolStripButton(this.btnForward.Name, true);
                this.SetEnableToolStripButton(this.btnLast.Name, true);
            }
        }
        private delegate void DelegSetBildingList(DataGridView grid, BindingList<SignalInfo> signalList);
        /// <summary>
        /// Binds the given list to the grid, moving to the grid's UI thread through Invoke when
        /// called from another thread.
        /// </summary>
        private void SetBindingList(DataGridView grid, BindingList<SignalInfo> signalList) {
            if (grid.InvokeRequired) {
                var d = new DelegSetBildingList(this.SetBindingList);
                grid.Invoke(d, new object[] { grid, signalList });
            }
            else {
                grid.DataSource = signalList;
                grid.Refresh();
            }
        }
        /// <summary>
        /// Copies one page out of _signalBaseList: on page 3 with 45 rows, startRow = 40, rows
        /// 40..44 are copied, and the break stops at the end of the list.
        /// </summary>
        private void RebindGridForPageChange() {
            int startRow = (this._currentPage - 1) * this._totPageRows;
            this._signalTempList = new BindingList<SignalInfo>();
            for (int ix = startRow; ix < startRow + this._totPageRows; ix++) {
                if (ix >= this._signalBaseList.Count) {
                    break;
                }
                this._signalTempList.Add(this._signalBaseList[ix]);
            }
            this.SetBindingList(this.dgvSignalList, this._signalTempList);
        }
        /// <summary>
        /// Sends a SIG20_RR01 request with prodCode, pageNo and pageItemSize as string values to
        /// /app/user/SIG20_RR01 and logs the message's retData. When the client is null or not
        /// alive, it closes any progress window and sends nothing.
        /// </summary>
        public void REQUEST_NextPage(String pProdCode, int pPageNo, int pItemSize) {
            if (this._stompClient == null || this._stompClient.IsAlive == false) {
                if (this._progressForm != null) {
                    this._progressForm.Close();
                }
                return;
            }
            Dictionary<string, string> bodyValues = new Dictionary<string, string>() {
                { "prodCode", pProdCode },
                { "pageNo", Convert.ToString(pPageNo) },
                { "pageItemSize", Convert.ToString(pItemSize) },
            };
            TalvafenMessage talvafenMsg = ComposeTalvafenMessage.ComposeTalvafenMsg("SIG20_RR01", bodyValues);
            _log.InfoFormat("[{0}] - 시그널 목록 조회 : {1}", "SIG20_RR01", talvafenMsg.retData);
            this._stompClient.Send("/app/user/SIG20_RR01", talvafenMsg);
        }
        /// <summary>
        /// Uses the client from MainForm, warns and returns when it is missing or not alive, then
        /// requests server page 0; it does not re-read the local table itself.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e) {
            // 화면을 연 뒤 다시 로그인했으면 새 클라이언트로 요청한다.
            this._stompClient = MainForm._stompClient;
            if (this._stompClient == null || this._stompClient.IsAlive == false) {
                MessageBoxEx.Show(this, "현재 라씨 서버에 로그아웃 상태입니다.", "라씨 자동매매", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            this._pageNo = 0;
            this.REQUEST_NextPage("", this._pageNo, this._pageItemSize);
        }
        /// <summary>
        /// Increments _pageNo before sending, so the first click after a refresh asks for page 1;
        /// when the client check fails, _pageNo is left unchanged.
        /// </summary>
        private void btnMore_Click(object sender, EventArgs e) {
            // 화면을 연 뒤 다시 로그인했으면 새 클라이언트로 요청한다.
            this._stompClient = MainForm._stompClient;
            if (this._stompClient == null || this._stompClient.IsAlive == false) {
                MessageBoxEx.Show(this, "현재 라씨 서버에 로그아웃 상태입니다.", "라씨 자동매매", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            this._pageNo++;
            this.REQUEST_NextPage("", this._pageNo, this._pageItemSize);
        }
        /// <summary>
        /// The timer interval is 1000 ms, so the progress window is closed about 15 seconds after
        /// the timer starts.
        /// </summary>
        private void timerProgress_Tick(object sender, EventArgs e) {
            if (++this._timerCount == 15) {
                this.timerProgress.Stop();
                this.timerProgress.Enabled = false;
                if (this._progressForm != null) {
                    this._progressForm.Close();
                }
            }
        }

        /// <summary>
        /// Holds the timer so Dispose can release it along with the form.
        /// </summary>
        private IContainer components = null;
        private DataGridView dgvSignalList;
        /// <summary>
        /// Designer columns Column1 to Column7 are removed by Columns.Clear in SetHeaderText when
        /// the form loads.
        /// </summary>
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Column3;
        private DataGridViewTextBoxColumn Column4;
        private DataGridViewTextBoxColumn Column5;
        private DataGridViewTextBoxColumn Column6;
        private DataGridViewTextBoxColumn Column7;
        private Panel panel2;
        private ToolStrip toolStripPaging;
        private ToolStripButton btnFirst;
        private ToolStripButton btnBackward;
        private ToolStripButton toolStripBtn1;
        private ToolStripButton toolStripBtn2;
        private ToolStripButton toolStripBtn3;
        private ToolStripButton toolStripBtn4;
        private ToolStripButton toolStripBtn5;
        private ToolStripButton btnForward;
        private ToolStripButton btnLast;
        /// <summary>
        /// Public, unlike the other controls, so code outside the form can reach these two buttons.
        /// </summary>
        public Button btnRefresh;
        public Button btnMore;
        private Timer timerProgress;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a read-only grid filling the form with no row adding or deleting, a
        /// bottom panel holding the refresh button, the more button and the paging strip, and a
        /// 1000 ms timer. It wires Load, Activated and both button handlers, and routes all nine
        /// strip buttons to ToolStripButtonClick.
        /// </summary>
        private void InitializeComponent() {
            this.components = new Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle9 = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SignalListForm));
            this.btnRefresh = new Button();
            this.dgvSignalList = new DataGridView();
            this.Column1 = new DataGridViewTextBoxColumn();
            this.Column2 = new DataGridViewTextBoxColumn();
            this.Column3 = new DataGridViewTextBoxColumn();
            this.Column4 = new DataGridViewTextBoxColumn();
            this.Column5 = new DataGridViewTextBoxColumn();
            this.Column6 = new DataGridViewTextBoxColumn();
            this.Column7 = new DataGridViewTextBoxColumn();
            this.panel2 = new Panel();
            this.btnMore = new Button();
            this.toolStripPaging = new ToolStrip();
            this.btnFirst = new ToolStripButton();
            this.btnBackward = new ToolStripButton();
            this.toolStripBtn1 = new ToolStripButton();
            this.toolStripBtn2 = new ToolStripButton();
            this.toolStripBtn3 = new ToolStripButton();
            this.toolStripBtn4 = new ToolStripButton();
            this.toolStripBtn5 = new ToolStripButton();
            this.btnForward = new ToolStripButton();
            this.btnLast = new ToolStripButton();
            this.timerProgress = new Timer(this.components);
            ((ISupportInitialize)(this.dgvSignalList)).BeginInit();
            this.panel2.SuspendLayout();
            this.toolStripPaging.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new Point(154, 9);
            this.btnRefresh.Margin = new Padding(3, 4, 3, 4);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new Size(71, 30);
            this.btnRefresh.TabIndex = 0;
            this.btnRefresh.Text = "새로 고침";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
            // 
            // dgvSignalList
            // 
            this.dgvSignalList.AllowUserToAddRows = false;
            this.dgvSignalList.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = SystemColors.GradientInactiveCaption;
            this.dgvSignalList.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvSignalList.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.ColumnHeader;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = SystemColors.Control;
            dataGridViewCellStyle2.Font = new Font("맑은 고딕", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(129)));
            dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this.dgvSignalList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvSignalList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSignalList.Columns.AddRange(new DataGridViewColumn[] {
                this.Column1, this.Column2, this.Column3, this.Column4, this.Column5, this.Column6, this.Column7
            });
            this.dgvSignalList.Dock = DockStyle.Fill;
            this.dgvSignalList.Location = new Point(0, 0);
            this.dgvSignalList.Margin = new Padding(3, 4, 3, 4);
            this.dgvSignalList.Name = "dgvSignalList";
            this.dgvSignalList.ReadOnly = true;
            this.dgvSignalList.RowHeadersVisible = false;
            this.dgvSignalList.RowTemplate.Height = 23;
            this.dgvSignalList.Size = new Size(744, 562);
            this.dgvSignalList.TabIndex = 3;
            // 
            // Column1
            // 
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.Font = new Font("맑은 고딕", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(129)));
            this.Column1.DefaultCellStyle = dataGridViewCellStyle3;
            this.Column1.HeaderText = "로직명";
            this.Column1.MaxInputLength = 10;
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Width = 68;
            // 
            // Column2
            // 
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.Font = new Font("Consolas", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Column2.DefaultCellStyle = dataGridViewCellStyle4;
            this.Column2.HeaderText = "시그널 발생일시";
            this.Column2.MaxInputLength = 17;
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Width = 119;
            // 
            // Column3
            // 
            dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.Font = new Font("맑은 고딕", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(129)));
            this.Column3.DefaultCellStyle = dataGridViewCellStyle5;
            this.Column3.HeaderText = "종목코드";
            this.Column3.MaxInputLength = 6;
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.Width = 80;
            // 
            // Column4
            // 
            dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.Font = new Font("맑은 고딕", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(129)));
            this.Column4.DefaultCellStyle = dataGridViewCellStyle6;
            this.Column4.HeaderText = "종목명";
            this.Column4.MaxInputLength = 30;
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            this.Column4.Width = 68;
            // 
            // Column5
            // 
            dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.Font = new Font("맑은 고딕", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(129)));
            this.Column5.DefaultCellStyle = dataGridViewCellStyle7;
            this.Column5.HeaderText = "주문구분";
            this.Column5.MaxInputLength = 10;
            this.Column5.Name = "Column5";
            this.Column5.ReadOnly = true;
            this.Column5.Width = 80;
            // 
            // Column6
            // 
            dataGridViewCellStyle8.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle8.Font = new Font("Consolas", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle8.Format = "###,##0";
            dataGridViewCellStyle8.NullValue = "-";
            this.Column6.DefaultCellStyle = dataGridViewCellStyle8;
            this.Column6.HeaderText = "시그널 가격";
            this.Column6.MaxInputLength = 12;
            this.Column6.Name = "Column6";
            this.Column6.ReadOnly = true;
            this.Column6.Width = 95;
            // 
            // Column7
            // 
            dataGridViewCellStyle9.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle9.Font = new Font("Consolas", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle9.Format = "#,##0";
            dataGridViewCellStyle9.NullValue = "-";
            this.Column7.DefaultCellStyle = dataGridViewCellStyle9;
            this.Column7.HeaderText = "현재가";
            this.Column7.MaxInputLength = 12;
            this.Column7.Name = "Column7";
            this.Column7.ReadOnly = true;
            this.Column7.Width = 68;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnMore);
            this.panel2.Controls.Add(this.btnRefresh);
            this.panel2.Controls.Add(this.toolStripPaging);
            this.panel2.Dock = DockStyle.Bottom;
            this.panel2.Location = new Point(0, 511);
            this.panel2.Margin = new Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(744, 51);
            this.panel2.TabIndex = 5;
            // 
            // btnMore
            // 
            this.btnMore.Location = new Point(550, 9);
            this.btnMore.Margin = new Padding(3, 4, 3, 4);
            this.btnMore.Name = "btnMore";
            this.btnMore.Size = new Size(71, 30);
            this.btnMore.TabIndex = 0;
            this.btnMore.Text = "더 보기";
            this.btnMore.UseVisualStyleBackColor = true;
            this.btnMore.Click += new EventHandler(this.btnMore_Click);
            // 
            // toolStripPaging
            // 
            this.toolStripPaging.Dock = DockStyle.None;
            this.toolStripPaging.Font = new Font("Consolas", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.toolStripPaging.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStripPaging.Items.AddRange(new ToolStripItem[] {
                this.btnFirst, this.btnBackward, this.toolStripBtn1, this.toolStripBtn2, this.toolStripBtn3,
                this.toolStripBtn4, this.toolStripBtn5, this.btnForward, this.btnLast
            });
            this.toolStripPaging.Location = new Point(280, 14);
            this.toolStripPaging.Name = "toolStripPaging";
            this.toolStripPaging.Size = new Size(210, 25);
            this.toolStripPaging.TabIndex = 2;
            this.toolStripPaging.Text = "toolStrip1";
            // 
            // btnFirst
            // 
            this.btnFirst.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnFirst.Image = global::CybeRex.Properties.Resources.if_rewind;
            this.btnFirst.ImageTransparentColor = Color.Magenta;
            this.btnFirst.Name = "btnFirst";
            this.btnFirst.Size = new Size(23, 22);
            this.btnFirst.Text = "ButtonFirst";
            this.btnFirst.Click += new EventHandler(this.ToolStripButtonClick);
            // 
            // btnBackward
            // 
            this.btnBackward.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnBackward.Image = global::CybeRex.Properties.Resources.if_left;
            this.btnBackward.ImageTransparentColor = Color.Magenta;
            this.btnBackward.Name = "btnBackward";
            this.btnBackward.Size = new Size(23, 22);
            this.btnBackward.Text = "ButtonBackward";
            this.btnBackward.Click += new EventHandler(this.ToolStripButtonClick);
            // 
            // toolStripBtn1
            // 
            this.toolStripBtn1.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripBtn1.Image = ((Image)(resources.GetObject("toolStripBtn1.Image")));
            this.toolStripBtn1.ImageTransparentColor = Color.Magenta;
            this.toolStripBtn1.Name = "toolStripBtn1";
            this.toolStripBtn1.Size = new Size(23, 22);
            this.toolStripBtn1.Text = "1";
            this.toolStripBtn1.Click += new EventHandler(this.ToolStripButtonClick);
            // 
            // toolStripBtn2
            // 
            this.toolStripBtn2.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripBtn2.Image = ((Image)(resources.GetObject("toolStripBtn2.Image")));
            this.toolStripBtn2.ImageTransparentColor = Color.Magenta;
            this.toolStripBtn2.Name = "toolStripBtn2";
            this.toolStripBtn2.Size = new Size(23, 22);
            this.toolStripBtn2.Text = "2";
            this.toolStripBtn2.Click += new EventHandler(this.ToolStripButtonClick);
            // 
            // toolStripBtn3
            // 
            this.toolStripBtn3.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripBtn3.Image = ((Image)(resources.GetObject("toolStripBtn3.Image")));
            this.toolStripBtn3.ImageTransparentColor = Color.Magenta;
            this.toolStripBtn3.Name = "toolStripBtn3";
            this.toolStripBtn3.Size = new Size(23, 22);
            this.toolStripBtn3.Text = "3";
            this.toolStripBtn3.Click += new EventHandler(this.ToolStripButtonClick);
            // 
            // toolStripBtn4
            // 
            this.toolStripBtn4.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripBtn4.Image = ((Image)(resources.GetObject("toolStripBtn4.Image")));
            this.toolStripBtn4.ImageTransparentColor = Color.Magenta;
            this.toolStripBtn4.Name = "toolStripBtn4";
            this.toolStripBtn4.Size = new Size(23, 22);
            this.toolStripBtn4.Text = "4";
            this.toolStripBtn4.Click += new EventHandler(this.ToolStripButtonClick);
            // 
            // toolStripBtn5
            // 
            this.toolStripBtn5.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripBtn5.Image = ((Image)(resources.GetObject("toolStripBtn5.Image")));
            this.toolStripBtn5.ImageTransparentColor = Color.Magenta;
            this.toolStripBtn5.Name = "toolStripBtn5";
            this.toolStripBtn5.Size = new Size(23, 22);
            this.toolStripBtn5.Text = "5";
            this.toolStripBtn5.Click += new EventHandler(this.ToolStripButtonClick);
            // 
            // btnForward
            // 
            this.btnForward.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnForward.Image = global::CybeRex.Properties.Resources.if_right;
            this.btnForward.ImageTransparentColor = Color.Magenta;
            this.btnForward.Name = "btnForward";
            this.btnForward.Size = new Size(23, 22);
            this.btnForward.Text = "ButtonForward";
            this.btnForward.Click += new EventHandler(this.ToolStripButtonClick);
            // 
            // btnLast
            // 
            this.btnLast.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnLast.Image = global::CybeRex.Properties.Resources.if_fast_forward;
            this.btnLast.ImageTransparentColor = Color.Magenta;
            this.btnLast.Name = "btnLast";
            this.btnLast.Size = new Size(23, 22);
            this.btnLast.Text = "ButtonLast";
            this.btnLast.Click += new EventHandler(this.ToolStripButtonClick);
            // 
            // timerProgress
            // 
            this.timerProgress.Interval = 1000;
            this.timerProgress.Tick += new EventHandler(this.timerProgress_Tick);
            // 
            // SignalListForm
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(744, 562);
            this.ControlBox = false;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.dgvSignalList);
            this.Font = new Font("맑은 고딕", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(129)));
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "SignalListForm";
            this.Text = "시그널 발생 목록";
            this.Activated += new EventHandler(this.SignalListForm_Activated);
            this.Load += new EventHandler(this.SignalListForm_Load);
            ((ISupportInitialize)(this.dgvSignalList)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.toolStripPaging.ResumeLayout(false);
            this.toolStripPaging.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
