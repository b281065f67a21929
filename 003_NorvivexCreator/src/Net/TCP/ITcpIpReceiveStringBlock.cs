using System.Net.Sockets;
using System.Text;

namespace Norvivex.Creator.Net.TCP
{
    /// <summary>
    /// interface for AecTcpServer to receive a TCP message,
    /// and forward it to the current UpdateContext object for processing
    /// </summary>
    public interface ITcpIpReceiveStringBlock
    {
        /// <summary>
        /// Gets the port.
        /// </summary>
        /// <value>The port.</value>
        int ReceivePort { get; }

        /// <summary>
        /// Gets the max TCP message size.
        /// </summary>
        /// <value>The size of the max message.</value>
        int MaxMessageSize { get;  }

        /// <summary>
        /// Gets the hostname (IP address)
        /// </summary>
        /// <value>The name of the host.</value>
        string HostName { get; }

        /// <summary>
        /// Gets the type of IP address
        /// </summary>
        /// <value>The IP address family.</value>
        AddressFamily IPAddressFamily { get;  }

        /// <summary>
        /// Gets the encoding.
        /// </summary>
        /// <value>The encoding.</value>
        Encoding Encoding { get; }

        /// <summary>
        /// Checks for string block end.
        /// </summary>
        /// <param name="fileString">The file string.</param>
        /// <returns>True when we have received a block of data from the remote device.</returns>
        bool CheckForStringBlockEnd(string fileString);

        /// <summary>
        /// Receives the string block.
        /// </summary>
        /// <param name="stringBlock">The string block.</param>
        void ReceiveStringBlock(string stringBlock);

    }
}
