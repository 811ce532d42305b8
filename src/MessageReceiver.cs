/*
 * Receives UDP datagrams on port 8888 and turns message packets into file-path or text callbacks
 * on a listener. StartReceive captures the caller's SynchronizationContext and starts a thread
 * that blocks in ReceiveFrom, parses each datagram and posts the result back to that context, so
 * listener methods run there. StopReceive ends the loop by closing the socket; the cancel flag
 * then stays set, so the receiver cannot be started again.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using System.Net;
using System.Threading;

namespace MFiles
{
    class MessageReceiver
    {
        private Socket socket;
        private IPEndPoint ipet;
        private IPEndPoint client;
        private volatile bool cancelRequested = false;
        private SynchronizationContext context;
        private MessageReceiverListener listener;

        public MessageReceiver()
        {
            try
            {
                ipet = new IPEndPoint(IPAddress.Any, 8888);
                client = new IPEndPoint(IPAddress.Any, 0);
                socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);
                // ReuseAddress only takes effect when set before Bind; it lets other sockets bind
                // port 8888 as well.
                socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                socket.Bind(ipet);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        public void SetListener(MessageReceiverListener listener)
        {
            this.listener = listener;
        }

        private void LoopReceiveMessage()
        {
            // The buffer is reused for every receive, so each datagram is copied out at its exact
            // length before the next call overwrites it.
            byte[] buffer = new byte[1024];
            EndPoint fromEp = client;

            while (!cancelRequested)
            {
                try
                {
                    int rcvLen = socket.ReceiveFrom(buffer, ref fromEp);
                    if (rcvLen > 0)
                    {
                        byte[] target = new byte[rcvLen];
                        Buffer.BlockCopy(buffer, 0, target, 0, rcvLen);
                        ProcessRecv(target);
                    }                    
                }
                catch (Exception e)
                {
                    // Closing the socket in StopReceive makes the blocking receive throw; the loop
                    // logs it, sees the cancel flag and ends. Other errors, such as a one-byte
                    // packet read past its end in ProcessRecv, are logged and receiving continues.
                    Console.WriteLine(e);
                }
            }
        }

        private void ProcessRecv(byte[] buffer)
        {
            byte version = buffer[0];

            if (version != PacketCMD.MSG_VERSION)
                return;

            byte cmd = buffer[1];

            // Commands other than MSG_FILE and MSG_TEXT are ignored.
            switch (cmd)
            {
                case PacketCMD.MSG_FILE:
                    ProcessFilePacket(buffer);
                    break;
                case PacketCMD.MSG_TEXT:
                    ProcessTextPacket(buffer);
                    break;
            }
        }

        private void ProcessFilePacket(byte[] buffer) {
            MSGFilePacket packet = new MSGFilePacket();
            packet.Unpack(buffer);
            // Posting runs the listener on the context captured by StartReceive; SetListener must
            // be called before packets arrive, or the callback throws there.
            context.Post(NotifyListenerReceiveFile, packet.filePath);
        }

        private void ProcessTextPacket(byte[] buffer)
        {
            MSGTextPacket packet = new MSGTextPacket();
            packet.Unpack(buffer);
            context.Post(NotifyListenerReceiveText, packet.text);
        }

        public void StartReceive()
        {
            // A socket that failed to bind in the constructor would only fail every receive.
            if (cancelRequested || socket == null || !socket.IsBound)
                return;

            // With no current context, the default one posts callbacks to the thread pool.
            context = SynchronizationContext.Current ?? new SynchronizationContext();

            cancelRequested = false;
            Thread t = new Thread(new ThreadStart(LoopReceiveMessage));
            t.Start();
        }

        public void StopReceive()
        {
            if (cancelRequested)
                return;
            // The flag is set before closing so that the exception the close raises in the receive
            // thread ends the loop instead of a retry on a closed socket.
            cancelRequested = true;
            try
            {
                socket.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        private void NotifyListenerReceiveFile(object obj)
        {
            listener.ReceiveFile((string)obj);
        }

        private void NotifyListenerReceiveText(object obj)
        {
            listener.ReceiveText((string)obj);
        }

    }
}
