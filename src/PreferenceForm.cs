/*
 * Lets the user view and edit the application's stored settings. Load copies each Settings.Default
 * value into its control, and the handlers write changes back and call Save. The receive folder,
 * clipboard sync, status and notification choices are saved as soon as they change. The pair port
 * and hotkey are saved only by Apply or Reset, which then call Transfer.Instance.Reset and
 * HotkeyChanged. The hotkey box records key presses through keyDown and keyUp, which share the
 * keyValue builder, and the isLoaded flag stops the notification list from saving while Load fills
 * it.
 */
using System;
using System.Net.NetworkInformation;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using System.Resources;
using MFiles.Properties;
using MFiles.Resources;

namespace MFiles
{
    public partial class PreferenceForm : Form
    {
        public PreferenceForm()
        {
            InitializeComponent();
        }

		///////////////////////////////////////////////////////////////////////
        void ChangeRecvPathClick(object sender, EventArgs e)
        {
			FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
			// Cancelling the dialog returns before saving, so RecvPath changes only when a folder
			// is chosen.
			if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
			{
			    string selectedPath = folderBrowserDialog.SelectedPath;
			    recvLabel.Text = selectedPath;
				folderBrowserDialog.Dispose();
			}
			else
			{
				folderBrowserDialog.Dispose();
				return;
			}
			Settings.Default.RecvPath = recvLabel.Text;
			Settings.Default.Save();
        }

		// Local string lookup
        private String LocalString(String key)
        {
			// A culture such as zh-CN or zh-TW uses the Chinese table, while a neutral "zh" has no
			// hyphen and falls through to the default Strings table.
			if (CultureInfo.CurrentUICulture.Name.Contains("zh-"))
			{
				return StringsCHS.ResourceManager.GetString(key);
			}
			return Strings.ResourceManager.GetString(key);
        }

        // Initialize UI elements
        private void PreferenceForm_Load(object sender, EventArgs e)
        {
        	// Recv path
        	recvLabel.Text = Settings.Default.RecvPath;
        	
			// Sync pasteboard
			syncPasteboardBox.Checked = Settings.Default.SyncPasteboard;
			
			// Disable status
			disableStatusBox.Checked = Settings.Default.DisableStatus;
			
			// Pair port
			string text = string.Format("{0:g}", Settings.Default.PairPort);
			pairPortTextBox.Text = text;
			
			// Hot key
			hotkeyTextBox.Text = Settings.Default.HotKey;

			//Phone Port
			string phonePort = string.Format("{0:g}", Settings.Default.ConnectPort);
			
			List<ComBoxData> list = new List<ComBoxData>();
			ComBoxData data1 = new ComBoxData();
			data1.title = LocalString("notify_setting_all");
			data1.value = "0";
			list.Add(data1);
			ComBoxData data2 = new ComBoxData();
			data2.title = LocalString("notify_setting_task");
			data2.value = "1";
			list.Add(data2);
			ComBoxData data3 = new ComBoxData();
			data3.title = LocalString("notify_setting_none");
			data3.value = "2";
			list.Add(data3);
			// Assigning DataSource raises SelectedIndexChanged and selects the first entry;
			// isLoaded is still false at this point, so the handler does not save 0 over the
			// stored NotifyType before it is read below.
			comboBox1.DataSource = list;
			comboBox1.DisplayMember = "title"; //设置他显示的是这个字段
			comboBox1.ValueMember = "value"; //设置他的取值是这个字段
			int index = Settings.Default.NotifyType;
			// A stored value outside 0–2 leaves the first entry selected.
			if (index >= 0 && index < 3)
			{
				comboBox1.SelectedIndex = index;
			}
			
			isLoaded = true;
        }
        
        private StringBuilder keyValue;
		private bool isLoaded = false;
		
		#region Sync Clipboard
		/// <summary>
		/// This handler also runs when Load sets Checked from the stored value, so a saved true
		/// starts the clipboard watch as the form opens.
		/// </summary>
		void checkBox1_CheckedChanged(object sender, EventArgs e)
		{
			if (syncPasteboardBox.Checked)
			{
				Transfer.Instance.StartClipboardWatch();
			}
			else
			{
				Transfer.Instance.StopClipboardWatch();
			}
			Settings.Default.SyncPasteboard = syncPasteboardBox.Checked;
			Settings.Default.Save();
		}
        #endregion
		

