/*
 * Shows send or receive progress from Transfer.Instance in a small window placed near the
 * bottom-right corner of the primary screen. UpdateUI can be called often but refreshes at most
 * once every 500 ms. On each refresh it reads a Progress and formats speed, sizes and remaining
 * time in decimal units.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.Globalization;
using MFiles.Resources;

namespace MFiles
{
	public partial class ProgressForm : Form
	{
		private DateTime _lastUpdateTime = DateTime.Now;
		
		public ProgressForm()
		{
			InitializeComponent();
			progressBar.Maximum = 1000;
			// Moved back a day so that the first UpdateUI call passes the 500 ms check.
			_lastUpdateTime = _lastUpdateTime.AddDays(-1);
		}

		public void UpdateUI(bool isSend)
		{
			if (this.IsDisposed)
			{
				return;
			}
			if ((DateTime.Now - _lastUpdateTime).TotalMilliseconds < 500) {
				// 500 ms refresh 1 time
				return;
			}
			_lastUpdateTime = DateTime.Now;
			Progress p = isSend ? Transfer.Instance.GetSendProgress() : Transfer.Instance.GetReceiveProgress();
			this.Text = isSend ? LocalString("transfer_status_sending") : LocalString("transfer_status_receiving");

			// The bar runs from 0 to 1000, so a fraction of 0.4567 becomes 456 after the cast
			// truncates.
			progressBar.Value = (int)(p.FractionCompleted() * progressBar.Maximum);
			titleLabel.Text = p.title;
			itemsLabel.Text = String.Format(LocalString("transfer_items_count_fmt"), p.filesCount);
			speedLabel.Text = GetSpeedString(p.Speed()) + " - " + GetFileStats(p);

			// Processes queued window messages so that the new text and bar value are painted.
			System.Windows.Forms.Application.DoEvents();
		}
		
		String GetSpeedString( UInt64 speed)
		{
			// Uses decimal megabytes, so 2,500,000 shows as "2.5 MB/s".
			double speedValue = speed/(1000.0*1000.0);
			return String.Format("{0:F1} MB/s", speedValue);
		}

		String GetFileStats(Progress p)
		{
            String progressTotalUnitCount = FormatSize(p.TotalUnitCount());
            String progressCompletedUnitCount = FormatSize(p.CompletedUnitCount());
            String progressRemainSeconds = FormatRemainingTime(p.RemainSeconds());
            
            return String.Format("{0}/{1},{2}", progressCompletedUnitCount, progressTotalUnitCount, progressRemainSeconds);
		}
		
		
		String FormatSize(UInt64 size)
		{
			// The tests are strict, so exactly 1,000,000 shows as "1000 KB", and the KB case uses
			// integer division, so 1,999 shows as "1 KB".
			if (size > 1000L * 1000 * 1000)
			{
				return String.Format("{0:F2} GB", size / (1000.0 * 1000 * 1000));
			}
			else if(size > 1000L *1000)
			{
				return String.Format("{0:F1} MB", size / (1000.0 * 1000));
			}
			else if(size > 1000)
			{
				return String.Format("{0} KB", size / 1000);
			}
			return String.Format("{0} bytes", size);
		}
		
		String FormatRemainingTime(UInt64 seconds)
		{
			if (seconds < 60)
			{
				// Values under one second are shown as 1, so the display never reads zero.
				return String.Format(LocalString("transfer_remain_sec_fmt"), (seconds<1)?1:seconds);
			}
			else if (seconds < 60 * 60)
			{
				// Minutes are truncated, so 150 seconds shows as 2.
				return String.Format(LocalString("transfer_remain_min_fmt"), seconds / 60);
			}
			else {
				UInt64 hours = seconds / 3600;
				// Two hours or more is capped at the fixed value 2, while 5,400 seconds gives
				// hours = 1.
				if (hours >= 2) {
					return String.Format(LocalString("transfer_remain_more_hours_fmt"), 2);
				} else{
					return String.Format(LocalString("transfer_remain_hours_fmt"), hours);
				}
			}
		}
		
		// Local string lookup
        private String LocalString(String key)
        {
			if (CultureInfo.CurrentUICulture.Name.Contains("zh-"))
			{
				return StringsCHS.ResourceManager.GetString(key);
			}
			return Strings.ResourceManager.GetString(key);
        }
        
        // Window positioning
		void ProgressForm_Load(object sender, EventArgs e)
		{
			// Places the form 30 pixels in from the right and bottom edges of the working area,
			// which excludes the taskbar.
			int edgeOffset = 30;

			int locX = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Right - this.Size.Width - edgeOffset;
			int locY = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Bottom - this.Size.Height - edgeOffset;
			this.Location = new Point(locX, locY);
			this.Text = LocalString("transfer_progress_title");
		}
	}
}
