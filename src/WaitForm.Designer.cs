namespace quavidex
{
	partial class WaitForm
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
			this.Info0 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// Info0
			// 
			this.Info0.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Info0.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold);
			this.Info0.Name = "Info0";
			this.Info0.TabIndex = 0;
			this.Info0.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// WaitForm
			// 
			this.ClientSize = new System.Drawing.Size(420, 100);
			this.Controls.Add(this.Info0);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "WaitForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "WaitForm";
			this.TopMost = true;
			this.ResumeLayout(false);
		}

		#endregion

		public System.Windows.Forms.Label Info0;
	}
}
