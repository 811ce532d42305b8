namespace MFiles
{
    partial class MainForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.menuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.sendFile = new System.Windows.Forms.ToolStripMenuItem();
            this.sendDrectory = new System.Windows.Forms.ToolStripMenuItem();
            this.sendPasteboard = new System.Windows.Forms.ToolStripMenuItem();
            this.recvDir = new System.Windows.Forms.ToolStripMenuItem();
            this.pair = new System.Windows.Forms.ToolStripMenuItem();
            this.preference = new System.Windows.Forms.ToolStripMenuItem();
            this.about = new System.Windows.Forms.ToolStripMenuItem();
            this.exit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // notifyIcon
            // 
            this.notifyIcon.ContextMenuStrip = this.menuStrip;
            resources.ApplyResources(this.notifyIcon, "notifyIcon");
            this.notifyIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_MouseClick);
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sendFile,
            this.sendDrectory,
            this.sendPasteboard,
            this.recvDir,
            this.pair,
            this.preference,
            this.about,
            this.exit});
            this.menuStrip.Name = "menuStrip";
            resources.ApplyResources(this.menuStrip, "menuStrip");
            // 
            // sendFile
            // 
            this.sendFile.Name = "sendFile";
            resources.ApplyResources(this.sendFile, "sendFile");
            this.sendFile.Click += new System.EventHandler(this.SendFileClick);
            // 
            // sendDrectory
            // 
            this.sendDrectory.Name = "sendDrectory";
            resources.ApplyResources(this.sendDrectory, "sendDrectory");
            this.sendDrectory.Click += new System.EventHandler(this.sendDrectoryClick);
            // 
            // sendPasteboard
            // 
            this.sendPasteboard.Name = "sendPasteboard";
            resources.ApplyResources(this.sendPasteboard, "sendPasteboard");
            this.sendPasteboard.Click += new System.EventHandler(this.SendPasteboardClick);
            // 
            // recvDir
            // 
            this.recvDir.Name = "recvDir";
            resources.ApplyResources(this.recvDir, "recvDir");
            this.recvDir.Click += new System.EventHandler(this.OpenRecvDir);
            // 
            // pair
            // 
            this.pair.Name = "pair";
            resources.ApplyResources(this.pair, "pair");
            this.pair.Click += new System.EventHandler(this.PairClick);
            // 
            // preference
            // 
            this.preference.Name = "preference";
            resources.ApplyResources(this.preference, "preference");
            this.preference.Click += new System.EventHandler(this.PreferenceClick);
            // 
            // about
            // 
            this.about.Name = "about";
            resources.ApplyResources(this.about, "about");
            this.about.Click += new System.EventHandler(this.AboutClick);
            // 
            // exit
            // 
            this.exit.Name = "exit";
            resources.ApplyResources(this.exit, "exit");
            this.exit.Click += new System.EventHandler(this.ExitClick);
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.menuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.NotifyIcon notifyIcon;
        private System.Windows.Forms.ContextMenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem sendFile;
        private System.Windows.Forms.ToolStripMenuItem sendPasteboard;
        private System.Windows.Forms.ToolStripMenuItem pair;
        private System.Windows.Forms.ToolStripMenuItem preference;
        private System.Windows.Forms.ToolStripMenuItem about;
        private System.Windows.Forms.ToolStripMenuItem exit;
        private System.Windows.Forms.ToolStripMenuItem recvDir;
        private System.Windows.Forms.ToolStripMenuItem sendDrectory;
    }
}