        private void resetBtn_Click(object sender, EventArgs e)
        {
        	Settings.Default.PairPort = 8888;
			string text = string.Format("{0:g}", Settings.Default.PairPort);
			pairPortTextBox.Text = text;

			Settings.Default.HotKey = "Ctrl+Alt+Shift+V";
			hotkeyTextBox.Text = Settings.Default.HotKey;
			
			Settings.Default.Save();

			Transfer.Instance.Reset();
			Transfer.Instance.HotkeyChanged();
        }

        void applyBtn_Click(object sender, EventArgs e)
        {
			// Any text that does not give a port of at least 3000 falls back to 8080: "abc", ""
			// and "70000" (above 65535) throw and are swallowed, and "2000" parses but is below
			// 3000.
			ushort port = 8080;
			try {
				port = UInt16.Parse(pairPortTextBox.Text);
				if (port < 3000) {
					port = 8080;
				}
			}
			catch (Exception) {
			}
			Settings.Default.PairPort = port;
			string text = string.Format("{0:g}", Settings.Default.PairPort);
			// Writing the value back shows the user the port that was actually stored.
			pairPortTextBox.Text = text;
			
			Settings.Default.HotKey = hotkeyTextBox.Text;
			Settings.Default.Save();

			Transfer.Instance.Reset();
			Transfer.Instance.HotkeyChanged();
        }

        void keyDown(object sender, KeyEventArgs e)
        {
            // Each press rebuilds the string, always with modifiers in Ctrl, Alt, Shift order, so
            // pressing Shift+Ctrl+F5 gives "Ctrl+Shift+F5".
            keyValue = new StringBuilder();
            keyValue.Length = 0;
            keyValue.Append("");
            if (e.Modifiers != 0)
            {
                if (e.Control)
                {
                    keyValue.Append("Ctrl+");
                }
                if (e.Alt)
                {
                    keyValue.Append("Alt+");
                }
                if (e.Shift)
                {
                    keyValue.Append("Shift+");
                }
            }
            // Only A–Z (65–90) and F1–F12 (112–123) are appended. Any other key leaves just the
            // modifier prefix, such as "Ctrl+".
            // KeyCode rather than KeyValue, since Mono's KeyValue keeps the modifier bits.
            if (e.KeyCode >= Keys.A && e.KeyCode <= Keys.Z)
            {
                keyValue.Append(e.KeyCode);
            }
            if (e.KeyCode >= Keys.F1 && e.KeyCode <= Keys.F12)
            {
                keyValue.Append(e.KeyCode);
            }
            hotkeyTextBox.Text = "";
            hotkeyTextBox.Text = keyValue.ToString();
        }

        void keyUp(object sender, KeyEventArgs e)
        {
            String hotkeyShow = "";
            if (keyValue != null)
            {
            	// keyUp keeps a combination only if it is complete: "Ctrl+" ends with + and is
            	// cleared, "Ctrl+A" and "F5" are kept, and a bare "A" has no modifier and is
            	// cleared.
            	string keys = keyValue.ToString().Trim();
            	if (!keys.EndsWith("+"))
            	{
            		if (keys.Contains("Ctrl") || keys.Contains("Alt") || keys.Contains("Shift"))
            		{
            			hotkeyShow = keys;
            		}
            		// Requiring more than one character lets a lone function key such as "F5" pass
            		// while a lone letter "F" does not.
            		if (keys.Length > 1 && keys.StartsWith("F"))
            		{
            			hotkeyShow = keys;
            		}
            	}
            }
            hotkeyTextBox.Text = hotkeyShow;
        }

        void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
			if (isLoaded == false)
			{
				return;
			}

			// The index is stored rather than the value strings, so the order of the three entries
			// built in Load must match NotifyType 0–2.
			Settings.Default.NotifyType = comboBox1.SelectedIndex;
			Settings.Default.Save();
        }

        void disableStatusBox_CheckedChanged(object sender, EventArgs e)
        {
			Settings.Default.DisableStatus = disableStatusBox.Checked;
			Settings.Default.Save();
        }

        /// <summary>
        /// Item type for the notification list; DisplayMember and ValueMember bind by these
        /// property names, so renaming them breaks the binding.
        /// </summary>
        public class ComBoxData
        {
            public string title { get; set; }
            public string value { get; set; }
        }
    }
}
