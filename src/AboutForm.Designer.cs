namespace MFiles
{
    partial class AboutForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
            this.appNameLabel = new System.Windows.Forms.Label();
            this.versionLabel = new System.Windows.Forms.Label();
            this.authorLabel = new System.Windows.Forms.Label();
            this.authordesp1 = new System.Windows.Forms.Label();
            this.authordesp2 = new System.Windows.Forms.Label();
            this.copyrightLabel = new System.Windows.Forms.Label();
            this.githubBtn = new System.Windows.Forms.Button();
            this.twtterBtn = new System.Windows.Forms.Button();
            this.mailBtn = new System.Windows.Forms.Button();
            this.websiteBtn = new System.Windows.Forms.Button();
            this.iconPbox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.iconPbox)).BeginInit();
            this.SuspendLayout();
            // 
            // appNameLabel
            // 
            resources.ApplyResources(this.appNameLabel, "appNameLabel");
            this.appNameLabel.Name = "appNameLabel";
            // 
            // versionLabel
            // 
            resources.ApplyResources(this.versionLabel, "versionLabel");
            this.versionLabel.Name = "versionLabel";
            // 
            // authorLabel
            // 
            resources.ApplyResources(this.authorLabel, "authorLabel");
            this.authorLabel.Name = "authorLabel";
            // 
            // authordesp1
            // 
            resources.ApplyResources(this.authordesp1, "authordesp1");
            this.authordesp1.Name = "authordesp1";
            this.authordesp1.Click += new System.EventHandler(this.label1_Click);
            // 
            // authordesp2
            // 
            resources.ApplyResources(this.authordesp2, "authordesp2");
            this.authordesp2.Name = "authordesp2";
            // 
            // copyrightLabel
            // 
            resources.ApplyResources(this.copyrightLabel, "copyrightLabel");
            this.copyrightLabel.Name = "copyrightLabel";
            // 
            // githubBtn
            // 
            resources.ApplyResources(this.githubBtn, "githubBtn");
            this.githubBtn.FlatAppearance.BorderColor = System.Drawing.SystemColors.Window;
            this.githubBtn.FlatAppearance.BorderSize = 0;
            this.githubBtn.Image = global::MFiles.Properties.Resources.icon_github;
            this.githubBtn.Name = "githubBtn";
            this.githubBtn.UseVisualStyleBackColor = true;
            this.githubBtn.Click += new System.EventHandler(this.githubBtn_Click);
            // 
            // twtterBtn
            // 
            resources.ApplyResources(this.twtterBtn, "twtterBtn");
            this.twtterBtn.FlatAppearance.BorderColor = System.Drawing.SystemColors.Window;
            this.twtterBtn.FlatAppearance.BorderSize = 0;
            this.twtterBtn.Image = global::MFiles.Properties.Resources.icon_twitter;
            this.twtterBtn.Name = "twtterBtn";
            this.twtterBtn.UseVisualStyleBackColor = true;
            this.twtterBtn.Click += new System.EventHandler(this.twtterBtn_Click);
            // 
            // mailBtn
            // 
            resources.ApplyResources(this.mailBtn, "mailBtn");
            this.mailBtn.FlatAppearance.BorderColor = System.Drawing.SystemColors.Window;
            this.mailBtn.FlatAppearance.BorderSize = 0;
            this.mailBtn.Image = global::MFiles.Properties.Resources.icon_email;
            this.mailBtn.Name = "mailBtn";
            this.mailBtn.UseVisualStyleBackColor = true;
            this.mailBtn.Click += new System.EventHandler(this.mailBtn_Click);
            // 
            // websiteBtn
            // 
            resources.ApplyResources(this.websiteBtn, "websiteBtn");
            this.websiteBtn.FlatAppearance.BorderColor = System.Drawing.SystemColors.Window;
            this.websiteBtn.FlatAppearance.BorderSize = 0;
            this.websiteBtn.Image = global::MFiles.Properties.Resources.icon_website;
            this.websiteBtn.Name = "websiteBtn";
            this.websiteBtn.UseVisualStyleBackColor = true;
            this.websiteBtn.Click += new System.EventHandler(this.websiteBtn_Click);
            // 
            // iconPbox
            // 
            this.iconPbox.Image = global::MFiles.Properties.Resources.icon;
            resources.ApplyResources(this.iconPbox, "iconPbox");
            this.iconPbox.Name = "iconPbox";
            this.iconPbox.TabStop = false;
            // 
            // AboutForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.copyrightLabel);
            this.Controls.Add(this.githubBtn);
            this.Controls.Add(this.twtterBtn);
            this.Controls.Add(this.mailBtn);
            this.Controls.Add(this.websiteBtn);
            this.Controls.Add(this.authordesp2);
            this.Controls.Add(this.authordesp1);
            this.Controls.Add(this.authorLabel);
            this.Controls.Add(this.versionLabel);
            this.Controls.Add(this.appNameLabel);
            this.Controls.Add(this.iconPbox);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.Load += new System.EventHandler(this.AboutForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.iconPbox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.PictureBox iconPbox;
        private System.Windows.Forms.Label appNameLabel;
        private System.Windows.Forms.Label versionLabel;
        private System.Windows.Forms.Label authorLabel;
        private System.Windows.Forms.Label authordesp1;
        private System.Windows.Forms.Label authordesp2;
        private System.Windows.Forms.Button websiteBtn;
        private System.Windows.Forms.Button mailBtn;
        private System.Windows.Forms.Button twtterBtn;
        private System.Windows.Forms.Button githubBtn;
        private System.Windows.Forms.Label copyrightLabel;
    }
}
