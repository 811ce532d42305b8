namespace MFiles
{
	partial class ProgressForm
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

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressForm));
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.label1 = new System.Windows.Forms.Label();
			this.statusLabel = new System.Windows.Forms.Label();
			this.titleLabel = new System.Windows.Forms.Label();
			this.speedLabel = new System.Windows.Forms.Label();
			this.itemsLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(12, 59);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(360, 20);
			this.progressBar.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(0, 12);
			this.label1.TabIndex = 1;
			// 
			// statusLabel
			// 
			this.statusLabel.AutoSize = true;
			this.statusLabel.Font = new System.Drawing.Font("宋体", 9F);
			this.statusLabel.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.statusLabel.Location = new System.Drawing.Point(20, 20);
			this.statusLabel.Name = "statusLabel";
			this.statusLabel.Size = new System.Drawing.Size(0, 12);
			this.statusLabel.TabIndex = 2;
			this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// titleLabel
			// 
			this.titleLabel.AutoSize = true;
			this.titleLabel.ForeColor = System.Drawing.Color.Black;
			this.titleLabel.Location = new System.Drawing.Point(12, 9);
			this.titleLabel.MaximumSize = new System.Drawing.Size(270, 12);
			this.titleLabel.MinimumSize = new System.Drawing.Size(270, 12);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(270, 12);
			this.titleLabel.TabIndex = 3;
			this.titleLabel.Text = "N/A";
			this.titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// speedLabel
			// 
			this.speedLabel.AutoSize = true;
			this.speedLabel.ForeColor = System.Drawing.Color.DimGray;
			this.speedLabel.Location = new System.Drawing.Point(12, 33);
			this.speedLabel.Name = "speedLabel";
			this.speedLabel.Size = new System.Drawing.Size(23, 12);
			this.speedLabel.TabIndex = 4;
			this.speedLabel.Text = "N/A";
			this.speedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// itemsLabel
			// 
			this.itemsLabel.AutoSize = true;
			this.itemsLabel.Font = new System.Drawing.Font("宋体", 9F);
			this.itemsLabel.ForeColor = System.Drawing.Color.Black;
			this.itemsLabel.Location = new System.Drawing.Point(292, 9);
			this.itemsLabel.MaximumSize = new System.Drawing.Size(80, 12);
			this.itemsLabel.MinimumSize = new System.Drawing.Size(80, 12);
			this.itemsLabel.Name = "itemsLabel";
			this.itemsLabel.Size = new System.Drawing.Size(80, 12);
			this.itemsLabel.TabIndex = 5;
			this.itemsLabel.Text = "N/A";
			this.itemsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ProgressForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(384, 91);
			this.Controls.Add(this.itemsLabel);
			this.Controls.Add(this.speedLabel);
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.statusLabel);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.progressBar);
			this.ForeColor = System.Drawing.Color.DarkOrchid;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProgressForm";
			this.Text = "Transfer Progress";
			this.Load += new System.EventHandler(this.ProgressForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label statusLabel;
		private System.Windows.Forms.Label titleLabel;
		private System.Windows.Forms.Label speedLabel;
		private System.Windows.Forms.Label itemsLabel;
	}
}
