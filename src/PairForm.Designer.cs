namespace MFiles
{
	partial class PairForm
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
			this.qrPictureBox = new System.Windows.Forms.PictureBox();
			this.infoLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.qrPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// qrPictureBox
			// 
			this.qrPictureBox.BackColor = System.Drawing.Color.White;
			this.qrPictureBox.Location = new System.Drawing.Point(40, 12);
			this.qrPictureBox.Name = "qrPictureBox";
			this.qrPictureBox.Size = new System.Drawing.Size(280, 280);
			this.qrPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.qrPictureBox.TabIndex = 0;
			this.qrPictureBox.TabStop = false;
			// 
			// infoLabel
			// 
			this.infoLabel.Location = new System.Drawing.Point(12, 304);
			this.infoLabel.Name = "infoLabel";
			this.infoLabel.Size = new System.Drawing.Size(336, 64);
			this.infoLabel.TabIndex = 1;
			this.infoLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// PairForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(360, 380);
			this.Controls.Add(this.infoLabel);
			this.Controls.Add(this.qrPictureBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PairForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "MFiles";
			this.Load += new System.EventHandler(this.PairForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.qrPictureBox)).EndInit();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.PictureBox qrPictureBox;
		private System.Windows.Forms.Label infoLabel;
	}
}
