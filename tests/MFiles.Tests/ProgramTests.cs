/*
 * Drives MainForm, PairForm, PreferenceForm and ProgressForm through the shared App form, calling
 * their private handlers by reflection on the UI thread and checking menu texts, settings and
 * connection state. Tests that change the pair port or other settings put them back in finally
 * blocks, because every later test uses the same form and Transfer.Instance.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using MFiles.Properties;
using Xunit;

namespace MFiles.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void StartListensWithTheSendItemsDisabled()
        {
            // With no phone connected the three send items are disabled and item 4 reads "Pair".
            Assert.Equal(new[] { "Send file... (off)", "Send folder... (off)", "Send clipboard (off)", "Open receive folder", "Pair", "Preferences...", "About", "Exit" }, App.Menu());
            // Binding the same port must fail because the form already listens on it.
            Assert.Throws<SocketException>(() => new TcpListener(IPAddress.Any, App.Port).Start());
        }

        [Fact]
        public void LeftClickOnTheTrayIconShowsTheMenu()
        {
            ContextMenuStrip menu = App.Ui(() => App.Field<ContextMenuStrip>(App.Form, "menuStrip"));
            // Calls the tray icon's click handler directly with a left-button event; the menu is
            // hidden again so later tests start with it closed.
            App.Ui(() => App.Call(App.Form, "notifyIcon_MouseClick", null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
            Assert.True(App.Ui(() => menu.Visible));
            App.Ui(() => menu.Hide());
        }

        [Fact]
        public void PairingClosesThePairWindowAndLeavingUndoesIt()
        {
            App.Ui(() => App.Call(App.Form, "PairClick", null, EventArgs.Empty));
            // Kept so the test can check the pair window is disposed once the phone connects.
            PairForm pairForm = App.Ui(() => App.Field<PairForm>(App.Form, "pairForm"));
            using (new Phone())
            {
                Assert.Equal(new[] { "Send file...", "Send folder...", "Send clipboard" }, App.Menu().Take(3));
                Assert.True(App.Ui(() => pairForm.IsDisposed));
            }
            // After the phone leaves, the send items are expected to be disabled again.
            Assert.Equal("Send file... (off)", App.Menu()[0]);
        }

        [Fact]
        public void DisconnectItemDropsThePhone()
        {
            using (Phone phone = new Phone())
            {
                // While paired, the pair item acts as Disconnect; the phone then reads null from
                // the closed socket, and the menu returns to "Pair".
                App.Ui(() => App.Call(App.Form, "PairClick", null, EventArgs.Empty));
                Assert.Null(phone.Read());
                App.WaitForMenu("Pair");
            }
        }

        [Fact]
        public void PairWindowShowsTheQrCodeOfNamePortAndAddresses()
        {
            string expected = string.Format("name={0};port={1};ip={2}", Utils.GetHostName(), App.Port, string.Join(",", Utils.GetIPV4AddressList(false)));
            Bitmap image = App.Ui(() =>
            {
                PairForm form = new PairForm();
                form.Show();
                // Copied before Close so it can be decoded with ZXing back on the test thread.
                Bitmap shown = (Bitmap)App.Field<PictureBox>(form, "qrPictureBox").Image.Clone();
                form.Close();
                return shown;
            });
            Assert.Equal(expected, new ZXing.BarcodeReader().Decode(image).Text);
        }

        [Fact]
        public void SendToHandsFilesAndTextToThePhone()
        {
            string file = Files.Write(Files.NewFolder(), "sent to.txt", 10);
            using (Phone phone = new Phone())
            {
                // Invokes Program.Main with a file path while the form runs; the test expects the
                // file to reach the connected phone as a task.
                App.Call(typeof(MainForm).Assembly.GetType("MFiles.Program"), "Main", new object[] { new[] { file } });
                string received = Files.NewFolder();
                phone.ReadTask(received);
                Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(Path.Combine(received, "sent to.txt")));

                MSGTextPacket text = new MSGTextPacket();
                text.text = "sent to text";
                using (UdpClient udp = new UdpClient())
                {
                    // Loopback UDP port 8888; the test expects the text forwarded to the phone as
                    // a PasteboardPacket.
                    udp.Send(text.Pack(), text.Pack().Length, "127.0.0.1", 8888);
                }
                PasteboardPacket pasteboard = new PasteboardPacket();
                pasteboard.Unpack(phone.Read());
                Assert.Equal("sent to text", pasteboard.text);
            }
        }

        [Fact]
        public void ApplyStoresOnlyPortsFrom3000To65535()
        {
            try
            {
                // Empty, non-numeric, one above 65535 and one below 3000: each is expected to
                // leave PairPort at 8080, while 3000 itself is kept.
                foreach (string text in new[] { "", "port", "65536", "2999" })
                {
                    Assert.Equal(8080, ApplyPort(text));
                }
                Assert.Equal(3000, ApplyPort("3000"));
            }
            finally
            {
                // Restores the test port and resets Transfer so later tests connect on App.Port
                // again.
                Settings.Default.PairPort = App.Port;
                App.Ui(() => Transfer.Instance.Reset());
            }
        }

        /// <summary>
        /// Types into the port box of a fresh PreferenceForm, clicks Apply, and returns whatever
        /// PairPort then holds.
        /// </summary>
        public static int ApplyPort(string text)
        {
            App.Ui(() =>
            {
                PreferenceForm form = new PreferenceForm();
                form.Show();
                App.Field<TextBox>(form, "pairPortTextBox").Text = text;
                App.Call(form, "applyBtn_Click", null, EventArgs.Empty);
                form.Close();
            });
            return Settings.Default.PairPort;
        }

        [Fact]
        public void HotkeyCaptureKeepsOnlyWholeCombinations()
        {
            // Modifiers plus a normal key show as "Ctrl+Alt+F5"; a bare modifier, or a key with no
            // modifier, leaves the box empty.
            Assert.Equal("Ctrl+Alt+F5", CaptureHotkey(Keys.F5 | Keys.Control | Keys.Alt));
            Assert.Equal("", CaptureHotkey(Keys.ControlKey | Keys.Control));
            Assert.Equal("", CaptureHotkey(Keys.A));
        }

        static string CaptureHotkey(Keys keys)
        {
            return App.Ui(() =>
            {
                PreferenceForm form = new PreferenceForm();
                form.Show();
                KeyEventArgs e = new KeyEventArgs(keys);
                // Key down then key up with the same args, as a real press delivers them.
                App.Call(form, "keyDown", null, e);
                App.Call(form, "keyUp", null, e);
                string shown = App.Field<TextBox>(form, "hotkeyTextBox").Text;
                form.Close();
                return shown;
            });
        }

        [Fact]
        public void PreferencesSaveEachChange()
        {
            try
            {
                App.Ui(() =>
                {
                    PreferenceForm form = new PreferenceForm();
                    form.Show();
                    // No Apply click: each change alone is expected to update the settings.
                    App.Field<CheckBox>(form, "disableStatusBox").Checked = true;
                    App.Field<ComboBox>(form, "comboBox1").SelectedIndex = 2;
                    form.Close();
                });
                Assert.True(Settings.Default.DisableStatus);
                Assert.Equal(2, Settings.Default.NotifyType);
            }
            finally
            {
                // Puts back the values App's constructor set.
                Settings.Default.DisableStatus = false;
                Settings.Default.NotifyType = 0;
            }
        }

        [Fact]
        public void ProgressTextsAtTheirBoundaries()
        {
            // Built on the UI thread; its formatting methods are then called directly by
            // reflection.
            ProgressForm form = App.Ui(() => new ProgressForm());
            Func<ulong, string> size = n => (string)App.Call(form, "FormatSize", n);
            Assert.Equal("1000 bytes", size(1000));
            // The expected texts use units of 1000 with whole KB truncated: 1999 bytes is "1 KB",
            // 1000000 is still "1000 KB", one more byte switches to MB with one decimal, and GB
            // shows two.
            Assert.Equal("1 KB", size(1999));
            Assert.Equal("1000 KB", size(1000000));
            Assert.Equal("1.0 MB", size(1000001));
            Assert.Equal("1.00 GB", size(1000000001));
            Func<ulong, string> time = n => (string)App.Call(form, "FormatRemainingTime", n);
            // Zero still shows "1 s left"; 3599 s is "59 min left", 7199 s "about 1 hour left",
            // and from 7200 s "over 2 hours left".
            Assert.Equal("1 s left", time(0));
            Assert.Equal("59 s left", time(59));
            Assert.Equal("1 min left", time(60));
            Assert.Equal("59 min left", time(3599));
            Assert.Equal("about 1 hour left", time(7199));
            Assert.Equal("over 2 hours left", time(7200));
        }
    }
}
