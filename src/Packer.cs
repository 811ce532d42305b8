/*
 * Defines the byte layouts for the transfer packets (version PACKET_VERSION) and the message
 * packets (version MSG_VERSION), and packs each into or out of a byte array. Every packet starts
 * with a version byte and a command byte; Unpack methods skip those two bytes, so the caller reads
 * them to choose the class. Numbers are written big-endian. File and directory names go through
 * FileNameUtils: '\' becomes '/' when packing, and the received name is sanitized into local form
 * when unpacking.
 */
using System;
using System.Text;
using System.Net.Sockets;

namespace MFiles
{
    /// <summary>
    /// Command values repeat across the two families (PASTEBOARD and MSG_FILE are both 1), so the
    /// version byte decides how the command byte is read.
    /// </summary>
    class PacketCMD
    {
        public const byte PACKET_VERSION = 1;
        public const byte PASTEBOARD = 1;
        public const byte FILE = 2;
        public const byte DIRECTORT = 3;
        public const byte TASKBEGAIN = 4;
        public const byte TASKEND = 5;
        public const byte HEARTBEAT = 6;
        public const byte MSG_VERSION = 0;
        public const byte MSG_FILE = 1;
        public const byte MSG_TEXT = 2;
    }

    class FilePacket : Packer
    {
        public string fileName;
        public long location;
        public long totalLength;
        public byte[] content;

        public byte[] Pack() {

            string name = FileNameUtils.toNetString(fileName);
            byte[] fileNameBuffer = Encoding.UTF8.GetBytes(name);
            int total_size = 2; //版本+命令
            total_size += 2; //文件名长度
            total_size += fileNameBuffer.Length; //文件名
            total_size += 8; //总长度
            total_size += 8; //当前偏移位置
            total_size += content.Length;

            // Layout is version, command, 2-byte name length, UTF-8 name, 8-byte totalLength,
            // 8-byte location, then content. For a 7-byte name and 100 bytes of content the buffer
            // is 2+2+7+8+8+100 = 127 bytes.
            byte[] buffer = new byte[total_size];
            int index = 0;

            buffer[index++] = PacketCMD.PACKET_VERSION;

            buffer[index++] = PacketCMD.FILE;

            // The name length takes two bytes, high byte first, so the encoded name must be at
            // most 65535 bytes; a 300-byte name is written as 0x01 0x2C.
            buffer[index++] = (byte)((fileNameBuffer.Length >> 8) & 0xFF);
            buffer[index++] = (byte)(fileNameBuffer.Length & 0xFF);

            Buffer.BlockCopy(fileNameBuffer, 0, buffer, index, fileNameBuffer.Length);
            index += fileNameBuffer.Length;

            // Each long is written most significant byte first by shifting 56, 48 ... 0 bits and
            // keeping the low 8; a value of 256 becomes 00 00 00 00 00 00 01 00.
            buffer[index++] = (byte)((totalLength >> 56) & 0xFF);
            buffer[index++] = (byte)((totalLength >> 48) & 0xFF);
            buffer[index++] = (byte)((totalLength >> 40) & 0xFF);
            buffer[index++] = (byte)((totalLength >> 32) & 0xFF);
            buffer[index++] = (byte)((totalLength >> 24) & 0xFF);
            buffer[index++] = (byte)((totalLength >> 16) & 0xFF);
            buffer[index++] = (byte)((totalLength >> 8) & 0xFF);
            buffer[index++] = (byte)(totalLength & 0xFF);

            buffer[index++] = (byte)((location >> 56) & 0xFF);
            buffer[index++] = (byte)((location >> 48) & 0xFF);
            buffer[index++] = (byte)((location >> 40) & 0xFF);
            buffer[index++] = (byte)((location >> 32) & 0xFF);
            buffer[index++] = (byte)((location >> 24) & 0xFF);
            buffer[index++] = (byte)((location >> 16) & 0xFF);
            buffer[index++] = (byte)((location >> 8) & 0xFF);
            buffer[index++] = (byte)(location & 0xFF);

            if(content != null && content.Length > 0)
                Buffer.BlockCopy(content, 0, buffer, index, content.Length);

            return buffer;
        }

