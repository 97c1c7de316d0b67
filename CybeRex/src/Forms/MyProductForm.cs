/*
 * Shows a fixed-size dialog for a single product in use, with its name, period and remaining days.
 * The constructor fills the read-only boxes and uses MyPageForm.ToPeriodText, so the period looks
 * the same as in the My Page grid. Confirm closes the dialog with OK. Confirm is also the
 * AcceptButton, so pressing Enter does the same.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CybeRex.Json.User;

namespace CybeRex.Forms
{
    /// <summary>
    /// 이용중인 상품 안내 화면. 상품명, 이용 기간(시작일 ~ 종료일)과 남은 일수를 보여준다.
    /// MainForm_Shown에서 종료일이 5일 이내인 상품마다 열린다.
    /// </summary>
    public class MyProductForm : Form
    {
        public MyProductForm(JSON_USR20_01 pUsingProdInfo)
        {
            InitializeComponent();

            // The boxes exist only after InitializeComponent, so they are filled after that call.
            // pUsingProdInfo must not be null.
            txtProdName.Text = pUsingProdInfo.prodName;
            txtPeriod.Text = MyPageForm.ToPeriodText(pUsingProdInfo.startDate, pUsingProdInfo.endDate);
            // For example, 3 remaining days shows as "3 일"; a null value shows as " 일".
            txtRemainDays.Text = String.Format("{0} 일", pUsingProdInfo.remainDays);
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            // Sets the result that ShowDialog returns to the caller.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        #region MyProductForm.Designer.cs
        private IContainer components = null;

        private Label lblTitle;
        private Label lblProdName;
        private Label lblPeriod;
        private Label lblRemainDays;
        private TextBox txtProdName;
        private TextBox txtPeriod;
        private TextBox txtRemainDays;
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
            this.lblProdName = new Label();
            this.lblPeriod = new Label();
            this.lblRemainDays = new Label();
            this.txtProdName = new TextBox();
            this.txtPeriod = new TextBox();
            this.txtRemainDays = new TextBox();
            this.btnConfirm = new Button();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new Font("맑은 고딕", 10F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(129)));
            this.lblTitle.Location = new Point(20, 15);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(340, 25);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "이용중인 상품의 이용 기간이 곧 종료됩니다.";
            // 
            // lblProdName
            // 
            this.lblProdName.Location = new Point(20, 52);
            this.lblProdName.Name = "lblProdName";
            this.lblProdName.Size = new Size(80, 23);
            this.lblProdName.TabIndex = 1;
            this.lblProdName.Text = "상품명";
            this.lblProdName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtProdName
            // 
            this.txtProdName.Location = new Point(105, 52);
            this.txtProdName.Name = "txtProdName";
            this.txtProdName.ReadOnly = true;
            this.txtProdName.Size = new Size(255, 23);
            this.txtProdName.TabIndex = 2;
            this.txtProdName.TabStop = false;
            // 
            // lblPeriod
            // 
            this.lblPeriod.Location = new Point(20, 85);
            this.lblPeriod.Name = "lblPeriod";
            this.lblPeriod.Size = new Size(80, 23);
            this.lblPeriod.TabIndex = 3;
            this.lblPeriod.Text = "이용 기간";
            this.lblPeriod.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtPeriod
            // 
            this.txtPeriod.Location = new Point(105, 85);
            this.txtPeriod.Name = "txtPeriod";
            this.txtPeriod.ReadOnly = true;
            this.txtPeriod.Size = new Size(255, 23);
            this.txtPeriod.TabIndex = 4;
            this.txtPeriod.TabStop = false;
            // 
            // lblRemainDays
            // 
            this.lblRemainDays.Location = new Point(20, 118);
            this.lblRemainDays.Name = "lblRemainDays";
            this.lblRemainDays.Size = new Size(80, 23);
            this.lblRemainDays.TabIndex = 5;
            this.lblRemainDays.Text = "남은 일수";
            this.lblRemainDays.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtRemainDays
            // 
            this.txtRemainDays.Location = new Point(105, 118);
            this.txtRemainDays.Name = "txtRemainDays";
            this.txtRemainDays.ReadOnly = true;
            this.txtRemainDays.Size = new Size(255, 23);
            this.txtRemainDays.TabIndex = 6;
            this.txtRemainDays.TabStop = false;
            // 
            // btnConfirm
            // 
            this.btnConfirm.Location = new Point(137, 155);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new Size(105, 30);
            this.btnConfirm.TabIndex = 7;
            this.btnConfirm.Text = "확인";
            this.btnConfirm.UseVisualStyleBackColor = true;
            this.btnConfirm.Click += new EventHandler(this.btnConfirm_Click);
            // 
            // MyProductForm
            // 
            this.AcceptButton = this.btnConfirm;
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(380, 200);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblProdName);
            this.Controls.Add(this.txtProdName);
            this.Controls.Add(this.lblPeriod);
            this.Controls.Add(this.txtPeriod);
            this.Controls.Add(this.lblRemainDays);
            this.Controls.Add(this.txtRemainDays);
            this.Controls.Add(this.btnConfirm);
            this.Font = new Font("맑은 고딕", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(129)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MyProductForm";
            this.ShowInTaskbar = false;
            this.Text = "이용 상품 안내";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
