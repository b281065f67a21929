/*
 * Sends one ASCII message to the local service over a new TCP connection and, when asked, polls
 * the stream for one reply. The connect attempt races a delay of Global.TCP_TIMEOUT milliseconds,
 * so a service that does not accept in time raises TcpTimeoutException and the caller does not
 * hang. The client and stream are disposed when the method returns, so calls share no connection
 * state.
 */
using System;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace PSXServiceLauncher
{
    public class TcpTimeoutException : Exception
    {
        public TcpTimeoutException(string message) : base(message) { }
    }

    public class Connector
    {
        public async Task<string> ConnectPSXServiceAsync(string asciiMessage, bool needsResponse = false)
        {
            using (var client = new TcpClient())
            {
                Task connectTask = client.ConnectAsync(Global.SERVER_NAME, Global.PORT_NUMBER);
                Task timeoutTask = Task.Delay(Global.TCP_TIMEOUT);

                // WhenAny returns whichever task finishes first; if the delay wins, the connect
                // did not finish within the timeout.
                if (await Task.WhenAny(connectTask, timeoutTask) == timeoutTask)
                {
                    throw new TcpTimeoutException("Connection timeout.");
                }

                // Awaiting the finished connect task rethrows any connect failure, such as a
                // refused port.
                await connectTask;

                using (var netStream = client.GetStream())
                {
                    byte[] data = Encoding.ASCII.GetBytes(asciiMessage);
                    await netStream.WriteAsync(data, 0, data.Length);
                    if (!needsResponse)
                    {
                        // Commands that need no reply return null, not an empty string.
                        return null;
                    }

                    string response = "";
                    int tryMaxCount = 4;
                    int tryCount = 0;
                    // There are at most four polls, 500 ms apart, so about two seconds in all; a
                    // poll that finds no data still counts as a try.
                    while (tryCount < tryMaxCount)
                    {
                        try
                        {
                            if (netStream.DataAvailable)
                            {
                                // One read takes at most 256 bytes, so a longer reply keeps only
                                // what this single read returns.
                                byte[] buffer = new byte[256];
                                int bytesRead = await netStream.ReadAsync(buffer, 0, buffer.Length);
                                response = Encoding.ASCII.GetString(buffer, 0, bytesRead);
                                if (!string.IsNullOrEmpty(response))
                                {
                                    break;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            LogWriter.Write(ex.Message);
                        }
                        finally
                        {
                            tryCount++;
                            await Task.Delay(500);
                        }
                    }

                    // The result is an empty string if no poll found data.
                    return response;
                }
            }
        }
    }
}
