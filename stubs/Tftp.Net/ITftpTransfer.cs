// Stand-in for the Tftp.Net library: the transfer interface, its event delegates and the transfer
// modes, as the designer's Net/Firmware code (TftpHost, NorvivexEndpointUpdater) uses them.
using System;
using System.IO;

namespace Tftp.Net
{
    /// <summary>RFC 1350 transfer modes; the name is sent in the request as it is written here.</summary>
    public enum TftpTransferMode
    {
        netascii,
        octet
    }

    public delegate void TftpEventHandler(ITftpTransfer transfer);

    public delegate void TftpProgressHandler(ITftpTransfer transfer, TftpTransferProgress progress);

    public delegate void TftpErrorHandler(ITftpTransfer transfer, TftpTransferError error);

    /// <summary>
    /// One file transfer. Nothing goes over the network before Start, except the error packet
    /// that Cancel sends. Events are raised on the transfer's own thread.
    /// </summary>
    public interface ITftpTransfer : IDisposable
    {
        /// <summary>Raised after each DATA block that was acknowledged (sending) or received.</summary>
        event TftpProgressHandler OnProgress;

        /// <summary>Raised once when the last block has been acknowledged or received.</summary>
        event TftpEventHandler OnFinished;

        /// <summary>Raised once when the transfer ends without success (peer error, no reply, Cancel).</summary>
        event TftpErrorHandler OnError;

        string Filename { get; }

        /// <summary>Free for the caller; the transfer never reads it.</summary>
        object UserContext { get; set; }

        TftpTransferMode TransferMode { get; set; }

        /// <summary>Bytes in a full DATA block; 512 unless ForceProposedOptions is set.</summary>
        int BlockSize { get; set; }

        /// <summary>
        /// No options (RFC 2347) are ever sent. When true, the BlockSize set here is used as is,
        /// with a peer that has been set up for the same size; when false, blocks are 512 bytes.
        /// </summary>
        bool ForceProposedOptions { get; set; }

        /// <summary>How often a packet is sent again when the peer does not answer in time.</summary>
        int RetryCount { get; set; }

        /// <summary>Runs the transfer on a thread of its own: sends data read from, or writes received data into, the stream, which is closed when the transfer ends.</summary>
        void Start(Stream data);

        /// <summary>Sends the error to the peer, stops the transfer and raises OnError with it.</summary>
        void Cancel(TftpErrorPacket reason);
    }
}
