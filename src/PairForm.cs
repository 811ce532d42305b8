/*
 * Shows, when the form loads, a QR code and a text block that both give the phone this computer's
 * host name, its addresses from Utils.GetIPV4AddressList and the pair port. PairForm_Load builds
 * the text, encodes it at error correction level M and paints the matrix into a bitmap itself with
 * a white margin; the labels come from the Chinese or the default resources, chosen by UI culture.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Gma.QrCodeNet.Encoding;
using MFiles.Properties;
using MFiles.Resources;

namespace MFiles
{
	public partial class PairForm : Form
	{
		// Pixels per QR module, and the light margin around the code in modules.
		private const int ModuleSize = 5;
		private const int QuietZone = 4;

		public PairForm()
		{
			InitializeComponent();
		}

		// Shows the QR code that the phone scans, and the same facts in text below it
		void PairForm_Load(object sender, EventArgs e)
		{
			string name = Utils.GetHostName();
			string ips = string.Join(",", Utils.GetIPV4AddressList(false).Select(ip => ip.ToString()));
			int port = Settings.Default.PairPort;

			string content = string.Format("name={0};port={1};ip={2}", name, port, ips);
			QrCode qrCode = new QrEncoder(ErrorCorrectionLevel.M).Encode(content);
			qrPictureBox.Image = DrawMatrix(qrCode.Matrix);

			infoLabel.Text = LocalString("ip_info_name") + " " + name + "\n"
				+ LocalString("ip_info_iplist") + " " + ips + "\n"
				+ LocalString("ip_info_port") + " " + port;
		}

		Bitmap DrawMatrix(BitMatrix matrix)
		{
			// Example: a 25-module code gives (25 + 2 * 4) * 5 = 165 pixels per side.
			int size = (matrix.Width + 2 * QuietZone) * ModuleSize;
			Bitmap bitmap = new Bitmap(size, size);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.Clear(Color.White);
				for (int i = 0; i < matrix.Width; i++)
				{
					for (int j = 0; j < matrix.Width; j++)
					{
						// i is the column and j the row, matching the x and y arguments below.
						if (matrix[i, j])
						{
							g.FillRectangle(Brushes.Black, (i + QuietZone) * ModuleSize, (j + QuietZone) * ModuleSize, ModuleSize, ModuleSize);
						}
					}
				}
			}
			return bitmap;
		}

		// Local string lookup
		private String LocalString(String key)
		{
			// Any UI culture whose name contains "zh-", such as zh-CN or zh-TW, gets StringsCHS.
			if (CultureInfo.CurrentUICulture.Name.Contains("zh-"))
			{
				return StringsCHS.ResourceManager.GetString(key);
			}
			return Strings.ResourceManager.GetString(key);
		}
	}
}