        public void Unpack(byte[] buffer)
        {
            // Starts after the version and command bytes. A buffer too short for the header, name
            // and both longs makes an index go out of range and throw.
            int index = 2;

            int len = buffer.Length;

            byte ch1 = buffer[index++];
            byte ch2 = buffer[index++];

            // Rebuilds the 16-bit length: 0x01 0x2C gives 256 + 44 = 300.
            int nameLen = (ch1 << 8) + ch2;
            byte[] nameBuffer = new byte[nameLen];
            Buffer.BlockCopy(buffer, index, nameBuffer, 0, nameLen);

            string name = Encoding.UTF8.GetString(nameBuffer);

            // toLocalString turns '/' back into '\', replaces characters such as ':' and '*' with
            // '_' and drops dot-only segments, so "x/../y" arrives as "x\y".
            fileName = FileNameUtils.toLocalString(name);
            index += nameLen;

            ch1 = buffer[index++];
            ch2 = buffer[index++];
            byte ch3 = buffer[index++];
            byte ch4 = buffer[index++];
            byte ch5 = buffer[index++];
            byte ch6 = buffer[index++];
            byte ch7 = buffer[index++];
            byte ch8 = buffer[index++];

            // Bytes are cast to long before shifting, because an int shift by 56 would wrap to a
            // shift of 24; the sum reverses the byte order Pack wrote.
            totalLength = ((long)ch1) << 56;
            totalLength += ((long)ch2) << 48;
            totalLength += ((long)ch3) << 40;
            totalLength += ((long)ch4) << 32;
            totalLength += ((long)ch5) << 24;
            totalLength += ((long)ch6) << 16;
            totalLength += ((long)ch7) << 8;
            totalLength += ch8;

            ch1 = buffer[index++];
            ch2 = buffer[index++];
            ch3 = buffer[index++];
            ch4 = buffer[index++];
            ch5 = buffer[index++];
            ch6 = buffer[index++];
            ch7 = buffer[index++];
            ch8 = buffer[index++];

            location = ((long)ch1) << 56;
            location += ((long)ch2) << 48;
            location += ((long)ch3) << 40;
            location += ((long)ch4) << 32;
            location += ((long)ch5) << 24;
            location += ((long)ch6) << 16;
            location += ((long)ch7) << 8;
            location += ch8;

            // Whatever follows the two longs is the content; its length is not sent, so the packet
            // must end exactly where the content does.
            int contentLenth = len - index;

            content = new byte[contentLenth];

            Buffer.BlockCopy(buffer, index, content, 0, contentLenth);
        }
    }

    class DirPacket : Packer
    {
        public string dirName;

        /// <summary>
        /// Layout is version, command and the UTF-8 name with no length field; the name runs to the
        /// end of the buffer.
        /// </summary>
        public byte[] Pack() {
            string name = FileNameUtils.toNetString(dirName);
            byte[] nameBuffer = Encoding.UTF8.GetBytes(name);
            byte[] buffer = new byte[nameBuffer.Length + 2];
            buffer[0] = PacketCMD.PACKET_VERSION;
            buffer[1] = PacketCMD.DIRECTORT;

            Buffer.BlockCopy(nameBuffer, 0, buffer, 2, nameBuffer.Length);

            return buffer;
        }

        public void Unpack(byte[] buffer) {
            int len = buffer.Length;
            // A buffer shorter than 2 bytes gives a negative size and throws.
            byte[] nameBuffer = new byte[len - 2];
            Buffer.BlockCopy(buffer, 2, nameBuffer, 0, len - 2);

            string name = Encoding.UTF8.GetString(nameBuffer);

            // Same sanitizing as FilePacket.Unpack, so the directory name is in local '\' form.
            dirName = FileNameUtils.toLocalString(name);
        }
    }

    class PasteboardPacket : Packer
    {
        public string text;

        /// <summary>
        /// Same layout as DirPacket, but the text is copied as is, with no name conversion in
        /// either direction.
        /// </summary>
        public byte[] Pack() {
            byte[] textBuffer = Encoding.UTF8.GetBytes(text);
            byte[] buffer = new byte[textBuffer.Length + 2];
            buffer[0] = PacketCMD.PACKET_VERSION;
            buffer[1] = PacketCMD.PASTEBOARD;

            Buffer.BlockCopy(textBuffer, 0, buffer, 2, textBuffer.Length);

            return buffer;
         }

        public void Unpack(byte[] buffer) {
            int len = buffer.Length;
            byte[] nameBuffer = new byte[len - 2];
            Buffer.BlockCopy(buffer, 2, nameBuffer, 0, len - 2);

            text = Encoding.UTF8.GetString(nameBuffer);
        }
    }

    class TaskBeginPacket : Packer
    {
        public long filesCount;
        public long totalLength;
        
        public byte[] Pack() {

            int index = 0;
            // Fixed 18 bytes: 2 header bytes and two 8-byte big-endian longs, filesCount then
            // totalLength.
            byte[] buffer = new byte[18];
            buffer[index++] = PacketCMD.PACKET_VERSION;
            buffer[index++] = PacketCMD.TASKBEGAIN;

            buffer[index++] = (byte)((filesCount >> 56) & 0xFF);
            buffer[index++] = (byte)((filesCount >> 48) & 0xFF);
            buffer[index++] = (byte)((filesCount >> 40) & 0xFF);
            buffer[index++] = (byte)((filesCount >> 32) & 0xFF);
            buffer[index++] = (byte)((filesCount >> 24) & 0xFF);
            buffer[index++] = (byte)((filesCount >> 16) & 0xFF);
            buffer[index++] = (byte)((filesCount >> 8) & 0xFF);
            buffer[index++] = (byte)(filesCount & 0xFF);

            buffer[index++] = (byte)((totalLength >> 56) & 0xFF);
            buffer[index++] = (byte)((totalLength >> 48) & 0xFF);
            buffer[index++] = (byte)((totalLength >> 40) & 0xFF);
            buffer[index++] = (byte)((totalLength >> 32) & 0xFF);
            buffer[index++] = (byte)((totalLength >> 24) & 0xFF);
            buffer[index++] = (byte)((totalLength >> 16) & 0xFF);
            buffer[index++] = (byte)((totalLength >> 8) & 0xFF);
            buffer[index++] = (byte)(totalLength & 0xFF);

            return buffer;
        }

