/*
 * Shows the locally stored order and execution rows in a read-only grid. On refresh, it first
 * pulls today's order list from the broker with the t0425 query and updates still-open orders in
 * the local table. A refresh either sends the query and waits for the asynchronous ReceiveData or
 * ReceiveMessage callback, which queues a grid reload on the UI thread, or reloads the grid at
 * once when no query can be sent. One query object is created in the constructor and reused for
 * every request, and its res file is reloaded each time. Load builds the fixed columns before the
 * first refresh, while Activated only reloads from the local table.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using XA_DATASETLib;

using CybeRex.FormData;
using CybeRex.SQLite;

namespace CybeRex.Forms
{
    /// <summary>
    /// user_order_info 의 주문/체결 내역을 보여준다. 새로고침은 먼저 당일 미체결(N, P) 주문의 상태를
    /// 증권사(t0425)에서 받아 갱신한 다음 목록을 다시 읽는다.
    /// </summary>
    public class OrderListForm : Form
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Rebuilt from scratch on every reload and bound as the grid's DataSource. Its items hold
        /// display-formatted strings, not raw stored values.
        /// </summary>
        private BindingList<OrderInfo> _orderList;
        private XAQuery _xq_t0425;

        public OrderListForm()
        {
            InitializeComponent();

            _xq_t0425 = new XAQueryClass();
            // The handlers are attached once, so the reply to every later request arrives through
            // XaQuery_ReceiveData or XaQuery_ReceiveMessage.
            _xq_t0425.ReceiveData += new _IXAQueryEvents_ReceiveDataEventHandler(XaQuery_ReceiveData);
            _xq_t0425.ReceiveMessage += new _IXAQueryEvents_ReceiveMessageEventHandler(XaQuery_ReceiveMessage);
        }

        #region OrderListForm.cs
        private void OrderListForm_Load(object sender, EventArgs e)
        {
            // Columns must exist, with auto-generation turned off, before the first DataSource
            // binding; otherwise the grid would generate its own columns from OrderInfo.
            DataGridViewHeaderSetting();

            RefreshButtonClickEvent();
        }

        private void OrderListForm_Activated(object sender, EventArgs e)
        {
            // Activation only rereads the local table and does not query the broker, so statuses
            // change here only through a refresh.
            RefreshDataGridView();
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            RefreshButtonClickEvent();
        }

        /// <summary>
        /// 새로고침. 다른 스레드(자동매매)에서 호출되면 UI 스레드로 넘긴다. 증권사에 로그인되어 있고 계좌가
        /// 선택되어 있으면 t0425 응답을 받은 뒤에 목록을 갱신한다.
        /// </summary>
        public void RefreshButtonClickEvent()
        {
            // For example, when a trading thread calls this, BeginInvoke queues this same method
            // on the UI thread and returns without waiting for the refresh.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(RefreshButtonClickEvent));
                return;
            }

            // When the query is sent, the grid reload is left to the response callbacks. When it
            // is not sent (no session, no selected account, or a send error), the stored rows are
            // shown right away.
            if (!Request_t0425())
            {
                RefreshDataGridView();
            }
        }

        /// <summary>
        /// 당일 주문/체결 내역(t0425) 요청. 요청하지 못하면 false.
        /// </summary>
        private bool Request_t0425()
        {
            UserOrderInfo usrOrderInfo = MainForm._usrOrderInfo;
            // Every precondition comes from MainForm's static state: a connected session and a
            // selected account number. The password is passed as stored and is not checked here.
            if ((MainForm._xaSession == null) || (!MainForm._xaSession.IsConnected()) ||
                (usrOrderInfo == null) || String.IsNullOrEmpty(usrOrderInfo.selectedAccNo))
            {
                return false;
            }

            try
            {
                // The res file is loaded on every request before any field is set; its path is
                // MainForm._xingApiPath with "t0425.res" appended.
                _xq_t0425.LoadFromResFile(MainForm._xingApiPath + "t0425.res");
                _xq_t0425.SetFieldData("t0425InBlock", "accno", 0, usrOrderInfo.selectedAccNo);     // 계좌 번호
                _xq_t0425.SetFieldData("t0425InBlock", "passwd", 0, usrOrderInfo.selectedAccPw);    // 비밀번호
                _xq_t0425.SetFieldData("t0425InBlock", "expcode", 0, "");                           // 종목 번호(전체)
                _xq_t0425.SetFieldData("t0425InBlock", "chegb", 0, "0");                            // 체결 구분(전체)
                _xq_t0425.SetFieldData("t0425InBlock", "medosu", 0, "0");                           // 매매 구분(전체)
                _xq_t0425.SetFieldData("t0425InBlock", "sortgb", 0, "1");                           // 정렬 순서(주문번호 역순)
                // An empty continuation key asks for the first page only. This form never sends a
                // follow-up request, so only rows in that one reply are applied.
                _xq_t0425.SetFieldData("t0425InBlock", "cts_ordno", 0, "");                         // 연속 조회 키

                int nReqId = _xq_t0425.Request(false);
                // A negative id means the request was not sent and no reply will come, so
                // returning false makes the caller reload immediately.
                if (nReqId < 0)
                {
                    _log.ErrorFormat("[t0425] 주문/체결 내역 조회 요청 오류 : [{0}] {1}", nReqId, _xq_t0425.GetErrorMessage(nReqId));
                    return false;
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception : {0}", ex.Message);
                return false;
            }

            return true;
        }

        private void XaQuery_ReceiveData(string szTrCode)
        {
            if ("t0425".Equals(szTrCode))
            {
                Process_recv_t0425();
            }

            // The reload runs for any TR code, and it runs after the update so the grid shows the
            // rows just written.
            BeginRefreshDataGridView();
        }

        private void XaQuery_ReceiveMessage(bool bIsSystemError, string nMessageCode, string szMessage)
        {
            int nCode;
            // Codes below 1000 are ignored and the reload is left to XaQuery_ReceiveData. For
            // example, "00000" parses to 0 and does nothing, while a code of 1000 or more, a
            // non-numeric code or a system error is logged and triggers a reload.
            if (bIsSystemError || !Int32.TryParse(nMessageCode, out nCode) || (nCode >= 1000))
            {
                // 조회 오류 시 ReceiveData 는 오지 않으므로 저장된 내역만 다시 보여준다.
                _log.ErrorFormat("[t0425] 주문/체결 내역 조회 오류 : [{0}] {1}", nMessageCode, szMessage);
                BeginRefreshDataGridView();
            }
        }

        /// <summary>
        /// t0425 응답 중 당일 미체결(N), 부분체결(P) 주문의 체결 수량, 체결 가격, 잔량을 반영한다.
        /// </summary>
        private void Process_recv_t0425()
        {
            try
            {
                // 당일 미체결/부분체결 주문 (증권사 주문 번호 -> 저장된 주문 번호)
                String today = DateTime.Now.ToString("yyyyMMdd");
                // Keys are parsed numbers, so leading zeros don't matter: a stored "0012345" and a
                // reply "12345" both map to 12345, and the stored text is kept to address the
                // local row. If two stored orders parse to the same number, the one read later
                // wins.
                Dictionary<long, String> openOrders = new Dictionary<long, String>();
                foreach (OrderInfo ordInfo in QueryLocalTable.Select_USER_ORDER_INFO_ByStock(null))
                {
                    long ordNo;
                    // Only rows with status N or P whose order date starts with today's yyyyMMdd
                    // are candidates. Other orders, older orders and non-numeric order numbers are
                    // never touched by the reply.
                    if (("N".Equals(ordInfo.orderStat) || "P".Equals(ordInfo.orderStat)) &&
                        (ordInfo.orderDate != null) && ordInfo.orderDate.StartsWith(today) &&
                        Int64.TryParse(ordInfo.orderNo, out ordNo))
                    {
                        openOrders[ordNo] = ordInfo.orderNo;
                    }
                }

                int nCount = _xq_t0425.GetBlockCount("t0425OutBlock1");
                for (int i = 0; i < nCount; i++)
                {
                    long ordNo;
                    // Reply rows whose order number doesn't parse, or doesn't match an open local
                    // order, are skipped.
                    if (!Int64.TryParse(_xq_t0425.GetFieldData("t0425OutBlock1", "ordno", i), out ordNo) ||
                        !openOrders.ContainsKey(ordNo))
                    {
                        continue;
                    }

                    OrderStatusInfo statInfo = new OrderStatusInfo();
                    // The stored order number text, not the broker's, is written so the update
                    // targets the local row exactly as it is stored.
                    statInfo.orderNo = openOrders[ordNo];
                    statInfo.stockCode = _xq_t0425.GetFieldData("t0425OutBlock1", "expcode", i);
                    statInfo.remainQty = _xq_t0425.GetFieldData("t0425OutBlock1", "ordrem", i);
                    statInfo.contractQty = _xq_t0425.GetFieldData("t0425OutBlock1", "cheqty", i);
                    statInfo.contractPrice = _xq_t0425.GetFieldData("t0425OutBlock1", "cheprice", i);
                    statInfo.orderDesc = _xq_t0425.GetFieldData("t0425OutBlock1", "status", i);

                    // 체결 없이 잔량이 0 이면 취소된 주문이다.
                    if ("0".Equals(statInfo.remainQty) && "0".Equals(statInfo.contractQty))
                    {
                        // The test compares the exact text "0". For example, ordrem "0" with
                        // cheqty "0" is cancelled here, while ordrem "0" with cheqty "10" goes to
                        // the status update below.
                        QueryLocalTable.Update_USER_ORDER_INFO_Cancel(statInfo);
                        continue;
                    }

                    // Partly filled, fully filled and still-open orders all take this path,
                    // carrying the reply's remaining quantity, executed quantity, executed price
                    // and status text.
                    QueryLocalTable.Update_USER_ORDER_INFO_OrderStatus(statInfo);
                }
            }
            catch (Exception ex)
            {
                // An exception ends the loop, so rows after the failing one stay unchanged. The
                // caller still queues the reload, because the exception is caught here.
                _log.ErrorFormat("Exception : {0}", ex.Message);
            }
        }

        /// <summary>
        /// 증권사 응답 스레드에서 UI 스레드로 목록 갱신을 넘긴다.
        /// </summary>
        private void BeginRefreshDataGridView()
        {
            try
            {
                // BeginInvoke queues the reload and returns at once. It throws when the form has
                // no window handle, for example after it is closed; that exception is caught and
                // logged here.
                this.BeginInvoke(new MethodInvoker(RefreshDataGridView));
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception : {0}", ex.Message);
            }
        }

        /// <summary>
        /// 저장된 주문/체결 내역을 다시 읽어서 그리드에 표시한다. 일시는 yyyy/MM/dd HH:mm:ss, 수량과 가격은
        /// 천 단위 구분으로 보여준다.
        /// </summary>
        private void RefreshDataGridView()
        {
            // A new list is bound on every reload rather than clearing the old one, so the grid
            // gets a full rebind.
            _orderList = new BindingList<OrderInfo>();
            foreach (OrderInfo ordInfo in QueryLocalTable.Select_USER_ORDER_INFO_ByStock(null))
            {
                // Fields are overwritten in place with display text, so these objects serve only
                // for display after this point.
                ordInfo.orderVolume = FormatNumber(ordInfo.orderVolume);
                ordInfo.orderPrice = FormatNumber(ordInfo.orderPrice);
                ordInfo.contractVolume = FormatNumber(ordInfo.contractVolume);
                ordInfo.contractPrice = FormatNumber(ordInfo.contractPrice);
                ordInfo.orderDate = FormatDate(ordInfo.orderDate);
                ordInfo.contractDate = FormatDate(ordInfo.contractDate);
                _orderList.Add(ordInfo);
            }

            // Assigning the new DataSource rebinds the rows to the fixed columns, and Refresh
            // repaints the grid.
            dgvOrderList.DataSource = _orderList;
            dgvOrderList.Refresh();
        }

        /// <summary>
        /// Parses with the current culture and prints with group separators and no decimals:
        /// "1500000" becomes "1,500,000" and "1234.6" becomes "1,235". Non-numeric text or null is
        /// returned unchanged.
        /// </summary>
        private static String FormatNumber(String pValue)
        {
            decimal value;
            if (decimal.TryParse(pValue, out value))
            {
                return String.Format("{0:n0}", value);
            }
            return pValue;
        }

        /// <summary>
        /// Only text in exactly the 14-character yyyyMMddHHmmss form is reformatted, so a time part
        /// "093015" becomes "09:30:15". Anything else is returned as is, including null, empty text
        /// or an 8-digit date.
        /// </summary>
        private static String FormatDate(String pValue)
        {
            DateTime value;
            if (DateTime.TryParseExact(pValue, "yyyyMMddHHmmss", null, System.Globalization.DateTimeStyles.None, out value))
            {
                return value.ToString("yyyy/MM/dd HH:mm:ss");
            }
            return pValue;
        }
        #endregion

        #region OrderListForm.Designer.cs
        /// <summary>
        /// 그리드 컬럼은 OrderInfo 의 속성 이름(DataPropertyName)으로 바인딩한다.
        /// </summary>
        private void DataGridViewHeaderSetting()
        {
            dgvOrderList.Columns.Clear();
            dgvOrderList.AutoGenerateColumns = false; // 그리드뷰에서 자동으로 컬럼 설정 사용 해제

            // Each row holds a property name, header text and alignment code: "R" is right, "L" is
            // left and anything else is centered. Row order here is the on-screen column order.
            String[,] columns = new String[,]
            {
                { "idxNo",          "No.",      "C" },
                { "prodName",       "상품",     "L" },
                { "stockName",      "종목",     "L" },
                { "tradeText",      "매매구분", "C" },
                { "orderStat",      "상태",     "C" },
                { "orderVolume",    "주문수량", "R" },
                { "orderPrice",     "주문가격", "R" },
                { "contractVolume", "체결수량", "R" },
                { "contractPrice",  "체결가격", "R" },
                { "orderDate",      "주문일시", "C" },
                { "contractDate",   "체결일시", "C" },
                { "dataDesc",       "비고",     "L" }
            };

            for (int i = 0; i < columns.GetLength(0); i++)
            {
                DataGridViewTextBoxColumn dgvCol = new DataGridViewTextBoxColumn();
                // DataPropertyName must match an OrderInfo property name exactly, or the column
                // stays empty.
                dgvCol.DataPropertyName = columns[i, 0];
                dgvCol.HeaderText = columns[i, 1];
                dgvCol.ReadOnly = true; // 데이터 수정 불가
                dgvCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                if ("R".Equals(columns[i, 2]))
                {
                    dgvCol.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                }
                else if ("L".Equals(columns[i, 2]))
                {
                    dgvCol.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                }
                else
                {
                    dgvCol.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                }
                dgvCol.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dgvCol.HeaderCell.Style.Font = new Font("맑은 고딕", 12F, FontStyle.Bold, GraphicsUnit.Pixel);
                dgvCol.HeaderCell.Style.ForeColor = Color.Black;
                dgvOrderList.Columns.Add(dgvCol);
            }
            // 비고는 남은 폭을 채운다.
            dgvOrderList.Columns[columns.GetLength(0) - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            dgvOrderList.ColumnHeadersDefaultCellStyle.BackColor = Color.PeachPuff;
            // Turning off header visual styles is what lets the PeachPuff back color and the
            // header font set above take effect.
            dgvOrderList.EnableHeadersVisualStyles = false;
        }

        private IContainer components = null;
        private DataGridView dgvOrderList;
        private Panel panel1;
        public Button btnRefresh;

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
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            this.dgvOrderList = new DataGridView();
            this.panel1 = new Panel();
            this.btnRefresh = new Button();
            ((ISupportInitialize)(this.dgvOrderList)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvOrderList
            // 
            this.dgvOrderList.AllowUserToAddRows = false;
            this.dgvOrderList.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = SystemColors.GradientInactiveCaption;
            this.dgvOrderList.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = SystemColors.Control;
            dataGridViewCellStyle2.Font = new Font("맑은 고딕", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(129)));
            dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this.dgvOrderList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvOrderList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvOrderList.Dock = DockStyle.Fill;
            this.dgvOrderList.Location = new Point(0, 0);
            this.dgvOrderList.Margin = new Padding(3, 4, 3, 4);
            this.dgvOrderList.Name = "dgvOrderList";
            this.dgvOrderList.ReadOnly = true;
            this.dgvOrderList.RowHeadersVisible = false;
            this.dgvOrderList.RowTemplate.Height = 23;
            this.dgvOrderList.Size = new Size(744, 511);
            this.dgvOrderList.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnRefresh);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 511);
            this.panel1.Margin = new Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(744, 51);
            this.panel1.TabIndex = 1;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new Point(12, 9);
            this.btnRefresh.Margin = new Padding(3, 4, 3, 4);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new Size(80, 30);
            this.btnRefresh.TabIndex = 0;
            this.btnRefresh.Text = "새로고침";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
            // 
            // OrderListForm
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(744, 562);
            this.ControlBox = false;
            this.Controls.Add(this.dgvOrderList);
            this.Controls.Add(this.panel1);
            this.Font = new Font("맑은 고딕", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(129)));
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "OrderListForm";
            this.Text = "주문/체결 내역";
            this.Activated += new EventHandler(this.OrderListForm_Activated);
            this.Load += new EventHandler(this.OrderListForm_Load);
            ((ISupportInitialize)(this.dgvOrderList)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
