namespace quavidex
{
	partial class dlgPaymentSP30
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
    		CButtonLib.cBlendItems cBlendItems14 = new CButtonLib.cBlendItems();
    		CButtonLib.cBlendItems cBlendItems15 = new CButtonLib.cBlendItems();
    		CButtonLib.cBlendItems cBlendItems16 = new CButtonLib.cBlendItems();
    		this.panel1 = new System.Windows.Forms.Panel();
    		this.panel4 = new System.Windows.Forms.Panel();
    		this.btnChargeVirtual = new System.Windows.Forms.Button();
    		this.lblMessage = new System.Windows.Forms.Label();
    		this.label1 = new System.Windows.Forms.Label();
    		this.btnCancel = new CButtonLib.CButton();
    		this.txtPay = new System.Windows.Forms.TextBox();
    		this.btnReturn = new CButtonLib.CButton();
    		this.btnCharge = new CButtonLib.CButton();
    		this.panel1.SuspendLayout();
    		this.panel4.SuspendLayout();
    		this.SuspendLayout();
    		// 
    		// panel1
    		// 
    		this.panel1.AutoScroll = true;
    		this.panel1.BackColor = System.Drawing.Color.Fuchsia;
    		this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
    		this.panel1.Controls.Add(this.panel4);
    		this.panel1.Location = new System.Drawing.Point(68, 179);
    		this.panel1.Name = "panel1";
    		this.panel1.Size = new System.Drawing.Size(888, 409);
    		this.panel1.TabIndex = 2;
    		// 
    		// panel4
    		// 
    		this.panel4.BackColor = System.Drawing.Color.WhiteSmoke;
    		this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
    		this.panel4.Controls.Add(this.btnChargeVirtual);
    		this.panel4.Controls.Add(this.lblMessage);
    		this.panel4.Controls.Add(this.label1);
    		this.panel4.Controls.Add(this.btnCancel);
    		this.panel4.Controls.Add(this.txtPay);
    		this.panel4.Controls.Add(this.btnReturn);
    		this.panel4.Controls.Add(this.btnCharge);
    		this.panel4.Location = new System.Drawing.Point(3, 5);
    		this.panel4.Name = "panel4";
    		this.panel4.Size = new System.Drawing.Size(876, 392);
    		this.panel4.TabIndex = 24;
    		// 
    		// btnChargeVirtual
    		// 
    		this.btnChargeVirtual.BackColor = System.Drawing.Color.WhiteSmoke;
    		this.btnChargeVirtual.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
    		this.btnChargeVirtual.Location = new System.Drawing.Point(400, 200);
    		this.btnChargeVirtual.Margin = new System.Windows.Forms.Padding(0);
    		this.btnChargeVirtual.Name = "btnChargeVirtual";
    		this.btnChargeVirtual.Size = new System.Drawing.Size(1, 1);
    		this.btnChargeVirtual.TabIndex = 41;
    		this.btnChargeVirtual.UseVisualStyleBackColor = false;
    		this.btnChargeVirtual.Click += new System.EventHandler(this.btnChargeVirtual_Click);
    		// 
    		// lblMessage
    		// 
    		this.lblMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 30F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
    		this.lblMessage.ForeColor = System.Drawing.Color.Blue;
    		this.lblMessage.Location = new System.Drawing.Point(79, 188);
    		this.lblMessage.Name = "lblMessage";
    		this.lblMessage.Size = new System.Drawing.Size(709, 46);
    		this.lblMessage.TabIndex = 39;
    		this.lblMessage.Text = "PLEASE WAIT...";
    		this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
    		// 
    		// label1
    		// 
    		this.label1.AutoSize = true;
    		this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 40F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
    		this.label1.Location = new System.Drawing.Point(76, 83);
    		this.label1.Name = "label1";
    		this.label1.Size = new System.Drawing.Size(290, 63);
    		this.label1.TabIndex = 38;
    		this.label1.Text = "AMOUNT :";
    		// 
    		// btnCancel
    		// 
    		this.btnCancel.BackColor = System.Drawing.Color.WhiteSmoke;
    		cBlendItems14.iColor = new System.Drawing.Color[] {
        		System.Drawing.Color.Red,
        		System.Drawing.Color.DarkRed,
        		System.Drawing.Color.DarkRed};
    		cBlendItems14.iPoint = new float[] {
        		0F,
        		0.5F,
        		1F};
    		this.btnCancel.ColorFillBlend = cBlendItems14;
    		this.btnCancel.Corners.All = 10;
    		this.btnCancel.Corners.LowerLeft = 10;
    		this.btnCancel.Corners.LowerRight = 10;
    		this.btnCancel.Corners.UpperLeft = 10;
    		this.btnCancel.Corners.UpperRight = 10;
    		this.btnCancel.DesignerSelected = false;
    		this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
    		this.btnCancel.ForeColor = System.Drawing.SystemColors.Control;
    		this.btnCancel.ImageIndex = 0;
    		this.btnCancel.Location = new System.Drawing.Point(311, 274);
    		this.btnCancel.Name = "btnCancel";
    		this.btnCancel.Size = new System.Drawing.Size(208, 83);
    		this.btnCancel.TabIndex = 28;
    		this.btnCancel.Text = "Cancel";
    		this.btnCancel.Visible = false;
    		this.btnCancel.ClickButtonArea += new CButtonLib.CButton.ClickButtonAreaEventHandler(this.btnCancel_ClickButtonArea);
    		this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
    		// 
    		// txtPay
    		// 
    		this.txtPay.BackColor = System.Drawing.Color.Black;
    		this.txtPay.BorderStyle = System.Windows.Forms.BorderStyle.None;
    		this.txtPay.Font = new System.Drawing.Font("Microsoft Sans Serif", 50F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    		this.txtPay.ForeColor = System.Drawing.Color.White;
    		this.txtPay.Location = new System.Drawing.Point(408, 76);
    		this.txtPay.Name = "txtPay";
    		this.txtPay.ReadOnly = true;
    		this.txtPay.Size = new System.Drawing.Size(350, 76);
    		this.txtPay.TabIndex = 25;
    		this.txtPay.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
    		// 
    		// btnReturn
    		// 
    		this.btnReturn.BackColor = System.Drawing.Color.WhiteSmoke;
    		cBlendItems15.iColor = new System.Drawing.Color[] {
        		System.Drawing.Color.LightSteelBlue,
        		System.Drawing.Color.Navy,
        		System.Drawing.Color.Navy};
    		cBlendItems15.iPoint = new float[] {
        		0F,
        		0.5F,
        		1F};
    		this.btnReturn.ColorFillBlend = cBlendItems15;
    		this.btnReturn.Corners.All = 10;
    		this.btnReturn.Corners.LowerLeft = 10;
    		this.btnReturn.Corners.LowerRight = 10;
    		this.btnReturn.Corners.UpperLeft = 10;
    		this.btnReturn.Corners.UpperRight = 10;
    		this.btnReturn.DesignerSelected = false;
    		this.btnReturn.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
    		this.btnReturn.ForeColor = System.Drawing.SystemColors.Control;
    		this.btnReturn.ImageIndex = 0;
    		this.btnReturn.Location = new System.Drawing.Point(587, 274);
    		this.btnReturn.Name = "btnReturn";
    		this.btnReturn.Size = new System.Drawing.Size(186, 83);
    		this.btnReturn.TabIndex = 23;
    		this.btnReturn.Text = "Return";
    		this.btnReturn.Visible = false;
    		this.btnReturn.Click += new System.EventHandler(this.btnReturn_Click);
    		// 
    		// btnCharge
    		// 
    		cBlendItems16.iColor = new System.Drawing.Color[] {
        		System.Drawing.Color.LightGreen,
        		System.Drawing.Color.DarkGreen,
        		System.Drawing.Color.DarkGreen};
    		cBlendItems16.iPoint = new float[] {
        		0F,
        		0.5F,
        		1F};
    		this.btnCharge.ColorFillBlend = cBlendItems16;
    		this.btnCharge.Corners.All = 10;
    		this.btnCharge.Corners.LowerLeft = 10;
    		this.btnCharge.Corners.LowerRight = 10;
    		this.btnCharge.Corners.UpperLeft = 10;
    		this.btnCharge.Corners.UpperRight = 10;
    		this.btnCharge.DesignerSelected = false;
    		this.btnCharge.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
    		this.btnCharge.ImageIndex = 0;
    		this.btnCharge.Location = new System.Drawing.Point(36, 274);
    		this.btnCharge.Name = "btnCharge";
    		this.btnCharge.Size = new System.Drawing.Size(218, 83);
    		this.btnCharge.TabIndex = 22;
    		this.btnCharge.Text = "Charge";
    		this.btnCharge.Visible = false;
    		this.btnCharge.ClickButtonArea += new CButtonLib.CButton.ClickButtonAreaEventHandler(this.btnCharge_ClickButtonArea_1);
    		this.btnCharge.Click += new System.EventHandler(this.btnCharge_Click);
    		// 
    		// dlgPaymentSP30
    		// 
    		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
    		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    		this.BackColor = System.Drawing.Color.DimGray;
    		this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
    		this.ClientSize = new System.Drawing.Size(1024, 768);
    		this.Controls.Add(this.panel1);
    		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
    		this.MinimumSize = new System.Drawing.Size(1022, 722);
    		this.Name = "dlgPaymentSP30";
    		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
    		this.Text = "dlgPaymentSP30";
    		this.TopMost = true;
    		this.Load += new System.EventHandler(this.dlgPaymentSP30_Load);
    		this.Shown += new System.EventHandler(this.dlgPaymentSP30_Shown);
    		this.panel1.ResumeLayout(false);
    		this.panel4.ResumeLayout(false);
    		this.panel4.PerformLayout();
    		this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.TextBox txtPay;
		private CButtonLib.CButton btnReturn;
		private CButtonLib.CButton btnCharge;
		private CButtonLib.CButton btnCancel;
		private System.Windows.Forms.Label label1;
      private System.Windows.Forms.Label lblMessage;
      private System.Windows.Forms.Button btnChargeVirtual;
	}
}
