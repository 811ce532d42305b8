/*
 * Runs as a hidden tray form whose context menu drives the shared Transfer instance. Picking
 * files, a folder or clipboard text hands them to Transfer, and Transfer reports pairing, finished
 * tasks, received clipboard text and progress back through the listener methods here. The first
 * three menu items stay disabled until Acepted enables them, and Rejected disables them again, so
 * the code depends on menu positions. A global hotkey is registered from settings and
 * re-registered on HotkeyChanged; WndProc handles it by sending the clipboard text.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using System.Diagnostics;
using System.Globalization;

namespace MFiles
{
    public partial class MainForm : Form, TransferListener, MessageReceiverListener
    {
        /// <summary>
        /// The same ID is used to register, to unregister and to match WParam in WndProc, so all
        /// three must agree.
        /// </summary>
        const int hotkeyID = 100000;
        /// <summary>
        /// The progress handlers read Transfer.Instance directly, which is this same shared object.
        /// </summary>
        private Transfer transfer = Transfer.Instance;
        /// <summary>
        /// Kept so Acepted can close the pairing window once pairing succeeds; Acepted sets it back
        /// to null.
        /// </summary>
        private PairForm pairForm;
        private PreferenceForm preferenceForm;
        private MessageReceiver menuReceiver = new MessageReceiver();

        /// <summary>
        /// Created lazily by the progress updates, then closed and set to null when a task finishes
        /// or progress resets; null means no window is showing.
        /// </summary>
        private ProgressForm receiveProgressForm;
        private ProgressForm sendProgressForm;

        public MainForm()
        {
            InitializeComponent();
        }

        #region Menu Event
        private void ExitClick(object sender, EventArgs e)
        {
            // The transfer and the receiver are stopped first. The tray icon is hidden before
            // Environment.Exit, because that exit skips normal form disposal and the icon would
            // otherwise linger in the tray.
            transfer.Stop();
            menuReceiver.StopReceive();
            notifyIcon.Visible = false;
            Environment.Exit(0);
        }
        /// <summary>
        /// One menu item toggles: when already paired it resets Transfer, otherwise it opens a new
        /// pairing window. Rejected and Acepted relabel item 4 to match.
        /// </summary>
        private void PairClick(object sender, EventArgs e)
        {
            if (transfer.Paired()) {
                transfer.Reset();
                return;
            }
            pairForm = new PairForm();
            pairForm.Show();
        }
        private void AboutClick(object sender, EventArgs e)
        {
            AboutForm aboutForm = new AboutForm();
            aboutForm.Show();
        }

        private void PreferenceClick(object sender, EventArgs e)
        {
            preferenceForm = new PreferenceForm();
            preferenceForm.Show();
        }


        private void SendFileClick(object sender, EventArgs e)
        {
            var dialog = new OpenFileDialog();
            // With Multiselect, several paths go to Transfer in a single SendFiles call;
            // cancelling sends nothing.
            dialog.Multiselect = true;
            if (dialog.ShowDialog() == DialogResult.OK) {
                transfer.SendFiles(dialog.FileNames);
            }
        }

        private void sendDrectoryClick(object sender, EventArgs e) {
            var dialog = new FolderBrowserDialog();
            if (dialog.ShowDialog() == DialogResult.OK) {
                string path = dialog.SelectedPath;
                // A folder is sent as a one-element array through the same SendFiles call that is
                // used for files.
                string[] files = new string[] { path };
                transfer.SendFiles(files);
            }
        }
        private void SendPasteboardClick(object sender, EventArgs e)
        {
            try {
                IDataObject iData = Clipboard.GetDataObject();
                if (iData.GetDataPresent(DataFormats.UnicodeText)) {
                    string content = (string)iData.GetData(DataFormats.UnicodeText);
                    // Empty text and text of 1,000,000 characters or more are dropped; any
                    // clipboard exception is swallowed, so a failure sends nothing and shows
                    // nothing.
                    if (content != null && content.Length > 0 && content.Length < 1000000) {
                        transfer.SendPasteboard(content);
                    }
                }
            } catch (Exception) { 
            }
        }
        #endregion
        private void MainForm_Load(object sender, EventArgs e)
        {
            Visible = false;
            // Items 0 to 2 are send file, send folder and send clipboard, in the designer's order;
            // they stay disabled until Acepted.
            ToolStripItem item0 = menuStrip.Items[0];
            item0.Enabled = false;
            ToolStripItem item1 = menuStrip.Items[1];
            item1.Enabled = false;
            ToolStripItem item2 = menuStrip.Items[2];
            item2.Enabled = false;

            // Both listeners are set before transfer.Start and StartReceive run, so this form
            // receives callbacks from the start.
            transfer.SetListener(this);
            menuReceiver.SetListener(this);
            ShowBalloonTip("tips_start", 0);
            ResetHotKey();
            // Any nonzero result from Start counts as failure. After the alert the process exits,
            // so StartReceive is never reached in that case.
            if (transfer.Start() != 0) {
                string msg = LocalString("alert_started");
                string title = LocalString("alert_tips");
                var result = MessageBox.Show(msg, title, MessageBoxButtons.OK);
                if (result == DialogResult.OK) {
                    notifyIcon.Visible = false;
                    Environment.Exit(0);
                }
            }
            menuReceiver.StartReceive();
        }
        /// <summary>
        /// Turns a settings string such as "Ctrl+Shift+C" into Ctrl|Shift with key C. Modifiers are
        /// found by substring anywhere in the text, and the key comes from the part after the last
        /// '+'. The old registration is removed first, so a changed or cleared setting replaces it,
        /// and an empty setting leaves no hotkey at all. A key part such as "Home" makes
        /// Convert.ToInt32 throw, and the catch then leaves the hotkey unregistered.
        /// </summary>
        private void ResetHotKey()
        {
            try {
                HotKey.UnregisterHotKey(Handle, hotkeyID);
                string hotkey = Properties.Settings.Default.HotKey;
                if (hotkey.Length == 0) {
                    return;
                }
                HotKey.KeyModifiers mod = HotKey.KeyModifiers.None;
                if (hotkey.Contains("Ctrl"))
                {
                    mod |= HotKey.KeyModifiers.Ctrl;
                }
                if (hotkey.Contains("Alt"))
                {
                    mod |= HotKey.KeyModifiers.Alt;
                }
                if (hotkey.Contains("Shift")) {
                    mod |= HotKey.KeyModifiers.Shift;
                }

                string[] parts = hotkey.Split(new char[]{'+'});
                Keys key = Keys.None;
                if (parts.Length > 0) {
                    string last = parts.Last();
                    // A multi-character part is read as a function key. "F5" gives 5, then
                    // Keys.F1 + (5 - 1), which is Keys.F5.
                    if (last.Length > 1) { 
                        last = last.Substring(1, last.Length-1);
                        int num = Convert.ToInt32(last);
                        key = Keys.F1 + (num - 1);
                    }
                    else {
                        // A single character maps to its letter key. 'C' gives Keys.A + ('C' - 'A'),
                        // which is Keys.C. This holds only for uppercase A to Z.
                        key = Keys.A + (last.ToCharArray().First() - 'A');
                    }
                }
                HotKey.RegisterHotKey(Handle, hotkeyID, mod, key);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// The type argument is a level, and a tip shows only when the NotifyType setting is at
        /// most that level. With 0 every tip here shows; with 1 only the level-1 tips for finished
        /// transfers and clipboard events show; with 2 or more none of these tips show.
        /// </summary>
        private void ShowBalloonTip(string msg, int type) {
            if (Properties.Settings.Default.NotifyType > type)
            {
                return;
            }
            string tip = LocalString(msg);
            // An empty localized string shows no balloon.
            if (tip.Length > 0) {
                notifyIcon.ShowBalloonTip(0, null, tip, ToolTipIcon.None);
            }
        }

        #region Receiver
        /// <summary>
        /// Returns the menu and tray icon to the unpaired state; it mirrors Acepted, so both must
        /// touch the same item indexes.
        /// </summary>
        public void Rejected()
        {
            ShowBalloonTip("tips_disconnected", 0);
            ToolStripItem item = menuStrip.Items[4];
            item.Text = LocalString("menu_pair");
            ToolStripItem item0 = menuStrip.Items[0];
            item0.Enabled = false;
            ToolStripItem item1 = menuStrip.Items[1];
            item1.Enabled = false;
            ToolStripItem item2 = menuStrip.Items[2];
            item2.Enabled = false;
            notifyIcon.Icon = Properties.Resources.icon_disable;
        }

        /// <summary>
        /// Besides enabling the send items and relabelling item 4 as disconnect, it closes any open
        /// pairing or preference window.
        /// </summary>
        public void Acepted()
        {
            ShowBalloonTip("tips_paired", 0);
            ToolStripItem item = menuStrip.Items[4];
            item.Text = LocalString("menu_disconnect");
            ToolStripItem item0 = menuStrip.Items[0];
            item0.Enabled = true;
            ToolStripItem item1 = menuStrip.Items[1];
            item1.Enabled = true;
            ToolStripItem item2 = menuStrip.Items[2];
            item2.Enabled = true;
            if (pairForm != null)
            {
                pairForm.Close();
                pairForm = null;
            }
            if (preferenceForm != null) {
                preferenceForm.Close();
                preferenceForm = null;
            }
            notifyIcon.Icon = Properties.Resources.icon_normal;
        }

        public void TaskSendFinished()
        {
            ShowBalloonTip("tips_transfer_finish", 1);

            // The progress window may never have been opened, because short transfers skip it, so
            // null is expected here.
            if (sendProgressForm != null) {
                sendProgressForm.Close();
                sendProgressForm = null;
            }
        }
        public void TaskRecvFinished()
        {
            ShowBalloonTip("tips_transfer_finish", 1);

            if (receiveProgressForm != null) {
                receiveProgressForm.Close();
                receiveProgressForm = null;
            }
        }
        public void SentPasteboard()
        {
            ShowBalloonTip("tips_sent_pasteboard", 1);
        }

        public void RecvPasteboard(string text)
        {
            try
            {
                if (text != null) {
                    // Retries while another program holds the clipboard open.
                    Clipboard.SetDataObject(text, true, 10, 100);
                    ShowBalloonTip("tips_save_pasteboard", 1);
                }
            }
            catch (Exception) { 
            }
        }

        /// <summary>
        /// Files and text arriving here are forwarded to the peer only while paired; otherwise the
        /// user gets a tip asking them to pair first.
        /// </summary>
        public void ReceiveFile(string file)
        {
            if (transfer.Paired()) {
                string[] files = new string[] { file };
                transfer.SendFiles(files);
            }
            else {
                ShowBalloonTip("tips_paire_first", 0);
            }
        }

        public void ReceiveText(string text)
        {
            if (transfer.Paired())
            {
                transfer.SendPasteboard(text);
            }
            else {
                ShowBalloonTip("tips_paire_first", 0);
            }
        }

        public void HotkeyChanged()
        {
            ResetHotKey();
        }
        #endregion

        /// <summary>
        /// Any UI culture whose name contains "zh-", such as zh-CN or zh-TW, uses the Chinese
        /// string table; every other culture uses the default table.
        /// </summary>
        private string LocalString(string key)
        {
            if (CultureInfo.CurrentUICulture.Name.Contains("zh-"))
            {
                return Resources.StringsCHS.ResourceManager.GetString(key);
            }
            return  Resources.Strings.ResourceManager.GetString(key);
        }
        /// <summary>
        /// Shows a blocking error dialog; the code does not stop or reset the transfer here.
        /// </summary>
        public void PacketVersionFaild()
        {
            string msg = LocalString("alert_api_version_faild");
            string title = LocalString("app_name");
            MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void notifyIcon_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // NotifyIcon shows its menu only on right click. Calling the non-public
                // ShowContextMenu lets a left click open it too; where that member is missing
                // (Mono), the menu is shown at the cursor.
                Type theType = typeof(NotifyIcon);
                MethodInfo theMethod = theType.GetMethod("ShowContextMenu", BindingFlags.NonPublic | BindingFlags.Instance);
                if (theMethod == null) {
                    menuStrip.Show(Cursor.Position);
                }
                else {
                    theMethod.Invoke(notifyIcon, null);
                }
            }
        }

        private void OpenRecvDir(object sender, EventArgs e) {
            // Opens the receive folder from settings in Explorer.
            string path = Properties.Settings.Default.RecvPath;
            Process.Start("Explorer.exe", path);
        }
        /// <summary>
        /// Only WM_HOTKEY carrying this form's hotkey ID is acted on. Every message, this one
        /// included, still goes to base.WndProc afterwards so normal processing continues.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            const int WM_HOTKEY = 0x0312;
            switch (m.Msg) {
                case WM_HOTKEY:
                    if (m.WParam.ToInt32() == hotkeyID) {
                        try {
                            IDataObject iData = Clipboard.GetDataObject();
                            if (iData.GetDataPresent(DataFormats.UnicodeText)) {
                                string content = (string)iData.GetData(DataFormats.UnicodeText);
                                // Same length limits as SendPasteboardClick, but there is no
                                // Paired check here: the text goes straight to Transfer.
                                if (content != null && content.Length > 0 && content.Length < 1000000)
                                {
                                    transfer.SendPasteboard(content);
                                }
                            }
                        }
                        catch (Exception) { 
                        }
                    }
                    break;
            }
            base.WndProc(ref m);
            
        }
        /// <summary>
        /// The window appears only once GetDuration reaches 2000 and the fraction is still below
        /// 1.0, so short transfers never show one. Once the fraction reaches 1.0 nothing more
        /// happens here; TaskSendFinished or TransferProgressReset closes the window. The
        /// DisableStatus setting turns the window off entirely.
        /// </summary>
        public void TransferSendProgressUpdate()
        {
            if (Properties.Settings.Default.DisableStatus)
            {
                return;
            }
            Progress progress = Transfer.Instance.GetSendProgress();
            if (progress.GetDuration() < 2000) {
                return;
            }
            if (progress.FractionCompleted() < 1.0)
            {
                if (sendProgressForm == null)
                {
                    sendProgressForm = new ProgressForm();
                    sendProgressForm.Show();

                }
                sendProgressForm.UpdateUI(true);
            }
        }

        /// <summary>
        /// Mirrors the send handler for the receive side; UpdateUI(false) marks the window as
        /// showing a receive rather than a send.
        /// </summary>
        public void TransferReceiveProgressUpdate()
        {
            if (Properties.Settings.Default.DisableStatus)
            {
                return;
            }
            Progress progress = Transfer.Instance.GetReceiveProgress();
            if (progress.GetDuration() < 2000)
            {
                return;
            }
            if (progress.FractionCompleted() < 1.0)
            {
                if (receiveProgressForm == null)
                {
                    receiveProgressForm = new ProgressForm();
                    receiveProgressForm.Show();
                }
                receiveProgressForm.UpdateUI(false);
            }
        }

        /// <summary>
        /// Closes and clears both progress windows so the next update starts a fresh one.
        /// </summary>
        public void TransferProgressReset() {
            if (receiveProgressForm != null) {
                receiveProgressForm.Close();
                receiveProgressForm = null;
            }
            if (sendProgressForm != null) {
                sendProgressForm.Close();
                sendProgressForm = null;
            }
        }
    }
}
