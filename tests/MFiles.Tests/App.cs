/*
 * Runs one MainForm for the whole test run on its own UI thread and gives the tests helpers to
 * reach it. Ui marshals work onto that thread, Call and Field reach non-public members by
 * reflection, and Menu and WaitFor poll the tray menu. Phone plays the phone over a TCP socket
 * with 4-byte length framing, and watches menu item 4 switch between "Pair" and "Disconnect" to
 * know when the form has seen it connect or leave. Tree fingerprints folders for comparison, and
 * Files makes fresh temp folders and files with repeatable content. The static constructor sets
 * the settings and starts the form the first time any App member is used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using MFiles;
using MFiles.Properties;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MFiles.Tests
{
    /// <summary>
    /// The one MainForm of the test run, on a UI thread of its own, run the way Program.Main runs
    /// it. Transfer.Instance is one per process, so every test shares it.
    /// </summary>
    static class App
    {
        public const int Port = 18765;
        public static readonly string RecvPath = Path.Combine(Path.GetTempPath(), "mfiles-tests-recv");
        /// <summary>
        /// Found in Application.OpenForms once it has loaded; every use of its members must go
        /// through Ui.
        /// </summary>
        public static readonly MainForm Form;

        static App()
        {
            // Settings are written before MainForm is built, so the form starts with the test
            // port, receive folder and hotkey, and with pasteboard sync off.
            Settings.Default.PairPort = Port;
            Settings.Default.RecvPath = RecvPath;
            Settings.Default.SyncPasteboard = false;
            Settings.Default.DisableStatus = false;
            Settings.Default.NotifyType = 0;
            Settings.Default.HotKey = "Ctrl+Alt+Shift+V";
            // Set by the form's Load event, so the constructor returns only once the form is up.
            ManualResetEvent loaded = new ManualResetEvent(false);
            Thread ui = new Thread(() =>
            {
                MainForm form = new MainForm();
                form.Load += (s, e) => loaded.Set();
                Application.Run(form);
            });
            // WinForms and the clipboard need a single-threaded apartment; as a background thread
            // it does not keep the test process alive.
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            loaded.WaitOne();
            Form = (MainForm)Application.OpenForms.Cast<Form>().First(f => f is MainForm);
        }

        /// <summary>
        /// Form.Invoke blocks until the action has run on the UI thread.
        /// </summary>
        public static void Ui(Action action)
        {
            Form.Invoke(action);
        }

        public static T Ui<T>(Func<T> func)
        {
            return (T)Form.Invoke(func);
        }

        /// <summary>
        /// Finds a method by name, public or not, instance or static; passing a Type instead of an
        /// object calls a static method with no instance. Lookup is by name only, so the name must
        /// not be overloaded.
        /// </summary>
        public static object Call(object target, string method, params object[] args)
        {
            Type type = target as Type ?? target.GetType();
            MethodInfo info = type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
            return info.Invoke(target is Type ? null : target, args);
        }

        /// <summary>
        /// Only private instance fields declared on the target's own runtime type are found.
        /// </summary>
        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        /// <summary>
        /// The texts and states of the tray menu items, read on the UI thread.
        /// </summary>
        public static string[] Menu()
        {
            // Disabled items get " (off)" appended, so a greyed "Pair" reads "Pair (off)".
            return Ui(() => Field<ContextMenuStrip>(Form, "menuStrip").Items.Cast<ToolStripItem>().Select(i => i.Text + (i.Enabled ? "" : " (off)")).ToArray());
        }

        /// <summary>
        /// Polls up to 200 times at 50 ms, about 10 s, then asserts the condition once more so a
        /// timeout fails the test.
        /// </summary>
        public static void WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 200 && !condition(); i++)
            {
                Thread.Sleep(50);
            }
            Assert.True(condition());
        }

        public static void WaitForMenu(string pairItem)
        {
            // Index 4 is the pair item: "Pair" while unpaired, "Disconnect" while a phone is
            // connected.
            WaitFor(() => Menu()[4] == pairItem);
        }

        public static void Clipboard(string text)
        {
            Ui(() =>
            {
                if (text == null)
                {
                    // Clipboard calls need the STA UI thread; null empties the clipboard.
                    System.Windows.Forms.Clipboard.Clear();
                }
                else
                {
                    System.Windows.Forms.Clipboard.SetText(text);
                }
            });
        }

        public static string[] Tree(string root)
        {
            // Each entry becomes its path relative to root, plus the Base64 SHA-1 of its bytes for
            // files; directories, empty ones included, are bare paths. Sorting makes two trees
            // equal whenever names and contents match.
            return Directory.GetFileSystemEntries(root, "*", SearchOption.AllDirectories)
                .Select(p => p.Substring(root.Length) + (File.Exists(p) ? " " + Convert.ToBase64String(SHA1.Create().ComputeHash(File.ReadAllBytes(p))) : ""))
                .OrderBy(p => p).ToArray();
        }
    }

    /// <summary>
    /// The phone's side of the wire protocol, over a plain socket.
    /// </summary>
    class Phone : IDisposable
    {
        private readonly TcpClient client;
        private readonly NetworkStream stream;

        public Phone(int port = App.Port)
        {
            // Waits until any earlier connection is gone, connects, then waits until the form
            // shows it as paired.
            App.WaitForMenu("Pair");
            client = new TcpClient("127.0.0.1", port);
            // A blocked read fails with an IOException after 10 s, which ReadBytes turns into
            // null.
            client.ReceiveTimeout = 10000;
            stream = client.GetStream();
            App.WaitForMenu("Disconnect");
        }

        public void Send(byte[] buffer)
        {
            // Big-endian length prefix: a 300-byte packet gets 00 00 01 2C.
            byte[] head = { (byte)(buffer.Length >> 24), (byte)(buffer.Length >> 16), (byte)(buffer.Length >> 8), (byte)buffer.Length };
            stream.Write(head, 0, 4);
            stream.Write(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// The next packet that is not a heartbeat; null when the computer closed the connection.
        /// </summary>
        public byte[] Read()
        {
            // Heartbeats are skipped until a real packet arrives or 10 s pass.
            DateTime end = DateTime.Now.AddSeconds(10);
            while (DateTime.Now < end)
            {
                byte[] head = ReadBytes(4);
                if (head == null)
                {
                    return null;
                }
                byte[] buffer = ReadBytes((head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3]);
                if (buffer[1] != PacketCMD.HEARTBEAT)
                {
                    return buffer;
                }
            }
            return null;
        }

        /// <summary>
        /// Reads a whole task and writes it under root, as the phone does.
        /// </summary>
        public List<byte[]> ReadTask(string root)
        {
            // Holds the begin packet and all that follow, but not the end packet.
            List<byte[]> packets = new List<byte[]>();
            byte[] buffer = Read();
            Assert.Equal(PacketCMD.TASKBEGAIN, buffer[1]);
            while (buffer[1] != PacketCMD.TASKEND)
            {
                packets.Add(buffer);
                if (buffer[1] == PacketCMD.DIRECTORT)
                {
                    DirPacket dir = new DirPacket();
                    dir.Unpack(buffer);
                    Directory.CreateDirectory(Path.Combine(root, dir.dirName));
                }
                if (buffer[1] == PacketCMD.FILE)
                {
                    FilePacket file = new FilePacket();
                    file.Unpack(buffer);
                    // OpenOrCreate with Seek puts each chunk at its offset, growing the file as
                    // needed; a zero-length chunk still creates the file.
                    using (FileStream output = new FileStream(Path.Combine(root, file.fileName), FileMode.OpenOrCreate))
                    {
                        output.Seek(file.location, SeekOrigin.Begin);
                        output.Write(file.content, 0, file.content.Length);
                    }
                }
                buffer = Read();
            }
            return packets;
        }

        /// <summary>
        /// Loops because one Read may return fewer bytes than asked; a closed or timed-out
        /// connection yields null instead of a partial buffer.
        /// </summary>
        private byte[] ReadBytes(int length)
        {
            byte[] buffer = new byte[length];
            int offset = 0;
            while (offset < length)
            {
                int count;
                try
                {
                    count = stream.Read(buffer, offset, length - offset);
                }
                catch (IOException)
                {
                    return null;
                }
                if (count <= 0)
                {
                    return null;
                }
                offset += count;
            }
            return buffer;
        }

        public void Dispose()
        {
            client.Close();
            // Waits for the form to notice the close, so the next test starts unpaired.
            App.WaitForMenu("Pair");
        }
    }

    static class Files
    {
        public static string NewFolder()
        {
            string path = Path.Combine(Path.GetTempPath(), "mfiles-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }

        public static string Write(string folder, string name, int size)
        {
            string path = Path.Combine(folder, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            byte[] content = new byte[size];
            // Seeding with the size makes the content depend only on the size.
            new Random(size).NextBytes(content);
            File.WriteAllBytes(path, content);
            return path;
        }
    }
}
