// Stand-in for the Tftp.Net library: the error and progress types that the designer's
// Net/Firmware code receives from transfers and passes to ITftpTransfer.Cancel.
using System;

namespace Tftp.Net
{
    /// <summary>Why a transfer failed; ToString gives the text shown or logged.</summary>
    public class TftpTransferError
    {
        private readonly string text;

        public TftpTransferError(string text)
        {
            this.text = text;
        }

        /// <summary>A local failure; the text carries the exception's HRESULT, e.g. 0x80004005 for socket errors.</summary>
        internal TftpTransferError(Exception exception)
            : this(string.Format("{0} (0x{1:X8})", exception.Message, exception.HResult))
        {
        }

        public override string ToString()
        {
            return this.text;
        }
    }

    /// <summary>An RFC 1350 ERROR packet: sent by Cancel, or received from the peer.</summary>
    public class TftpErrorPacket : TftpTransferError
    {
        public TftpErrorPacket(ushort errorCode, string errorMessage)
            : base(string.Format("TFTP error {0}: {1}", errorCode, errorMessage))
        {
            this.ErrorCode = errorCode;
            this.ErrorMessage = errorMessage;
        }

        internal ushort ErrorCode { get; }

        internal string ErrorMessage { get; }

        // Error codes of RFC 1350.
        public static TftpErrorPacket FileNotFound => new TftpErrorPacket(1, "File not found");

        public static TftpErrorPacket AccessViolation => new TftpErrorPacket(2, "Access violation");

        public static TftpErrorPacket FileAlreadyExists => new TftpErrorPacket(6, "File already exists");
    }

    public class TftpTransferProgress
    {
        public TftpTransferProgress(int transferredBytes, int totalBytes)
        {
            this.TransferredBytes = transferredBytes;
            this.TotalBytes = totalBytes;
        }

        public int TransferredBytes { get; }

        /// <summary>Size of the data being sent; -1 while receiving, where TFTP does not tell the size.</summary>
        public int TotalBytes { get; }

        public override string ToString()
        {
            return this.TransferredBytes + "/" + this.TotalBytes;
        }
    }
}
