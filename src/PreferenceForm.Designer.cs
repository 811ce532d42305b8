namespace MFiles
{
    partial class PreferenceForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreferenceForm));
            this.recvTitleLabel = new System.Windows.Forms.Label();
            this.recvLabel = new System.Windows.Forms.Label();
            this.recvButton = new System.Windows.Forms.Button();
            this.portTitleLabel = new System.Windows.Forms.Label();
            this.portLabel = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.syncPasteboardBox = new System.Windows.Forms.CheckBox();
            this.hotkey_tips = new System.Windows.Forms.Label();
            this.pairPortLabel = new System.Windows.Forms.Label();
            this.pairPortTextBox = new System.Windows.Forms.TextBox();
            this.resetBtn = new System.Windows.Forms.Button();
            this.applyBtn = new System.Windows.Forms.Button();
            this.hotkeyTextBox = new System.Windows.Forms.TextBox();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.disableStatusBox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // recvTitleLabel
            // 
            resources.ApplyResources(this.recvTitleLabel, "recvTitleLabel");
            this.recvTitleLabel.Name = "recvTitleLabel";
            // 
            // recvLabel
            // 
            resources.ApplyResources(this.recvLabel, "recvLabel");
            this.recvLabel.Name = "recvLabel";
            // 
            // recvButton
            // 
            resources.ApplyResources(this.recvButton, "recvButton");
            this.recvButton.Name = "recvButton";
            this.recvButton.UseVisualStyleBackColor = true;
            this.recvButton.Click += new System.EventHandler(this.ChangeRecvPathClick);
            // 
            // portTitleLabel
            // 
            resources.ApplyResources(this.portTitleLabel, "portTitleLabel");
            this.portTitleLabel.Name = "portTitleLabel";
            // 
            // portLabel
            // 
            resources.ApplyResources(this.portLabel, "portLabel");
            this.portLabel.Name = "portLabel";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Image = global::MFiles.Properties.Resources.folder;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // syncPasteboardBox
            // 
            resources.ApplyResources(this.syncPasteboardBox, "syncPasteboardBox");
            this.syncPasteboardBox.Name = "syncPasteboardBox";
            this.syncPasteboardBox.UseVisualStyleBackColor = true;
            this.syncPasteboardBox.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // hotkey_tips
            // 
            resources.ApplyResources(this.hotkey_tips, "hotkey_tips");
            this.hotkey_tips.Name = "hotkey_tips";
            // 
            // pairPortLabel
            // 
            resources.ApplyResources(this.pairPortLabel, "pairPortLabel");
            this.pairPortLabel.Name = "pairPortLabel";
            // 
            // pairPortTextBox
            // 
            resources.ApplyResources(this.pairPortTextBox, "pairPortTextBox");
            this.pairPortTextBox.Name = "pairPortTextBox";
            // 
            // resetBtn
            // 
            resources.ApplyResources(this.resetBtn, "resetBtn");
            this.resetBtn.Name = "resetBtn";
            this.resetBtn.UseVisualStyleBackColor = true;
            this.resetBtn.Click += new System.EventHandler(this.resetBtn_Click);
            // 
            // applyBtn
            // 
            resources.ApplyResources(this.applyBtn, "applyBtn");
            this.applyBtn.Name = "applyBtn";
            this.applyBtn.UseVisualStyleBackColor = true;
            this.applyBtn.Click += new System.EventHandler(this.applyBtn_Click);
            // 
            // hotkeyTextBox
            // 
            resources.ApplyResources(this.hotkeyTextBox, "hotkeyTextBox");
            this.hotkeyTextBox.Name = "hotkeyTextBox";
            this.hotkeyTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.keyDown);
            this.hotkeyTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.keyUp);
            // 
            // comboBox1
            // 
            resources.ApplyResources(this.comboBox1, "comboBox1");
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // disableStatusBox
            // 
            resources.ApplyResources(this.disableStatusBox, "disableStatusBox");
            this.disableStatusBox.Name = "disableStatusBox";
            this.disableStatusBox.UseVisualStyleBackColor = true;
            this.disableStatusBox.CheckedChanged += new System.EventHandler(this.disableStatusBox_CheckedChanged);
            // 
            // PreferenceForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.disableStatusBox);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.hotkeyTextBox);
            this.Controls.Add(this.applyBtn);
            this.Controls.Add(this.resetBtn);
            this.Controls.Add(this.pairPortTextBox);
            this.Controls.Add(this.pairPortLabel);
            this.Controls.Add(this.hotkey_tips);
            this.Controls.Add(this.syncPasteboardBox);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.portLabel);
            this.Controls.Add(this.portTitleLabel);
            this.Controls.Add(this.recvButton);
            this.Controls.Add(this.recvLabel);
            this.Controls.Add(this.recvTitleLabel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PreferenceForm";
            this.Load += new System.EventHandler(this.PreferenceForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label recvTitleLabel;
        private System.Windows.Forms.Label recvLabel;
        private System.Windows.Forms.Button recvButton;
        private System.Windows.Forms.Label portTitleLabel;
        private System.Windows.Forms.Label portLabel;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.CheckBox syncPasteboardBox;
        private System.Windows.Forms.Label hotkey_tips;
        private System.Windows.Forms.Label pairPortLabel;
        private System.Windows.Forms.TextBox pairPortTextBox;
        private System.Windows.Forms.Button resetBtn;
        private System.Windows.Forms.Button applyBtn;
        private System.Windows.Forms.TextBox hotkeyTextBox;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox disableStatusBox;
    }
}
