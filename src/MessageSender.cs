/*
 * Packs a file path with MSGFilePacket and sends the bytes as one UDP datagram to the loopback
 * address; the two interfaces declare the receive callbacks and the byte packing contract.
 */
using Gma.QrCodeNet.Encoding;
using MFiles;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace MFiles
{
    interface MessageReceiverListener
    {
        void ReceiveFile(string filePath);
        void ReceiveText(string text);

    }
    interface Packer
    {
        byte[] Pack();
        void Unpack(byte[] buffer);

    }
    /// <summary>
    /// Hands a file to the running copy: its MessageReceiver listens for datagrams on port 8888.
    /// </summary>
    class MessageSender
    {
        public void SendFile(string filePath)
        {
            MSGFilePacket packet = new MSGFilePacket();
            packet.filePath = filePath;
            byte[] buffer = packet.Pack();
            // A new client per call, disposed on exit, keeps no socket open between sends; UDP
            // sends no acknowledgement, so this method cannot tell whether anything received it.
            using (UdpClient client = new UdpClient())
            {
                client.Send(buffer, buffer.Length, "127.0.0.1", 8888);
            }
        }
    }
}
