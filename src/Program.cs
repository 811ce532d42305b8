using System;
using System.IO;
using System.Windows.Forms;

namespace MFiles
{
    static class Program
    {
        /// <summary>
        /// With no arguments the program runs in the tray. With arguments (send to) it hands each
        /// path to the running copy and exits.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length > 0)
            {
                MessageSender sender = new MessageSender();
                foreach (string arg in args)
                {
                    sender.SendFile(Path.GetFullPath(arg));
                }
                return;
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
