/*
 * Shows today's rows from the local SQLite timeline table in a read-only grid, twenty rows per
 * page, with a strip of five numbered page buttons. Load builds the bound columns and resets to
 * page one, and each later activation reloads the data but keeps the current page.
 * RefreshDataGridView fills _signalBaseList and works out the page count. It and the click handler
 * then redraw the button strip and copy the current page's slice into the grid. Every write to the
 * strip's button states and to the grid's data source goes through helpers that switch to the UI
 * thread with Invoke when needed.
 */
using log4net;
using CybeRex.FormData;
using CybeRex.Properties;
using CybeRex.SQLite;
using CybeRex.Utils;
using StompHelper;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace CybeRex.Forms
{
    public class TimelineForm : Form
    {
        /// <summary>
        /// Holds every row of today's query, newest first; it is replaced on each refresh, and
        /// paging only reads slices of it.
        /// </summary>
        private BindingList<SignalInfo> _signalBaseList;
        /// <summary>
        /// The slice bound to the grid for the current page; a new list is built on every page
        /// change.
        /// </summary>
        private BindingList<SignalInfo> _signalTempList;
        private StompClient _stompClient;

        /// <summary>
        /// One log4net logger for the form type; both catch blocks write only the exception message
        /// to it.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// One-based page number; the clamps in RefreshDataGridView and ToolStripButtonClick keep
        /// it at least 1 even when there are zero pages.
        /// </summary>
        private int _currentPage = 1;
        private int _totPagesCount = 1;
        /// <summary>
        /// Rows per page; both the page count and the slice start divide or multiply by it, so it
        /// must stay above zero.
        /// </summary>
        private int _totPageRows = 20;
        public TimelineForm(StompClient pStompClient)
        {
            InitializeComponent();

            _stompClient = pStompClient;
        }

        #region SignalTimelineForm.cs
        /// <summary>
        /// Runs each time the form gains focus, so the grid re-reads the database and picks up rows
        /// stored since the last view.
        /// </summary>
        private void SignalTimelineForm_Activated(object sender, EventArgs e)
        {
            RefreshDataGridView();
        }

        /// <summary>
        /// Columns are built before the first bind so the grid has bound columns when the data
        /// source is set.
        /// </summary>
        private void SignalTimelineForm_Load(object sender, EventArgs e)
        {
            DataGridViewHeaderSetting();

            _currentPage = 1;

            RefreshDataGridView();
        }
        #endregion

        #region SignalTimelineForm.Designer.cs
        #region BindingSource
        private void DataGridViewHeaderSetting()
        {
            // Clearing drops the three designer columns from InitializeComponent; with
            // AutoGenerateColumns off only the three columns below appear, and each
            // DataPropertyName must match a SignalInfo property name exactly.
            dgvSigInfoList.Columns.Clear();
            dgvSigInfoList.AutoGenerateColumns = false; // 그리드뷰에서 자동으로 컬럼 설정 사용 해제

            DataGridViewTextBoxColumn wDgvColIdx = new DataGridViewTextBoxColumn();
            wDgvColIdx.DataPropertyName = "idxNo";
            wDgvColIdx.HeaderText = "No.";
            wDgvColIdx.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            wDgvColIdx.AutoSizeMode = DataGridViewAutoSizeColumnMode.None; // 사이즈 조정가능 타입 중 NONE 선택
            wDgvColIdx.Resizable = DataGridViewTriState.False; // 컬럼 사이즈 조정 불가능하도록 설정
            wDgvColIdx.ReadOnly = true; // 데이터 수정 불가
            wDgvColIdx.MinimumWidth = 100;
            wDgvColIdx.Width = 100;

            DataGridViewTextBoxColumn wDgvColTradeDate = new DataGridViewTextBoxColumn();
            wDgvColTradeDate.DataPropertyName = "tradeDate";
            wDgvColTradeDate.HeaderText = "발생 일시";
            wDgvColTradeDate.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            wDgvColTradeDate.AutoSizeMode = DataGridViewAutoSizeColumnMode.None; // 사이즈 조정가능 타입 중 NONE 선택
            wDgvColTradeDate.Resizable = DataGridViewTriState.False; // 컬럼 사이즈 조정 불가능하도록 설정
            wDgvColTradeDate.ReadOnly = true; // 데이터 수정 불가
            wDgvColTradeDate.MinimumWidth = 150;
            wDgvColTradeDate.Width = 200;

            DataGridViewTextBoxColumn wDgvColDataDesc = new DataGridViewTextBoxColumn();
            wDgvColDataDesc.DataPropertyName = "dataDesc";
            wDgvColDataDesc.HeaderText = "발생 내역";
            wDgvColDataDesc.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            wDgvColDataDesc.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            dgvSigInfoList.Columns.Add(wDgvColIdx);
            dgvSigInfoList.Columns.Add(wDgvColTradeDate);
            dgvSigInfoList.Columns.Add(wDgvColDataDesc);

            foreach (DataGridViewColumn dgvCol in dgvSigInfoList.Columns)
            {
                dgvCol.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                // The header font is 12 pixels, set in pixel units rather than points like the
                // rest of the form.
                dgvCol.HeaderCell.Style.Font = new System.Drawing.Font("맑은 고딕", 12F, FontStyle.Bold, GraphicsUnit.Pixel);
                dgvCol.HeaderCell.Style.ForeColor = Color.White;
            }

            // 그리드뷰 컬럼 헤더 백그라운드 칼라 설정
            dgvSigInfoList.ColumnHeadersDefaultCellStyle.BackColor = Color.DarkOrange;
            // With visual styles on, the system theme paints the headers and the orange background
            // set just above is ignored.
            dgvSigInfoList.EnableHeadersVisualStyles = false;
        }

        /// <summary>
        /// 메인 리스트 데이터 조회 후 그리드 리프레쉬 및 페이지네이션 처리
        /// </summary>
        private void RefreshDataGridView()
        {
            // 데이터 조회
            _signalBaseList = SelectDataforGrid();

            // Pages are rounded up. For example, 41 rows give 3 pages and 0 rows give 0 pages.
            // _currentPage is not reset here, so reactivating the window keeps the page the user
            // was on, or the last page when there are fewer pages now.
            _totPagesCount = Convert.ToInt32(Math.Ceiling(_signalBaseList.Count * 1.0 / _totPageRows));
            if (_currentPage > _totPagesCount)
            {
                // Math.Max keeps the page at 1 when the query returns no rows and the page count
                // is 0.
                _currentPage = Math.Max(_totPagesCount, 1);
            }

            // 페이징처리 UI 그리기
            RefreshGridPagination();

            // 메인 리스트 그리드 출력
            RebindGridForPageChange();
        }

        private BindingList<SignalInfo> SelectDataforGrid()
        {
            BindingList<SignalInfo> result = new BindingList<SignalInfo> { };

            try
            {
                // A connection is opened per call, and the using block disposes it even when the
                // query throws.
                using (var sqliteCon = new SqLiteUtil(SQLiteConfig.DataFile))
                {
                    sqliteCon.OpenConnection();

                    string tableName = "siginfo_timeline";

                    StringBuilder sbQuery = new StringBuilder();
                    sbQuery.Append("SELECT * FROM ").Append(tableName);
                    // Filters by text: the first ten characters of reg_date must equal today's
                    // local date as yyyy-MM-dd, so only today's rows come back.
                    sbQuery.Append(" WHERE SUBSTR(reg_date,1,10) = '").Append(DateTime.Now.ToString("yyyy-MM-dd")).Append("'");
                    sbQuery.Append(" ORDER BY reg_date DESC ");

                    DataTable dtData = sqliteCon.GetDataTable(sbQuery.ToString());

                    // Numbers count down because rows arrive newest first: with 3 rows the newest
                    // gets 3 and the oldest 1.
                    int idxNo = dtData.Rows.Count;

                    for (int i = 0; i < dtData.Rows.Count; i++)
                    {
                        // The cast needs the SQLite layer to return reg_date as a DateTime; any
                        // other type throws and is caught below.
                        DateTime tradeDate = (DateTime)dtData.Rows[i]["reg_date"];
                        string tradeDateStr = tradeDate.ToString("yyyy/MM/dd HH:mm:ss");

                        result.Add(new SignalInfo
                        {
                            idxNo = idxNo--,
                            tradeDate = tradeDateStr,
                            dataDesc = (string)dtData.Rows[i]["data_desc"]
                        });
                    }

                    sqliteCon.CloseConnection();
                }
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown, so the caller gets whatever rows were
                // added before the failure, possibly none, and the grid shows just those.
                log.ErrorFormat("Exception : {0}", ex.Message);
            }
            return result;
        }

        #region 페이지 처리

        /// <summary>
        /// These delegates let the three setters below call themselves again on the UI thread.
        /// </summary>
        private delegate void DelegSetEnableToolStripButton(string itemName, bool value);
        private delegate void DelegSetVisibleToolStripButton(string itemName, bool value);
        private delegate void DelegSetColorToolStripButton(string itemName, Color bgColor, Color fgColor);

        /// <summary>
        /// Handles all nine strip buttons: arrows step one page or jump to an end, and numbered
        /// buttons jump to the page written in their Text by RefreshGridPagination.
        /// </summary>
        private void ToolStripButtonClick(Object sender, EventArgs ea)
        {
            try
            {
                ToolStripButton button = (ToolStripButton)sender;

                if (button == btnBackward)
                {
                    _currentPage--;
                }
                else if (button == btnForward)
                {
                    _currentPage++;
                }
                else if (button == btnLast)
                {
                    _currentPage = _totPagesCount;
                }
                else if (button == btnFirst)
                {
                    _currentPage = 1;
                }
                else
                {
                    _currentPage = Convert.ToInt32(button.Text, CultureInfo.InvariantCulture);
                }
                // The upper clamp runs before the lower one, so with zero pages the page drops to
                // 0 and is then raised back to 1.
                if (_currentPage > _totPagesCount)
                {
                    _currentPage = _totPagesCount;
                }
                if (_currentPage < 1)
                {
                    _currentPage = 1;
                }

                // 메인 리스트 그리드 출력
                RebindGridForPageChange();

                // 페이징처리 UI 그리기
                RefreshGridPagination();
            }
            catch (Exception ex)
            {
                log.ErrorFormat("Exception : {0}", ex.Message);
            }
        }

        /// <summary>
        /// Items are matched by Name, so callers pass item.Name; off the UI thread the method
        /// re-invokes itself through Invoke and returns.
        /// </summary>
        private void SetEnableToolStripButton(string itemName, bool value)
        {
            if (toolStripPaging.InvokeRequired)
            {
                toolStripPaging.Invoke(new DelegSetEnableToolStripButton(SetEnableToolStripButton), new object[] { itemName, value });
                return;
            }
            // The foreach cast requires every item in toolStripPaging to be a ToolStripButton; any
            // other item type in the strip would throw InvalidCastException here.
            foreach (ToolStripButton item in toolStripPaging.Items)
            {
                if (itemName == item.Name)
                {
                    item.Enabled = value;
                }
            }
        }

        private void SetVisibleToolStripButton(string itemName, bool value)
        {
            if (toolStripPaging.InvokeRequired)
            {
                toolStripPaging.Invoke(new DelegSetVisibleToolStripButton(SetVisibleToolStripButton), new object[] { itemName, value });
                return;
            }
            foreach (ToolStripButton item in toolStripPaging.Items)
            {
                if (itemName == item.Name)
                {
                    item.Visible = value;
                }
            }
        }

        private void SetColorToolStripButton(string itemName, Color bgColor, Color fgColor)
        {
            if (toolStripPaging.InvokeRequired)
            {
                toolStripPaging.Invoke(new DelegSetColorToolStripButton(SetColorToolStripButton), new object[] { itemName, bgColor, fgColor });
                return;
            }
            foreach (ToolStripButton item in toolStripPaging.Items)
            {
                if (itemName == item.Name)
                {
                    item.BackColor = bgColor;
                    item.ForeColor = fgColor;
                }
            }
        }

        /// <summary>
        /// 메인 리스트 그리드에서 페이지 클릭 시
        /// 페이징처리 UI 그리기
        /// </summary>
        private void RefreshGridPagination()
        {
            // Slot idx in this array shows page firstPageNo + idx.
            ToolStripButton[] toolStripBtnArray = { toolStripBtn1, toolStripBtn2, toolStripBtn3, toolStripBtn4, toolStripBtn5 };

            // Picks a five-page window around the current page. With 10 pages and page 6, first is
            // 4 (pages 4 to 8); with page 9 the second check overrides it to 6 (pages 6 to 10);
            // with five or fewer pages it stays 1.
            int firstPageNo = 1;
            if (_totPagesCount > 5 && _currentPage > 2)
            {
                firstPageNo = _currentPage - 2;
            }
            if (_totPagesCount > 5 && _currentPage > _totPagesCount - 2)
            {
                firstPageNo = _totPagesCount - 4;
            }

            // Everything is made visible first so slots hidden on an earlier draw come back; the
            // loop below then hides slots past the last page, e.g. slots 4 and 5 when there are 3
            // pages.
            foreach (ToolStripButton item in toolStripPaging.Items)
            {
                SetVisibleToolStripButton(item.Name, true);
            }

            for (int pageNo = firstPageNo; pageNo < firstPageNo + 5; pageNo++)
            {
                int idx = pageNo - firstPageNo;
                if (pageNo > _totPagesCount)
                {
                    SetVisibleToolStripButton(toolStripBtnArray[idx].Name, false);
                    continue;
                }

                // Text is set directly rather than through an Invoke helper, so this method has to
                // run on the UI thread.
                toolStripBtnArray[idx].Text = pageNo.ToString(CultureInfo.InvariantCulture);
                // The current page is drawn inverted, white on black, and every other slot black
                // on white.
                if (pageNo == _currentPage)
                {
                    SetColorToolStripButton(toolStripBtnArray[idx].Name, Color.Black, Color.White);
                }
                else
                {
                    SetColorToolStripButton(toolStripBtnArray[idx].Name, Color.White, Color.Black);
                }
            }

            // With a single page this and the check below both match, so all four arrow buttons
            // are disabled.
            if (_currentPage == 1)
            {
                SetEnableToolStripButton(btnBackward.Name, false);
                SetEnableToolStripButton(btnFirst.Name, false);
            }
            else
            {
                SetEnableToolStripButton(btnBackward.Name, true);
                SetEnableToolStripButton(btnFirst.Name, true);
            }

            if (_currentPage == _totPagesCount)
            {
                SetEnableToolStripButton(btnForward.Name, false);
                SetEnableToolStripButton(btnLast.Name, false);
            }
            else
            {
                SetEnableToolStripButton(btnForward.Name, true);
                SetEnableToolStripButton(btnLast.Name, true);
            }
        }

        private delegate void DelegSetBildingList(DataGridView grid, BindingList<SignalInfo> signalList);

        /// <summary>
        /// Off the UI thread the call is re-invoked through Invoke; replacing DataSource rebinds
        /// the grid to the new page list.
        /// </summary>
        private void SetBindingList(DataGridView grid, BindingList<SignalInfo> signalList)
        {
            if (grid.InvokeRequired)
            {
                grid.Invoke(new DelegSetBildingList(SetBindingList), new object[] { grid, signalList });
                return;
            }

            grid.DataSource = signalList;
            grid.Refresh();
        }

        /// <summary>
        /// 메인 리스트 그리드에서 페이지 클릭 시
        /// 메인 리스트 그리드 출력
        /// </summary>
        private void RebindGridForPageChange()
        {
            // Zero-based index of the page's first row: page 3 starts at 40 and takes rows 40 to
            // 59, or fewer on the last page because the loop stops at the list end.
            int currRowIdx = (_currentPage - 1) * _totPageRows;
            _signalTempList = new BindingList<SignalInfo> { };

            for (int rowidx = currRowIdx; rowidx < currRowIdx + _totPageRows; rowidx++)
            {
                if (rowidx >= _signalBaseList.Count)
                    break;

                _signalTempList.Add(_signalBaseList[rowidx]);
            }
            SetBindingList(dgvSigInfoList, _signalTempList);
        }
        #endregion
        #endregion

        #region Windows Form 디자이너에서 생성한 코드
        private IContainer components = null;
        private DataGridView dgvSigInfoList;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Column3;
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
        private Panel panel2;

        /// <summary>
        /// Disposes the designer component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the grid with three unbound placeholder columns that Load later replaces, a strip
        /// of nine buttons all wired to ToolStripButtonClick with numbered texts starting at 1 to
        /// 5, and hooks Activated and Load last.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle alternatingRowStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle columnHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle column1Style = new DataGridViewCellStyle();
            DataGridViewCellStyle column2Style = new DataGridViewCellStyle();
            DataGridViewCellStyle column3Style = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TimelineForm));
            this.dgvSigInfoList = new DataGridView();
            this.Column1 = new DataGridViewTextBoxColumn();
            this.Column2 = new DataGridViewTextBoxColumn();
            this.Column3 = new DataGridViewTextBoxColumn();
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
            this.panel2 = new Panel();
            ((ISupportInitialize)(this.dgvSigInfoList)).BeginInit();
            this.toolStripPaging.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvSigInfoList
            // 
            this.dgvSigInfoList.AllowUserToAddRows = false;
            this.dgvSigInfoList.AllowUserToDeleteRows = false;
            this.dgvSigInfoList.AllowUserToResizeRows = false;
            alternatingRowStyle.BackColor = Color.SeaShell;
            this.dgvSigInfoList.AlternatingRowsDefaultCellStyle = alternatingRowStyle;
            columnHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            columnHeaderStyle.BackColor = SystemColors.Control;
            columnHeaderStyle.Font = new Font("맑은 고딕", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(129)));
            columnHeaderStyle.ForeColor = SystemColors.WindowText;
            columnHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            columnHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            columnHeaderStyle.WrapMode = DataGridViewTriState.False;
            this.dgvSigInfoList.ColumnHeadersDefaultCellStyle = columnHeaderStyle;
            this.dgvSigInfoList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSigInfoList.Columns.AddRange(new DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3});
            this.dgvSigInfoList.Dock = DockStyle.Fill;
            this.dgvSigInfoList.Location = new Point(0, 0);
            this.dgvSigInfoList.Margin = new Padding(3, 4, 3, 4);
            this.dgvSigInfoList.Name = "dgvSigInfoList";
            this.dgvSigInfoList.ReadOnly = true;
            this.dgvSigInfoList.RowHeadersVisible = false;
            this.dgvSigInfoList.RowTemplate.Height = 23;
            this.dgvSigInfoList.Size = new Size(744, 562);
            this.dgvSigInfoList.TabIndex = 3;
            // 
            // Column1
            // 
            column1Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            column1Style.Font = new Font("맑은 고딕", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(129)));
            this.Column1.DefaultCellStyle = column1Style;
            this.Column1.HeaderText = "발생 일시";
            this.Column1.MaxInputLength = 17;
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Width = 247;
            // 
            // Column2
            // 
            column2Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            column2Style.Font = new Font("맑은 고딕", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(129)));
            this.Column2.DefaultCellStyle = column2Style;
            this.Column2.HeaderText = "구분";
            this.Column2.MaxInputLength = 30;
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Width = 247;
            // 
            // Column3
            // 
            column3Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
            column3Style.Font = new Font("맑은 고딕", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(129)));
            this.Column3.DefaultCellStyle = column3Style;
            this.Column3.HeaderText = "발생 내역";
            this.Column3.MaxInputLength = 200;
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.Width = 247;
            // 
            // toolStripPaging
            // 
            this.toolStripPaging.Anchor = AnchorStyles.Top;
            this.toolStripPaging.Dock = DockStyle.None;
            this.toolStripPaging.Font = new Font("Consolas", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.toolStripPaging.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStripPaging.Items.AddRange(new ToolStripItem[] {
            this.btnFirst,
            this.btnBackward,
            this.toolStripBtn1,
            this.toolStripBtn2,
            this.toolStripBtn3,
            this.toolStripBtn4,
            this.toolStripBtn5,
            this.btnForward,
            this.btnLast});
            this.toolStripPaging.Location = new Point(245, 14);
            this.toolStripPaging.Name = "toolStripPaging";
            this.toolStripPaging.Size = new Size(210, 25);
            this.toolStripPaging.TabIndex = 2;
            this.toolStripPaging.Text = "toolStrip1";
            // 
            // btnFirst
            // 
            this.btnFirst.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnFirst.Image = Resources.if_rewind;
            this.btnFirst.ImageTransparentColor = Color.Magenta;
            this.btnFirst.Name = "btnFirst";
            this.btnFirst.Size = new Size(23, 22);
            this.btnFirst.Text = "ButtonFirst";
            this.btnFirst.Click += new EventHandler(this.ToolStripButtonClick);
            // 
            // btnBackward
            // 
            this.btnBackward.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnBackward.Image = Resources.if_left;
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
            this.btnForward.Image = Resources.if_right;
            this.btnForward.ImageTransparentColor = Color.Magenta;
            this.btnForward.Name = "btnForward";
            this.btnForward.Size = new Size(23, 22);
            this.btnForward.Text = "ButtonForward";
            this.btnForward.Click += new EventHandler(this.ToolStripButtonClick);
            // 
            // btnLast
            // 
            this.btnLast.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnLast.Image = Resources.if_fast_forward;
            this.btnLast.ImageTransparentColor = Color.Magenta;
            this.btnLast.Name = "btnLast";
            this.btnLast.Size = new Size(23, 22);
            this.btnLast.Text = "ButtonLast";
            this.btnLast.Click += new EventHandler(this.ToolStripButtonClick);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.toolStripPaging);
            this.panel2.Dock = DockStyle.Bottom;
            this.panel2.Location = new Point(0, 511);
            this.panel2.Margin = new Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(744, 51);
            this.panel2.TabIndex = 6;
            // 
            // TimelineForm
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(744, 562);
            this.ControlBox = false;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.dgvSigInfoList);
            this.Font = new Font("맑은 고딕", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(129)));
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "TimelineForm";
            this.Text = "시그널 정보 타임라인";
            this.Activated += new EventHandler(this.SignalTimelineForm_Activated);
            this.Load += new EventHandler(this.SignalTimelineForm_Load);
            ((ISupportInitialize)(this.dgvSigInfoList)).EndInit();
            this.toolStripPaging.ResumeLayout(false);
            this.toolStripPaging.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        #endregion
    }
}
