/*
 * Exercises Transfer.Instance end to end against a Phone on loopback. Files and folders sent from
 * the computer are rebuilt by Phone.ReadTask and compared with App.Tree. Packets sent by the phone
 * are checked on disk under RecvPath or on the clipboard. Clipboard, hotkey, version and port
 * handling are checked through the shared form. The helpers at the end build the packets the phone
 * side sends and unpack the text it reads.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using MFiles.Properties;
using Xunit;

namespace MFiles.Tests
{
    public class TransferTests
    {
        [Fact]
        public void SentFilesArriveWithTheirBytes()
        {
            string folder = Files.NewFolder();
            // 70000 and 5 bytes, so the begin packet must announce 2 files and 70005 bytes in all.
            string[] files = { Files.Write(folder, "a.bin", 70000), Files.Write(folder, "b.txt", 5) };
            using (Phone phone = new Phone())
            {
                Transfer.Instance.SendFiles(files);
                string received = Files.NewFolder();
                TaskBeginPacket begin = new TaskBeginPacket();
                // The first packet ReadTask returns is the begin packet.
                begin.Unpack(phone.ReadTask(received)[0]);
                Assert.Equal(2, begin.filesCount);
                Assert.Equal(70005, begin.totalLength);
                Assert.Equal(App.Tree(folder), App.Tree(received));
            }
        }

        [Fact]
        public void SentFolderArrivesWholeInChunksAtTheirOffsets()
        {
            string folder = Files.NewFolder();
            // 1200000 bytes takes 19 chunks of 65536: 18 cover 1179648 bytes, and the 19th starts
            // at 1179648 and carries the last 20352.
            Files.Write(folder, "Photos/big.bin", 1200000);
            Files.Write(folder, "Photos/sub/a.txt", 3);
            // An empty file and an empty folder must still reach the phone side for the trees to
            // match.
            Files.Write(folder, "Photos/empty.txt", 0);
            Directory.CreateDirectory(Path.Combine(folder, "Photos/none"));
            using (Phone phone = new Phone())
            {
                // The folder itself is sent, so received paths start with "Photos", matching
                // App.Tree(folder).
                Transfer.Instance.SendFiles(new[] { Path.Combine(folder, "Photos") });
                string received = Files.NewFolder();
                FilePacket[] big = phone.ReadTask(received).Where(p => p[1] == PacketCMD.FILE).Select(p =>
                {
                    FilePacket file = new FilePacket();
                    file.Unpack(p);
                    return file;
                }).Where(f => f.fileName.EndsWith("big.bin")).ToArray();
                // Offsets must be 0, 65536, ..., 18 × 65536, in that order.
                Assert.Equal(Enumerable.Range(0, 19).Select(i => i * 65536L), big.Select(f => f.location));
                Assert.Equal(App.Tree(folder), App.Tree(received));
            }
        }

        [Fact]
        public void SendClipboardSendsTextAndNothingWhenEmpty()
        {
            using (Phone phone = new Phone())
            {
                App.Clipboard(null);
                // With the clipboard empty this click must send nothing: the first packet the
                // phone reads has to be the later text.
                App.Ui(() => App.Call(App.Form, "SendPasteboardClick", null, EventArgs.Empty));
                App.Clipboard("clipboard text");
                App.Ui(() => App.Call(App.Form, "SendPasteboardClick", null, EventArgs.Empty));
                Assert.Equal("clipboard text", ReadText(phone));
            }
        }

        [Fact]
        public void HotkeyMessageSendsTheClipboard()
        {
            using (Phone phone = new Phone())
            {
                App.Clipboard("hotkey text");
                // WndProc is called directly with a hand-built message instead of a real key
                // press; the test expects it to make the form send the clipboard text.
                App.Ui(() => App.Call(App.Form, "WndProc", Message.Create(App.Form.Handle, 0x0312, (IntPtr)100000, IntPtr.Zero)));
                Assert.Equal("hotkey text", ReadText(phone));
            }
        }

        [Fact]
        public void ReceivedTaskIsWrittenUnderRecvPath()
        {
            string root = Path.Combine(App.RecvPath, "Album");
            using (Phone phone = new Phone())
            {
                // A default begin packet, two directories, a 12-byte file in two 6-byte chunks at
                // offsets 0 and 6, an empty file, then the end packet.
                phone.Send(new TaskBeginPacket().Pack());
                phone.Send(Dir("Album"));
                phone.Send(Dir("Album/empty"));
                phone.Send(File("Album/parts.txt", 0, 12, "hello "));
                phone.Send(File("Album/parts.txt", 6, 12, "world!"));
                phone.Send(File("Album/none.txt", 0, 0, ""));
                phone.Send(new TaskEndPacket().Pack());
                // none.txt is sent last, so its existence is polled as the sign the earlier
                // packets were written.
                App.WaitFor(() => System.IO.File.Exists(Path.Combine(root, "none.txt")));
            }
            Assert.Equal("hello world!", System.IO.File.ReadAllText(Path.Combine(root, "parts.txt")));
            Assert.True(Directory.Exists(Path.Combine(root, "empty")));
        }

        [Fact]
        public void ReceivedNamesStayInsideRecvPath()
        {
            using (Phone phone = new Phone())
            {
                // Neither ".." nor the leading slash may lead out of RecvPath: the names are
                // expected under RecvPath/outside, with '<', '>' and ':' each turned into '_', so
                // "a<b>:c.txt" becomes "a_b__c.txt".
                phone.Send(Dir("../outside"));
                phone.Send(File("/../outside/a<b>:c.txt", 0, 1, "x"));
                App.WaitFor(() => System.IO.File.Exists(Path.Combine(App.RecvPath, "outside", "a_b__c.txt")));
            }
            Assert.False(Directory.Exists(Path.Combine(App.RecvPath, "..", "outside")));
        }

        [Fact]
        public void ReceivedTextGoesToTheClipboard()
        {
            using (Phone phone = new Phone())
            {
                phone.Send(Text("from the phone"));
                // The clipboard is read on the UI thread until the phone's text shows up.
                App.WaitFor(() => App.Ui(() => Clipboard.GetText()) == "from the phone");
            }
        }

        [Fact]
        public void ClipboardWatchSendsNewTextButNotTextFromThePhone()
        {
            using (Phone phone = new Phone())
            {
                // Started on the UI thread and stopped in finally, so later tests run with no
                // watcher.
                App.Ui(() => Transfer.Instance.StartClipboardWatch());
                try
                {
                    App.Clipboard("copied");
                    Assert.Equal("copied", ReadText(phone));
                    // The phone's text lands on the clipboard but must not be sent back; otherwise
                    // the next read would return "phone text" instead of "copied again".
                    phone.Send(Text("phone text"));
                    App.WaitFor(() => App.Ui(() => Clipboard.GetText()) == "phone text");
                    // Waits 1.5 s between the phone's text and the next local copy.
                    Thread.Sleep(1500);
                    App.Clipboard("copied again");
                    Assert.Equal("copied again", ReadText(phone));
                }
                finally
                {
                    App.Ui(() => Transfer.Instance.StopClipboardWatch());
                }
            }
        }

        [Fact]
        public void OtherVersionAlertsAndClosesTheConnection()
        {
            using (Phone phone = new Phone())
            {
                // Byte 0 is one above PACKET_VERSION; the form is expected to close the connection
                // and open an alert titled "MFiles" besides the main form.
                phone.Send(new byte[] { PacketCMD.PACKET_VERSION + 1, PacketCMD.HEARTBEAT });
                Assert.Null(phone.Read());
                Form alert = null;
                App.WaitFor(() => (alert = App.Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "MFiles" && f != App.Form))) != null);
                // Closed so the alert does not stay open into later tests.
                App.Ui(() => alert.Close());
            }
        }

        [Fact]
        public void NewPairPortTakesEffectOnApply()
        {
            try
            {
                // After Apply the old port must refuse connections and 18766 must accept one;
                // Phone's constructor and Dispose check pairing and unpairing there.
                ProgramTests.ApplyPort("18766");
                Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", App.Port));
                using (new Phone(18766))
                {
                }
            }
            finally
            {
                Settings.Default.PairPort = App.Port;
                // Puts the listener back on App.Port for later tests.
                App.Ui(() => Transfer.Instance.Reset());
            }
        }

        [Fact]
        public void ProgressOfAnEmptyTaskIsComplete()
        {
            // Zero files and zero bytes count as fully done with no time left.
            Progress progress = new Progress(0, 0);
            Assert.Equal(1.0, progress.FractionCompleted());
            Assert.Equal(0UL, progress.RemainSeconds());
        }

        static string ReadText(Phone phone)
        {
            PasteboardPacket packet = new PasteboardPacket();
            packet.Unpack(phone.Read());
            return packet.text;
        }

        static byte[] Text(string text)
        {
            PasteboardPacket packet = new PasteboardPacket();
            packet.text = text;
            return packet.Pack();
        }

        static byte[] Dir(string name)
        {
            DirPacket packet = new DirPacket();
            packet.dirName = name;
            return packet.Pack();
        }

        /// <summary>
        /// Carries content as UTF-8 bytes at the given offset of a file totalLength bytes long.
        /// </summary>
        static byte[] File(string name, long location, long totalLength, string content)
        {
            FilePacket packet = new FilePacket();
            packet.fileName = name;
            packet.location = location;
            packet.totalLength = totalLength;
            packet.content = System.Text.Encoding.UTF8.GetBytes(content);
            return packet.Pack();
        }
    }
}