        public void Unpack(byte[] buffer) {
            int index;

            // Reads the two longs in the order Pack wrote them; the buffer must hold at least 18
            // bytes.
            index = 2;

            byte ch1 = buffer[index++];
            byte ch2 = buffer[index++];
            byte ch3 = buffer[index++];
            byte ch4 = buffer[index++];
            byte ch5 = buffer[index++];
            byte ch6 = buffer[index++];
            byte ch7 = buffer[index++];
            byte ch8 = buffer[index++];

            filesCount = ((long)ch1) << 56;
            filesCount += ((long)ch2) << 48;
            filesCount += ((long)ch3) << 40;
            filesCount += ((long)ch4) << 32;
            filesCount += ((long)ch5) << 24;
            filesCount += ((long)ch6) << 16;
            filesCount += ((long)ch7) << 8;
            filesCount += ch8;

            ch1 = buffer[index++];
            ch2 = buffer[index++];
            ch3 = buffer[index++];
            ch4 = buffer[index++];
            ch5 = buffer[index++];
            ch6 = buffer[index++];
            ch7 = buffer[index++];
            ch8 = buffer[index++];

            totalLength = ((long)ch1) << 56;
            totalLength += ((long)ch2) << 48;
            totalLength += ((long)ch3) << 40;
            totalLength += ((long)ch4) << 32;
            totalLength += ((long)ch5) << 24;
            totalLength += ((long)ch6) << 16;
            totalLength += ((long)ch7) << 8;
            totalLength += ch8;
        }
    }

    class TaskEndPacket : Packer
    {
        /// <summary>
        /// Only the 2-byte header; the command byte alone carries the meaning, so Unpack has
        /// nothing to read.
        /// </summary>
        public byte[] Pack()
        {
            byte[] buffer = new byte[2];
            buffer[0] = PacketCMD.PACKET_VERSION;
            buffer[1] = PacketCMD.TASKEND;

            return buffer;
        }

        public void Unpack(byte[] buffer) {
        }
    }

    class HeartbeatPacket : Packer
    {
        /// <summary>
        /// Header-only like TaskEndPacket, with the HEARTBEAT command.
        /// </summary>
        public byte[] Pack()
        {
            byte[] buffer = new byte[2];
            buffer[0] = PacketCMD.PACKET_VERSION;
            buffer[1] = PacketCMD.HEARTBEAT;

            return buffer;
        }

        public void Unpack(byte[] buffer) {
        }

    }

    class MSGFilePacket : Packer
    {
        public string filePath;

        /// <summary>
        /// Uses MSG_VERSION, which MessageReceiver.ProcessRecv checks. The path is encoded as
        /// given, with no '\' to '/' conversion.
        /// </summary>
        public byte[] Pack() {

            byte[] buffer = Encoding.UTF8.GetBytes(filePath);
            byte[] retBuffer = new byte[buffer.Length + 2];
            retBuffer[0] = PacketCMD.MSG_VERSION;
            retBuffer[1] = PacketCMD.MSG_FILE;

            Buffer.BlockCopy(buffer, 0, retBuffer, 2, buffer.Length);

            return retBuffer;
        }

        public void Unpack(byte[] buffer)
        {
            int len = buffer.Length;
            byte[] nameBuffer = new byte[len - 2];
            Buffer.BlockCopy(buffer, 2, nameBuffer, 0, len - 2);

            // The path is not passed through toLocalString, so MessageReceiver hands the listener
            // the string exactly as sent.
            filePath = Encoding.UTF8.GetString(nameBuffer);
   
         }
    }

    class MSGTextPacket : Packer
    {
        public string text;

        /// <summary>
        /// Same layout as MSGFilePacket with the MSG_TEXT command; MessageReceiver posts the
        /// decoded text to its listener.
        /// </summary>
        public byte[] Pack() {

            byte[] buffer = Encoding.UTF8.GetBytes(text);
            byte[] retBuffer = new byte[buffer.Length + 2];
            retBuffer[0] = PacketCMD.MSG_VERSION;
            retBuffer[1] = PacketCMD.MSG_TEXT;

            Buffer.BlockCopy(buffer, 0, retBuffer, 2, buffer.Length);

            return retBuffer;
         }

        public void Unpack(byte[] buffer)
        {
            int len = buffer.Length;
            byte[] nameBuffer = new byte[len - 2];
            Buffer.BlockCopy(buffer, 2, nameBuffer, 0, len - 2);

            text = Encoding.UTF8.GetString(nameBuffer);
        }
    }

}
