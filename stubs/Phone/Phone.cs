// Stand-in for the phone app, the computer's peer. It speaks the program's wire protocol for real
// with the packet classes of src/Packer.cs: every packet is a 4-byte big-endian length, then the
// packet's bytes.
//
// usage: mono Phone.exe HOST PORT FOLDER SECONDS [ITEM...]
//   connects to HOST:PORT, writes every task it receives under FOLDER and prints each folder,
//   file and text; stays until the computer closes the connection or SECONDS pass.
//   ITEM: a file or folder path (all paths go in one task), -t TEXT (a clipboard text),
//   -v (a packet with another version byte).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace MFiles
{
    class Phone
    {
        const int CHUNK_SIZE = 64 * 1024;

        static NetworkStream stream;

        static int Main(string[] args)
        {
            Directory.CreateDirectory(args[2]);
            TcpClient client = new TcpClient(args[0], int.Parse(args[1]));
            stream = client.GetStream();
            Console.WriteLine("connected");
            Thread reader = new Thread(() => Receive(args[2]));
            reader.Start();

            List<string> paths = new List<string>();
            for (int i = 4; i < args.Length; i++)
            {
                if (args[i] == "-t")
                {
                    PasteboardPacket text = new PasteboardPacket();
                    text.text = args[++i];
                    Write(text.Pack());
                }
                else if (args[i] == "-v")
                {
                    Write(new byte[] { PacketCMD.PACKET_VERSION + 1, PacketCMD.HEARTBEAT });
                }
                else
                {
                    paths.Add(Path.GetFullPath(args[i]));
                }
            }
            if (paths.Count > 0)
            {
                long count = 0, size = 0;
                foreach (string path in paths)
                {
                    string[] files = Directory.Exists(path) ? Directory.GetFiles(path, "*", SearchOption.AllDirectories) : new string[] { path };
                    foreach (string file in files)
                    {
                        count++;
                        size += new FileInfo(file).Length;
                    }
                }
                TaskBeginPacket begin = new TaskBeginPacket();
                begin.filesCount = count;
                begin.totalLength = size;
                Write(begin.Pack());
                foreach (string path in paths)
                {
                    Send(path, Path.GetFileName(path));
                }
                Write(new TaskEndPacket().Pack());
                Console.WriteLine("sent task");
            }

            if (!reader.Join(int.Parse(args[3]) * 1000))
            {
                Console.WriteLine("timeout");
            }
            client.Close();
            return 0;
        }

        static void Send(string path, string name)
        {
            if (Directory.Exists(path))
            {
                DirPacket dir = new DirPacket();
                dir.dirName = name;
                Write(dir.Pack());
                foreach (string sub in Directory.GetDirectories(path))
                {
                    Send(sub, Path.Combine(name, Path.GetFileName(sub)));
                }
                foreach (string file in Directory.GetFiles(path))
                {
                    Send(file, Path.Combine(name, Path.GetFileName(file)));
                }
                return;
            }
            byte[] content = File.ReadAllBytes(path);
            long location = 0;
            do
            {
                FilePacket packet = new FilePacket();
                packet.fileName = name;
                packet.location = location;
                packet.totalLength = content.Length;
                packet.content = new byte[Math.Min(CHUNK_SIZE, content.Length - location)];
                Buffer.BlockCopy(content, (int)location, packet.content, 0, packet.content.Length);
                Write(packet.Pack());
                location += packet.content.Length;
            } while (location < content.Length);
        }

        static void Write(byte[] buffer)
        {
            byte[] head = { (byte)(buffer.Length >> 24), (byte)(buffer.Length >> 16), (byte)(buffer.Length >> 8), (byte)buffer.Length };
            lock (stream)
            {
                stream.Write(head, 0, head.Length);
                stream.Write(buffer, 0, buffer.Length);
            }
        }

        static byte[] Read(int length)
        {
            byte[] buffer = new byte[length];
            int offset = 0;
            while (offset < length)
            {
                int count = stream.Read(buffer, offset, length - offset);
                if (count <= 0)
                {
                    throw new EndOfStreamException();
                }
                offset += count;
            }
            return buffer;
        }

        static void Receive(string folder)
        {
            try
            {
                while (true)
                {
                    byte[] head = Read(4);
                    byte[] buffer = Read((head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3]);
                    switch (buffer[1])
                    {
                        case PacketCMD.PASTEBOARD:
                            PasteboardPacket text = new PasteboardPacket();
                            text.Unpack(buffer);
                            Console.WriteLine("text " + text.text);
                            break;
                        case PacketCMD.DIRECTORT:
                            DirPacket dir = new DirPacket();
                            dir.Unpack(buffer);
                            Directory.CreateDirectory(Path.Combine(folder, dir.dirName));
                            Console.WriteLine("dir " + dir.dirName);
                            break;
                        case PacketCMD.FILE:
                            FilePacket file = new FilePacket();
                            file.Unpack(buffer);
                            string path = Path.Combine(folder, file.fileName);
                            using (FileStream output = new FileStream(path, file.location == 0 ? FileMode.Create : FileMode.Open))
                            {
                                output.Seek(file.location, SeekOrigin.Begin);
                                output.Write(file.content, 0, file.content.Length);
                            }
                            if (file.location + file.content.Length == file.totalLength)
                            {
                                Console.WriteLine("file " + file.fileName + " " + file.totalLength);
                            }
                            break;
                        case PacketCMD.TASKBEGAIN:
                            Console.WriteLine("task begin");
                            break;
                        case PacketCMD.TASKEND:
                            Console.WriteLine("task end");
                            break;
                    }
                }
            }
            catch (Exception)
            {
                Console.WriteLine("closed");
            }
        }
    }
}
