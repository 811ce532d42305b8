// Stand-in for the QR encoder library that the program names (Gma.QrCodeNet.Encoding), which no
// package registry here serves. It holds only the members that PairForm calls and hands the
// encoding itself on to the QRCoder package.
using System;
using System.Collections;
using System.Collections.Generic;
using QRCoder;

namespace Gma.QrCodeNet.Encoding
{
    public enum ErrorCorrectionLevel
    {
        L,
        M,
        Q,
        H
    }

    public class QrEncoder
    {
        private readonly ErrorCorrectionLevel level;

        public QrEncoder(ErrorCorrectionLevel level)
        {
            this.level = level;
        }

        public QrCode Encode(string content)
        {
            using (QRCodeGenerator generator = new QRCodeGenerator())
            {
                QRCodeGenerator.ECCLevel ecc = (QRCodeGenerator.ECCLevel)Enum.Parse(typeof(QRCodeGenerator.ECCLevel), level.ToString());
                QRCodeData data = generator.CreateQrCode(content, ecc);
                return new QrCode(new BitMatrix(data.ModuleMatrix));
            }
        }
    }

    public class QrCode
    {
        public QrCode(BitMatrix matrix)
        {
            Matrix = matrix;
        }

        public BitMatrix Matrix { get; private set; }
    }

    /// <summary>
    /// The dark (true) and light modules of a code, without the quiet zone around it.
    /// </summary>
    public class BitMatrix
    {
        // QRCoder's module matrix carries a quiet zone of four modules on every side.
        private const int QuietZone = 4;
        private readonly List<BitArray> rows;

        public BitMatrix(List<BitArray> rows)
        {
            this.rows = rows;
        }

        public int Width
        {
            get { return rows.Count - 2 * QuietZone; }
        }

        public bool this[int i, int j]
        {
            get { return rows[j + QuietZone][i + QuietZone]; }
        }
    }
}
