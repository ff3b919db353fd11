// Stand-in for the QR encoder library whose namespace is Gma.QrCodeNet.Encoding (not served by NuGet here).
// Only the members that 002 PublicHelper calls: QrEncoder(ErrorCorrectionLevel).Encode(text) -> QrCode,
// QrCode.Matrix (Width, Height, [x, y], InternalArray). The encoding itself is handed on to ZXing.Net's
// QR encoder (byte mode in UTF-8 where the text needs it).
using System.Collections.Generic;
using ZXing;
using ZxingQr = ZXing.QrCode.Internal;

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
            var ecLevel = new[] { ZxingQr.ErrorCorrectionLevel.L, ZxingQr.ErrorCorrectionLevel.M, ZxingQr.ErrorCorrectionLevel.Q, ZxingQr.ErrorCorrectionLevel.H }[(int)level];
            var hints = new Dictionary<EncodeHintType, object> { { EncodeHintType.CHARACTER_SET, "UTF-8" } };
            var matrix = ZxingQr.Encoder.encode(content, ecLevel, hints).Matrix;
            var modules = new bool[matrix.Width, matrix.Height];
            for (var x = 0; x < matrix.Width; x++)
                for (var y = 0; y < matrix.Height; y++)
                    modules[x, y] = matrix[x, y] == 1;
            return new QrCode { Matrix = new BitMatrix(modules) };
        }
    }

    public class QrCode
    {
        public BitMatrix Matrix { get; internal set; }
    }

    /// <summary>The modules of a symbol, [x, y], true for dark; no quiet zone.</summary>
    public class BitMatrix
    {
        public BitMatrix(bool[,] modules)
        {
            InternalArray = modules;
        }

        public bool[,] InternalArray { get; private set; }

        public int Width { get { return InternalArray.GetLength(0); } }

        public int Height { get { return InternalArray.GetLength(1); } }

        public bool this[int x, int y] { get { return InternalArray[x, y]; } }
    }
}
