/*
 * Shows one broker account: its balance figures, the products in use and a grid of held stocks.
 * SetUserAccountInfo is the entry point, called from Load, from the caller, after a password check
 * and from the timer; it moves to the UI thread, clears the view when the session or confirmed
 * account is missing, and otherwise starts the 10-second refreshTimer and a refresh.
 * RefreshAccountData runs Process_AccountData on a pool thread under _LOCK_MNG_STOCK: two broker
 * queries yield the asset figures, and Rebuild_UserManagedStock rewrites the local
 * user_managed_stock table from holdings and order history. The UI thread then binds the grid to
 * that table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using log4net;
using XA_DATASETLib;

using CybeRex.FormData;
using CybeRex.Order;
using CybeRex.Json.User;
using CybeRex.SQLite;

namespace CybeRex.Forms
{
    /// <summary>
    /// 실시간 현황: 계좌 선택과 비밀번호 확인, 자산 현황, 이용중인 상품, 보유(관리) 종목.
    /// 보유 종목은 증권사 잔고(t0424)와 주문 내역(user_order_info)으로 user_managed_stock 을 다시 만든 뒤 표시한다.
    /// </summary>
    public class ManagedStockForm : Form
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        // user_managed_stock 재구성 중 여부. SellStock 은 이 값이 false 가 될 때까지 기다린다.
        public static bool _start_init_userMgrStk = false;

        // 재구성(삭제 후 입력)이 두 스레드에서 겹치지 않도록 잠금.
        private static readonly object _LOCK_MNG_STOCK = new object();

        /// <summary>
        /// Raised with the account number and password only after CSPAQ12200 accepts them; this
        /// form never writes selectedAccNo or selectedAccPw itself, yet every refresh reads them
        /// from _usrOrderInfo.
        /// </summary>
        public event ToMainAccInfoObjectHandler ToMainAccInfoObject;

        /// <summary>
        /// Shared with the caller; its selectedAccNo and selectedAccPw decide which account every
        /// refresh queries.
        /// </summary>
        private UserOrderInfo _usrOrderInfo;
        /// <summary>
        /// Runs parallel to cboAccount.Items: entry i holds the bare account number for combo entry
        /// i, which shows number and name.
        /// </summary>
        private List<String> _accNoList = new List<String>();
        private TalvafenAssetData _assetData;
        /// <summary>
        /// True from the start of a refresh until its UI-thread callback runs; it is read and
        /// written only on the UI thread, so timer ticks are skipped while a refresh is still out.
        /// </summary>
        private Boolean _isRefreshing = false;

        public ManagedStockForm(UserOrderInfo pUserOrderInfo)
        {
            InitializeComponent();

            _usrOrderInfo = pUserOrderInfo;
        }

        #region ManagedStockForm.cs
        /// <summary>
        /// Columns are built before the first data bind so the grid, with AutoGenerateColumns off,
        /// shows only the listed properties.
        /// </summary>
        private void ManagedStockForm_Load(object sender, EventArgs e)
        {
            DataGridViewHeaderSetting();

            SetUserAccountInfo(_usrOrderInfo);
        }

        /// <summary>
        /// 로그인/계좌/상품 정보가 바뀌면 메인 화면이 호출한다. 세션이나 계좌가 없으면 화면을 지우고
        /// 자동매매 상태 변경을 알린다.
        /// </summary>
        public void SetUserAccountInfo(UserOrderInfo pUserOrderInfo)
        {
            // Stored before the handle check, so a call made before the form is shown is not lost:
            // Load later repeats it with this object.
            _usrOrderInfo = pUserOrderInfo;

            // 화면이 아직 없으면 Load 에서 다시 호출된다.
            if (!IsHandleCreated || IsDisposed)
            {
                return;
            }
            // 라씨 수신 스레드에서 호출된 경우 UI 스레드에서 실행.
            if (InvokeRequired)
            {
                // BeginInvoke queues the same call without waiting, so the background caller
                // continues at once.
                BeginInvoke((MethodInvoker)delegate { SetUserAccountInfo(pUserOrderInfo); });
                return;
            }

            // The product list is shown even when logged out, since it needs only _usrOrderInfo.
            DisplayUsingProdInfo();

            if (!IsValidSession())
            {
                // 이베스트 로그아웃 상태: 계좌 목록까지 지운다.
                _accNoList.Clear();
                cboAccount.Items.Clear();
                txtAccPw.Text = "";
                ClearAccountData();

                if (MainForm._autoTradeStatus != null)
                {
                    MainForm._autoTradeStatus.RaiseEvent("이베스트 로그아웃");
                }
                return;
            }

            // Reached only with a live session; the account list is reloaded on each call so
            // accounts added to or removed from the session show up.
            LoadAccountList();

            // A combo selection alone does not count; only an account confirmed through
            // btnConfirm_Click and held in selectedAccNo starts refreshing.
            if (String.IsNullOrEmpty(_usrOrderInfo.selectedAccNo))
            {
                ClearAccountData();

                if (MainForm._autoTradeStatus != null)
                {
                    MainForm._autoTradeStatus.RaiseEvent("계좌 미선택");
                }
                return;
            }

            // 계좌가 확인된 동안 주기적으로 갱신.
            refreshTimer.Start();
            // Refreshes at once rather than waiting 10 seconds for the first tick.
            RefreshAccountData();
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            if (!IsValidSession() || (cboAccount.SelectedIndex < 0))
            {
                MessageBox.Show(this, "이베스트 서버에 로그인한 후 계좌를 선택하세요.", "라씨 자동매매",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Same index as the combo, giving the account number without the name suffix.
            String accNo = _accNoList[cboAccount.SelectedIndex];
            String accPw = txtAccPw.Text;
            if (String.IsNullOrEmpty(accPw))
            {
                MessageBox.Show(this, "계좌 비밀번호를 입력하세요.", "라씨 자동매매",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // 증권사 응답은 다른 스레드에서 기다린다.
            btnConfirm.Enabled = false;
            // The query blocks until the broker answers, so it runs on a pool thread, and the
            // disabled button prevents a second request meanwhile.
            ThreadPool.QueueUserWorkItem(delegate
            {
                String errMsg;
                // Same query as the asset refresh; here only acceptance matters and the returned
                // data are discarded.
                XAQueryClass xqCSPAQ12200 = Request_CSPAQ12200(accNo, accPw, out errMsg);

                RunOnUiThread(delegate
                {
                    btnConfirm.Enabled = true;
                    if (xqCSPAQ12200 == null)
                    {
                        // 증권사가 거부한 경우 계좌는 설정하지 않는다.
                        _log.ErrorFormat("계좌 비밀번호 확인 실패. 계좌 : {0}, 사유 : {1}", accNo, errMsg);
                        MessageBox.Show(this, errMsg, "라씨 자동매매", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    _log.InfoFormat("계좌 비밀번호 확인 완료. 계좌 : {0}", accNo);
                    if (ToMainAccInfoObject != null)
                    {
                        ToMainAccInfoObject(accNo, accPw);
                    }
                    // Re-run with the same object so the confirmed account is reselected and the
                    // timer starts, provided selectedAccNo is set by then.
                    SetUserAccountInfo(_usrOrderInfo);
                });
            });
        }

        private void refreshTimer_Tick(object sender, EventArgs e)
        {
            // When the session drops or the account is cleared, SetUserAccountInfo empties the
            // view and ClearAccountData stops this timer.
            if (!IsValidSession() || String.IsNullOrEmpty(_usrOrderInfo.selectedAccNo))
            {
                SetUserAccountInfo(_usrOrderInfo);
                return;
            }

            // 이전 갱신이 끝나지 않았으면 건너뛴다.
            if (!_isRefreshing)
            {
                RefreshAccountData();
            }
        }
        #endregion

        #region 화면 표시
        private Boolean IsValidSession()
        {
            // The null check comes first, so IsConnected is never called on a missing session.
            return (MainForm._xaSession != null) && MainForm._xaSession.IsConnected();
        }

        /// <summary>
        /// 이베스트 세션의 계좌 목록. 확인된 계좌가 있으면 그 계좌를 선택한다.
        /// </summary>
        private void LoadAccountList()
        {
            // Keeps the current combo choice across the reload; with nothing selected it falls
            // back to the confirmed account.
            String selAccNo = (cboAccount.SelectedIndex < 0) ? _usrOrderInfo.selectedAccNo : _accNoList[cboAccount.SelectedIndex];

            _accNoList.Clear();
            cboAccount.Items.Clear();
            int accCount = MainForm._xaSession.GetAccountListCount();
            for (int i = 0; i < accCount; i++)
            {
                String accNo = MainForm._xaSession.GetAccountList(i);
                _accNoList.Add(accNo);
                cboAccount.Items.Add(String.Format("{0} ({1})", accNo, MainForm._xaSession.GetAccountName(accNo)));
            }

            // A confirmed account overrides the combo choice.
            if (!String.IsNullOrEmpty(_usrOrderInfo.selectedAccNo))
            {
                selAccNo = _usrOrderInfo.selectedAccNo;
            }
            // An unknown or missing account gives -1. Example: accounts A and B with C wanted
            // gives -1, so A (index 0) is selected; with no accounts the index stays -1 on an
            // empty combo.
            int selIdx = _accNoList.IndexOf(selAccNo ?? "");
            cboAccount.SelectedIndex = ((selIdx < 0) && (accCount > 0)) ? 0 : selIdx;
        }

        private void DisplayUsingProdInfo()
        {
            lstUsingProd.Items.Clear();
            if ((_usrOrderInfo == null) || (_usrOrderInfo.listUsingProdInfo == null))
            {
                return;
            }

            foreach (JSON_USR20_01 prodInfo in _usrOrderInfo.listUsingProdInfo)
            {
                // Each line reads "name  (start ~ end)" with the dates as stored.
                lstUsingProd.Items.Add(String.Format("{0}  ({1} ~ {2})", prodInfo.prodName, prodInfo.startDate, prodInfo.endDate));
            }
        }

        private void DisplayAssetData(TalvafenAssetData pAssetData)
        {
            // orderableAmt is kept raw and formatted here, while the other three already hold
            // formatted text.
            lblDepositTotal.Text = (pAssetData == null) ? "" : pAssetData.depositTotalStr;
            lblOrderableAmt.Text = (pAssetData == null) ? "" : ToAmountStr(pAssetData.orderableAmt);
            lblDepositAssets.Text = (pAssetData == null) ? "" : pAssetData.depositAssetsStr;
            lblTotalAssets.Text = (pAssetData == null) ? "" : pAssetData.totalAssetsStr;
        }

        private void ClearAccountData()
        {
            // Once stopped, refreshing resumes only when SetUserAccountInfo finds a live session
            // and a confirmed account.
            refreshTimer.Stop();

            _assetData = null;
            DisplayAssetData(null);
            // An empty list keeps the columns but removes all rows.
            dgvMngStock.DataSource = new BindingList<ManagedStock>();
        }

        /// <summary>
        /// 자산 조회와 관리 종목 재구성은 다른 스레드에서 하고, 끝나면 UI 스레드에서 표시한다.
        /// </summary>
        private void RefreshAccountData()
        {
            // Read on the UI thread before queuing, so the worker and the check in its callback
            // use the same account even if the selection changes meanwhile.
            String accNo = _usrOrderInfo.selectedAccNo;
            String accPw = _usrOrderInfo.selectedAccPw;

            _isRefreshing = true;
            ThreadPool.QueueUserWorkItem(delegate
            {
                TalvafenAssetData assetData = null;
                // Any exception is logged and leaves assetData null, so the callback only clears
                // _isRefreshing and shows nothing.
                try
                {
                    lock (_LOCK_MNG_STOCK)
                    {
                        assetData = Process_AccountData(accNo, accPw);
                    }
                }
                catch (Exception ex)
                {
                    _log.ErrorFormat("Exception : {0}", ex.Message);
                }

                RunOnUiThread(delegate
                {
                    // Cleared before the checks so a failed or discarded refresh does not block
                    // later ticks.
                    _isRefreshing = false;
                    // 그 사이에 로그아웃 했거나 계좌가 바뀌었으면 표시하지 않는다.
                    if ((assetData == null) || !IsValidSession() || (accNo != _usrOrderInfo.selectedAccNo))
                    {
                        return;
                    }

                    _assetData = assetData;
                    DisplayAssetData(_assetData);
                    // Rows come from the local table that Rebuild_UserManagedStock just wrote, not
                    // straight from the query objects.
                    dgvMngStock.DataSource = QueryLocalTable.Select_USER_MANAGED_STOCK_BindingList(null);
                });
            });
        }

        private void RunOnUiThread(MethodInvoker pAction)
        {
            try
            {
                // BeginInvoke needs a window handle; without one, or once disposed, the action is
                // dropped.
                if (IsHandleCreated && !IsDisposed)
                {
                    BeginInvoke(pAction);
                }
            }
            catch (Exception ex)
            {
                // 화면이 닫히는 중이면 표시하지 않는다.
                _log.ErrorFormat("Exception : {0}", ex.Message);
            }
        }

        private static String ToAmountStr(String pAmount)
        {
            Decimal amount;
            // Parses with invariant culture and NumberStyles.Number; text that does not parse,
            // such as an empty field, shows as 0. "n0" adds group separators and drops decimals,
            // so "1234567.89" gives "1,234,568" in a culture that groups with commas.
            if (!Decimal.TryParse(pAmount, NumberStyles.Number, CultureInfo.InvariantCulture, out amount))
            {
                amount = 0;
            }
            return String.Format("{0:n0}", amount);
        }
        #endregion

        #region 증권사 조회 (CSPAQ12200, t0424) 및 관리 종목 재구성
        /// <summary>
        /// 예수금, 주문가능금액, 예탁자산(CSPAQ12200)과 추정자산(t0424)을 조회하고 보유 종목으로
        /// user_managed_stock 을 다시 만든다. 조회 실패 시 null.
        /// </summary>
        private TalvafenAssetData Process_AccountData(String pAccNo, String pAccPw)
        {
            String errCode;
            String errMsg;
            // The queries run in sequence: if CSPAQ12200 fails, t0424 is never sent and the table
            // is left as it was.
            XAQueryClass xqCSPAQ12200 = Request_CSPAQ12200(pAccNo, pAccPw, out errMsg);
            if (xqCSPAQ12200 == null)
            {
                _log.ErrorFormat("[CSPAQ12200] 계좌 자산 조회 실패 : {0}", errMsg);
                return null;
            }

            XAQueryClass xqT0424 = new XAQueryClass();
            xqT0424.LoadFromResFile(MainForm._xingApiPath + "t0424.res");
            xqT0424.SetFieldData("t0424InBlock", "accno", 0, pAccNo);
            xqT0424.SetFieldData("t0424InBlock", "passwd", 0, pAccPw);
            xqT0424.SetFieldData("t0424InBlock", "prcgb", 0, "1");        // 단가 구분 : 평균단가
            xqT0424.SetFieldData("t0424InBlock", "chegb", 0, "2");        // 체결 구분 : 체결기준
            xqT0424.SetFieldData("t0424InBlock", "dangb", 0, "0");        // 단일가 구분 : 정규장
            xqT0424.SetFieldData("t0424InBlock", "charge", 0, "1");       // 제비용 포함
            xqT0424.SetFieldData("t0424InBlock", "cts_expcode", 0, "");
            if (!XaQueryRequest.Request(xqT0424, out errCode, out errMsg))
            {
                _log.ErrorFormat("[t0424] 계좌 잔고 조회 실패 : {0}", errMsg);
                return null;
            }

            // Raw strings are kept next to the formatted ones.
            TalvafenAssetData assetData = new TalvafenAssetData();
            assetData.depositTotal = xqCSPAQ12200.GetFieldData("CSPAQ12200OutBlock2", "Dps", 0);
            assetData.depositTotalStr = ToAmountStr(assetData.depositTotal);
            assetData.orderableAmt = xqCSPAQ12200.GetFieldData("CSPAQ12200OutBlock2", "MnyOrdAbleAmt", 0);
            assetData.depositAssets = xqCSPAQ12200.GetFieldData("CSPAQ12200OutBlock2", "DpsastTotamt", 0);
            assetData.depositAssetsStr = ToAmountStr(assetData.depositAssets);
            assetData.totalAssets = xqT0424.GetFieldData("t0424OutBlock", "sunamt", 0);
            assetData.totalAssetsStr = ToAmountStr(assetData.totalAssets);

            // The rebuild runs only after both queries succeed, so a failed refresh keeps the
            // previous table contents.
            Rebuild_UserManagedStock(xqT0424);

            return assetData;
        }

        /// <summary>
        /// 보유 종목 중 상품의 매수 주문(취소 C, 오류 E 제외)으로 산 종목은 관리 종목(Y)으로 그 상품과
        /// 매수 일시를, 나머지는 N 으로 user_managed_stock 에 넣는다.
        /// </summary>
        private void Rebuild_UserManagedStock(XAQueryClass pXqT0424)
        {
            // Set before the delete, so the flag is up from the moment the table is empty; finally
            // clears it even if an insert throws.
            _start_init_userMgrStk = true;
            try
            {
                QueryLocalTable.Delete_TABLE_Data("user_managed_stock");

                // Each output row is one holding; with zero rows the table stays empty after the
                // delete.
                int stockCount = pXqT0424.GetBlockCount("t0424OutBlock1");
                for (int i = 0; i < stockCount; i++)
                {
                    ManagedStock mngStock = new ManagedStock();
                    mngStock.stockCode = pXqT0424.GetFieldData("t0424OutBlock1", "expcode", i);
                    mngStock.stockName = pXqT0424.GetFieldData("t0424OutBlock1", "hname", i);
                    mngStock.holdingVolume = pXqT0424.GetFieldData("t0424OutBlock1", "janqty", i);
                    mngStock.buyPrice = pXqT0424.GetFieldData("t0424OutBlock1", "pamt", i);
                    mngStock.currentPrice = pXqT0424.GetFieldData("t0424OutBlock1", "price", i);
                    mngStock.evalAmt = pXqT0424.GetFieldData("t0424OutBlock1", "appamt", i);
                    mngStock.profitAmt = pXqT0424.GetFieldData("t0424OutBlock1", "dtsunik", i);
                    mngStock.profitRate = pXqT0424.GetFieldData("t0424OutBlock1", "sunikrt", i);
                    mngStock.managedYN = "N";

                    // 최근 주문부터 확인한다.
                    foreach (OrderInfo orderInfo in QueryLocalTable.Select_USER_ORDER_INFO_ByStock(mngStock.stockCode))
                    {
                        // The first order that qualifies, in the order the query returns them,
                        // decides: a buy (B) that is neither cancelled (C) nor in error (E) and
                        // carries a product code. Example: a cancelled buy followed by a buy for
                        // product P marks the stock Y with P and that order's date.
                        if ("B".Equals(orderInfo.tradeFlag) &&
                            !"C".Equals(orderInfo.orderStat) &&
                            !"E".Equals(orderInfo.orderStat) &&
                            !String.IsNullOrEmpty(orderInfo.prodCode))
                        {
                            mngStock.managedYN = "Y";
                            mngStock.prodCode = orderInfo.prodCode;
                            mngStock.prodName = orderInfo.prodName;
                            mngStock.buyDate = orderInfo.orderDate;
                            break;
                        }
                    }

                    // Every holding gets a row, managed or not; rows left at N carry no product or
                    // buy date.
                    QueryLocalTable.Insert_USER_MANAGED_STOCK(mngStock);
                }
            }
            finally
            {
                _start_init_userMgrStk = false;
            }
        }

        /// <summary>
        /// 계좌 번호와 비밀번호로 CSPAQ12200 을 조회한다. 거부되면 null 과 증권사 메시지.
        /// </summary>
        private XAQueryClass Request_CSPAQ12200(String pAccNo, String pAccPw, out String pErrMsg)
        {
            String errCode;
            XAQueryClass xqCSPAQ12200 = new XAQueryClass();
            xqCSPAQ12200.LoadFromResFile(MainForm._xingApiPath + "CSPAQ12200.res");
            xqCSPAQ12200.SetFieldData("CSPAQ12200InBlock1", "RecCnt", 0, "1");
            xqCSPAQ12200.SetFieldData("CSPAQ12200InBlock1", "AcntNo", 0, pAccNo);
            xqCSPAQ12200.SetFieldData("CSPAQ12200InBlock1", "Pwd", 0, pAccPw);
            xqCSPAQ12200.SetFieldData("CSPAQ12200InBlock1", "BalCreTp", 0, "0");

            // On rejection the query object is dropped and only the broker message comes back
            // through pErrMsg; errCode is not returned.
            return XaQueryRequest.Request(xqCSPAQ12200, out errCode, out pErrMsg) ? xqCSPAQ12200 : null;
        }
        #endregion

        #region ManagedStockForm.Designer.cs
        /// <summary>
        /// 그리드 컬럼 설정. DataPropertyName 은 ManagedStock 의 속성명.
        /// </summary>
        private void DataGridViewHeaderSetting()
        {
            // Clearing first keeps a repeated call from duplicating columns.
            dgvMngStock.Columns.Clear();
            dgvMngStock.AutoGenerateColumns = false; // 그리드뷰에서 자동으로 컬럼 설정 사용 해제

            AddGridColumn("prodName", "상품", 130, DataGridViewContentAlignment.MiddleCenter);
            AddGridColumn("stockCode", "종목코드", 80, DataGridViewContentAlignment.MiddleCenter);
            AddGridColumn("stockName", "종목명", 130, DataGridViewContentAlignment.MiddleLeft);
            AddGridColumn("managedYN", "관리", 50, DataGridViewContentAlignment.MiddleCenter);
            AddGridColumn("buyPrice", "매수가", 90, DataGridViewContentAlignment.MiddleRight);
            AddGridColumn("currentPrice", "현재가", 90, DataGridViewContentAlignment.MiddleRight);
            AddGridColumn("holdingVolume", "보유수량", 80, DataGridViewContentAlignment.MiddleRight);
            AddGridColumn("evalAmt", "평가금액", 110, DataGridViewContentAlignment.MiddleRight);
            AddGridColumn("profitAmt", "손익", 100, DataGridViewContentAlignment.MiddleRight);
            AddGridColumn("profitRate", "손익률", 70, DataGridViewContentAlignment.MiddleRight);
            AddGridColumn("buyDate", "매수일시", 150, DataGridViewContentAlignment.MiddleCenter);
            AddGridColumn("holdingPeriod", "보유기간", 70, DataGridViewContentAlignment.MiddleRight);

            foreach (DataGridViewColumn dgvCol in dgvMngStock.Columns)
            {
                dgvCol.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                // The header font is sized in pixels, while the form font is in points.
                dgvCol.HeaderCell.Style.Font = new Font("맑은 고딕", 12F, FontStyle.Bold, GraphicsUnit.Pixel);
                dgvCol.HeaderCell.Style.ForeColor = Color.White;
            }

            // 그리드뷰 컬럼 헤더 백그라운드 칼라 설정
            dgvMngStock.ColumnHeadersDefaultCellStyle.BackColor = Color.DarkOrange;
            // With visual styles on, the header back color set above is not applied.
            dgvMngStock.EnableHeadersVisualStyles = false;
        }

        private void AddGridColumn(String pPropertyName, String pHeaderText, int pWidth, DataGridViewContentAlignment pAlignment)
        {
            DataGridViewTextBoxColumn wDgvCol = new DataGridViewTextBoxColumn();
            wDgvCol.DataPropertyName = pPropertyName;
            wDgvCol.HeaderText = pHeaderText;
            wDgvCol.DefaultCellStyle.Alignment = pAlignment;
            wDgvCol.ReadOnly = true; // 데이터 수정 불가
            wDgvCol.Width = pWidth;

            dgvMngStock.Columns.Add(wDgvCol);
        }
        #endregion

        #region Windows Form 디자이너에서 생성한 코드
        private IContainer components = null;
        /// <summary>
        /// Fully qualified because System.Threading, also imported, declares its own Timer.
        /// </summary>
        private System.Windows.Forms.Timer refreshTimer;
        private Panel panelTop;
        private GroupBox grpAccount;
        private Label lblAccNo;
        private ComboBox cboAccount;
        private Label lblAccPw;
        private TextBox txtAccPw;
        private Button btnConfirm;
        private GroupBox grpAsset;
        private Label lblDepositTotalTitle;
        private Label lblDepositTotal;
        private Label lblOrderableAmtTitle;
        private Label lblOrderableAmt;
        private Label lblDepositAssetsTitle;
        private Label lblDepositAssets;
        private Label lblTotalAssetsTitle;
        private Label lblTotalAssets;
        private GroupBox grpUsingProd;
        private ListBox lstUsingProd;
        private DataGridView dgvMngStock;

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
            this.components = new Container();
            DataGridViewCellStyle alternatingRowStyle = new DataGridViewCellStyle();
            this.refreshTimer = new System.Windows.Forms.Timer(this.components);
            this.panelTop = new Panel();
            this.grpAccount = new GroupBox();
            this.lblAccNo = new Label();
            this.cboAccount = new ComboBox();
            this.lblAccPw = new Label();
            this.txtAccPw = new TextBox();
            this.btnConfirm = new Button();
            this.grpAsset = new GroupBox();
            this.lblDepositTotalTitle = new Label();
            this.lblDepositTotal = new Label();
            this.lblOrderableAmtTitle = new Label();
            this.lblOrderableAmt = new Label();
            this.lblDepositAssetsTitle = new Label();
            this.lblDepositAssets = new Label();
            this.lblTotalAssetsTitle = new Label();
            this.lblTotalAssets = new Label();
            this.grpUsingProd = new GroupBox();
            this.lstUsingProd = new ListBox();
            this.dgvMngStock = new DataGridView();
            this.panelTop.SuspendLayout();
            this.grpAccount.SuspendLayout();
            this.grpAsset.SuspendLayout();
            this.grpUsingProd.SuspendLayout();
            ((ISupportInitialize)(this.dgvMngStock)).BeginInit();
            this.SuspendLayout();
            // 
            // refreshTimer
            // 
            this.refreshTimer.Interval = 10 * 1000;
            this.refreshTimer.Tick += new EventHandler(this.refreshTimer_Tick);
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.grpAccount);
            this.panelTop.Controls.Add(this.grpAsset);
            this.panelTop.Controls.Add(this.grpUsingProd);
            this.panelTop.Dock = DockStyle.Top;
            this.panelTop.Location = new Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new Size(1184, 120);
            this.panelTop.TabIndex = 0;
            // 
            // grpAccount
            // 
            this.grpAccount.Controls.Add(this.lblAccNo);
            this.grpAccount.Controls.Add(this.cboAccount);
            this.grpAccount.Controls.Add(this.lblAccPw);
            this.grpAccount.Controls.Add(this.txtAccPw);
            this.grpAccount.Controls.Add(this.btnConfirm);
            this.grpAccount.Location = new Point(10, 5);
            this.grpAccount.Name = "grpAccount";
            this.grpAccount.Size = new Size(340, 105);
            this.grpAccount.TabIndex = 0;
            this.grpAccount.TabStop = false;
            this.grpAccount.Text = "계좌 정보";
            // 
            // lblAccNo
            // 
            this.lblAccNo.AutoSize = true;
            this.lblAccNo.Location = new Point(15, 30);
            this.lblAccNo.Name = "lblAccNo";
            this.lblAccNo.Size = new Size(55, 15);
            this.lblAccNo.Text = "계좌번호";
            // 
            // cboAccount
            // 
            this.cboAccount.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboAccount.Location = new Point(85, 26);
            this.cboAccount.Name = "cboAccount";
            this.cboAccount.Size = new Size(240, 23);
            this.cboAccount.TabIndex = 0;
            // 
            // lblAccPw
            // 
            this.lblAccPw.AutoSize = true;
            this.lblAccPw.Location = new Point(15, 67);
            this.lblAccPw.Name = "lblAccPw";
            this.lblAccPw.Size = new Size(55, 15);
            this.lblAccPw.Text = "비밀번호";
            // 
            // txtAccPw
            // 
            this.txtAccPw.Location = new Point(85, 63);
            this.txtAccPw.Name = "txtAccPw";
            this.txtAccPw.PasswordChar = '*';
            this.txtAccPw.Size = new Size(150, 23);
            this.txtAccPw.TabIndex = 1;
            // 
            // btnConfirm
            // 
            this.btnConfirm.Location = new Point(245, 61);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new Size(80, 27);
            this.btnConfirm.TabIndex = 2;
            this.btnConfirm.Text = "확인";
            this.btnConfirm.UseVisualStyleBackColor = true;
            this.btnConfirm.Click += new EventHandler(this.btnConfirm_Click);
            // 
            // grpAsset
            // 
            this.grpAsset.Controls.Add(this.lblDepositTotalTitle);
            this.grpAsset.Controls.Add(this.lblDepositTotal);
            this.grpAsset.Controls.Add(this.lblOrderableAmtTitle);
            this.grpAsset.Controls.Add(this.lblOrderableAmt);
            this.grpAsset.Controls.Add(this.lblDepositAssetsTitle);
            this.grpAsset.Controls.Add(this.lblDepositAssets);
            this.grpAsset.Controls.Add(this.lblTotalAssetsTitle);
            this.grpAsset.Controls.Add(this.lblTotalAssets);
            this.grpAsset.Location = new Point(360, 5);
            this.grpAsset.Name = "grpAsset";
            this.grpAsset.Size = new Size(460, 105);
            this.grpAsset.TabIndex = 1;
            this.grpAsset.TabStop = false;
            this.grpAsset.Text = "자산 현황";
            // 
            // lblDepositTotalTitle
            // 
            this.lblDepositTotalTitle.AutoSize = true;
            this.lblDepositTotalTitle.Location = new Point(15, 30);
            this.lblDepositTotalTitle.Name = "lblDepositTotalTitle";
            this.lblDepositTotalTitle.Text = "예수금";
            // 
            // lblDepositTotal
            // 
            this.lblDepositTotal.Location = new Point(95, 27);
            this.lblDepositTotal.Name = "lblDepositTotal";
            this.lblDepositTotal.Size = new Size(120, 20);
            this.lblDepositTotal.TextAlign = ContentAlignment.MiddleRight;
            // 
            // lblOrderableAmtTitle
            // 
            this.lblOrderableAmtTitle.AutoSize = true;
            this.lblOrderableAmtTitle.Location = new Point(235, 30);
            this.lblOrderableAmtTitle.Name = "lblOrderableAmtTitle";
            this.lblOrderableAmtTitle.Text = "주문가능금액";
            // 
            // lblOrderableAmt
            // 
            this.lblOrderableAmt.Location = new Point(325, 27);
            this.lblOrderableAmt.Name = "lblOrderableAmt";
            this.lblOrderableAmt.Size = new Size(120, 20);
            this.lblOrderableAmt.TextAlign = ContentAlignment.MiddleRight;
            // 
            // lblDepositAssetsTitle
            // 
            this.lblDepositAssetsTitle.AutoSize = true;
            this.lblDepositAssetsTitle.Location = new Point(15, 67);
            this.lblDepositAssetsTitle.Name = "lblDepositAssetsTitle";
            this.lblDepositAssetsTitle.Text = "예탁자산";
            // 
            // lblDepositAssets
            // 
            this.lblDepositAssets.Location = new Point(95, 64);
            this.lblDepositAssets.Name = "lblDepositAssets";
            this.lblDepositAssets.Size = new Size(120, 20);
            this.lblDepositAssets.TextAlign = ContentAlignment.MiddleRight;
            // 
            // lblTotalAssetsTitle
            // 
            this.lblTotalAssetsTitle.AutoSize = true;
            this.lblTotalAssetsTitle.Location = new Point(235, 67);
            this.lblTotalAssetsTitle.Name = "lblTotalAssetsTitle";
            this.lblTotalAssetsTitle.Text = "추정자산";
            // 
            // lblTotalAssets
            // 
            this.lblTotalAssets.Location = new Point(325, 64);
            this.lblTotalAssets.Name = "lblTotalAssets";
            this.lblTotalAssets.Size = new Size(120, 20);
            this.lblTotalAssets.TextAlign = ContentAlignment.MiddleRight;
            // 
            // grpUsingProd
            // 
            this.grpUsingProd.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.grpUsingProd.Controls.Add(this.lstUsingProd);
            this.grpUsingProd.Location = new Point(830, 5);
            this.grpUsingProd.Name = "grpUsingProd";
            this.grpUsingProd.Size = new Size(344, 105);
            this.grpUsingProd.TabIndex = 2;
            this.grpUsingProd.TabStop = false;
            this.grpUsingProd.Text = "이용중인 상품";
            // 
            // lstUsingProd
            // 
            this.lstUsingProd.Dock = DockStyle.Fill;
            this.lstUsingProd.Name = "lstUsingProd";
            this.lstUsingProd.TabIndex = 0;
            // 
            // dgvMngStock
            // 
            this.dgvMngStock.AllowUserToAddRows = false;
            this.dgvMngStock.AllowUserToDeleteRows = false;
            this.dgvMngStock.AllowUserToResizeRows = false;
            alternatingRowStyle.BackColor = Color.SeaShell;
            this.dgvMngStock.AlternatingRowsDefaultCellStyle = alternatingRowStyle;
            this.dgvMngStock.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvMngStock.Dock = DockStyle.Fill;
            this.dgvMngStock.Location = new Point(0, 120);
            this.dgvMngStock.Name = "dgvMngStock";
            this.dgvMngStock.ReadOnly = true;
            this.dgvMngStock.RowHeadersVisible = false;
            this.dgvMngStock.RowTemplate.Height = 23;
            this.dgvMngStock.Size = new Size(1184, 541);
            this.dgvMngStock.TabIndex = 1;
            // 
            // ManagedStockForm
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1184, 661);
            this.Controls.Add(this.dgvMngStock);
            this.Controls.Add(this.panelTop);
            this.Font = new Font("맑은 고딕", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(129)));
            this.Name = "ManagedStockForm";
            this.Text = "실시간 현황";
            this.Load += new EventHandler(this.ManagedStockForm_Load);
            this.panelTop.ResumeLayout(false);
            this.grpAccount.ResumeLayout(false);
            this.grpAccount.PerformLayout();
            this.grpAsset.ResumeLayout(false);
            this.grpAsset.PerformLayout();
            this.grpUsingProd.ResumeLayout(false);
            ((ISupportInitialize)(this.dgvMngStock)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
