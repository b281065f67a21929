/*
 * Runs a TFTP server on one IP address that serves and accepts files under the process's current
 * directory, turning transfer callbacks into the DownloadStarting, DownloadStarted,
 * DownloadCompleted and DownloadProgressReported events. Run starts the server and blocks its
 * calling thread until Abort sets stopEvent. Read requests store the client IP as UserContext,
 * which every raised event carries. Errors and normal completion both raise DownloadCompleted,
 * with error text only on failure.
 */
using Norvivex.LegoLib;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.General;

namespace Norvivex.Creator.Net.Firmware
{
	public class TftpHost
	{
		private readonly Tftp.Net.TftpServer server;
		private readonly ManualResetEvent stopEvent;
		/// <summary>
		/// Set on the thread running Run and read by IsRunning elsewhere, hence volatile.
		/// </summary>
		private volatile bool startFailed;

		#region TFTP event handling

		public event EventHandler<DownloadStartingEventArgs> DownloadStarting;
		public event EventHandler<DownloadStartedEventArgs> DownloadStarted;
		public event EventHandler<DownloadCompletedEventArgs> DownloadCompleted;
		public event EventHandler<DownloadProgressChangedEventArgs> DownloadProgressReported;

		#endregion

		#region Private shared data

		/// <summary>
		/// Static, so every instance shares the directory most recently set by a constructor.
		/// </summary>
		private static string serverDirectory;
		/// <summary>
		/// Filenames that already showed an error message box, so repeat errors for the same file
		/// stay silent until a transfer of it finishes.
		/// </summary>
		private readonly HashSet<string> _erroredTransfers = new HashSet<string>();

		#endregion

		public TftpHost(IPAddress address)
		{
			TftpHost.serverDirectory = Environment.CurrentDirectory;
			server = new Tftp.Net.TftpServer(address);
			stopEvent = new ManualResetEvent(false);

			server.OnReadRequest += server_OnReadRequest;
			server.OnWriteRequest += server_OnWriteRequest;
		}

		public void Run()
		{
			try
			{
				server.Start();
				stopEvent.WaitOne();
			}
			catch (SocketException ex)
			{
				ApplicationLog.Error(ex);
				startFailed = true;
			}
		}

		public void Abort()
		{
			stopEvent.Set();
			server.Dispose();
		}

		public bool IsRunning()
		{
			// server is set in the constructor, so this reports false only after Start threw a
			// SocketException.
			return (server != null && !startFailed);
		}

		private void server_OnWriteRequest(Tftp.Net.ITftpTransfer transfer, EndPoint client)
		{
			string path = Path.Combine(TftpHost.serverDirectory, transfer.Filename);
			// Refuses names that resolve outside the server directory, and never overwrites an
			// existing file (CreateNew).
			if (!IsInsideServerDirectory(new FileInfo(path).FullName))
			{
				transfer.Cancel(Tftp.Net.TftpErrorPacket.AccessViolation);
				return;
			}

			if (File.Exists(path))
			{
				transfer.Cancel(Tftp.Net.TftpErrorPacket.FileAlreadyExists);
				return;
			}

			Stream fileStream = new FileStream(path, FileMode.CreateNew);
			transfer.Start(fileStream);
		}

		private void server_OnReadRequest(Tftp.Net.ITftpTransfer transfer, EndPoint client)
		{
			IPEndPoint clientEP = client as IPEndPoint;
			if (clientEP != null)
			{
				transfer.UserContext = clientEP.Address.ToString();
			}

			// The file served is whatever Filename holds after DownloadStarting handlers run, and
			// containment is checked on that final name.
			string filename = OnDownloadStarting(transfer);
			FileInfo file = new FileInfo(Path.Combine(TftpHost.serverDirectory, filename));
			if (!IsInsideServerDirectory(file.FullName))
			{
				transfer.Cancel(Tftp.Net.TftpErrorPacket.AccessViolation);
				return;
			}

			if (!file.Exists)
			{
				transfer.Cancel(Tftp.Net.TftpErrorPacket.FileNotFound);
				return;
			}

			try
			{
				Stream fileStream = File.OpenRead(file.FullName);
				// Handlers are hooked before Start so callbacks from the transfer reach this host.
				transfer.OnProgress += transfer_OnProgress;
				transfer.OnError += transfer_OnError;
				transfer.OnFinished += transfer_OnFinished;
				OnDownloadStarted(transfer, filename);
				transfer.Start(fileStream);
			}
			catch (UnauthorizedAccessException ex)
			{
				ApplicationLog.Error(ex);
				System.Windows.MessageBox.Show("Unable to access AEC firmware file.",
																	"AEC Firmware Update");
			}
		}

		private static bool IsInsideServerDirectory(string fullPath)
		{
			string root = Path.GetFullPath(TftpHost.serverDirectory);
			// The trailing separator stops a sibling such as C:\fw2\x from matching root C:\fw;
			// the match ignores case.
			if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				root += Path.DirectorySeparatorChar;
			}

			return fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase);
		}

		private void transfer_OnError(Tftp.Net.ITftpTransfer transfer, Tftp.Net.TftpTransferError error)
		{
			ApplicationLog.Debug("TFTP", error.ToString());
			OnDownloadFailed(transfer, error);

			// The failure event is raised every time, but the message box only once per filename.
			lock (_erroredTransfers)
			{
				if (!_erroredTransfers.Contains(transfer.Filename))
				{
					System.Windows.MessageBox.Show("An error occurred transferring AEC firmware file.",
																	"AEC Firmware Update");
					_erroredTransfers.Add(transfer.Filename);
				}
			}
		}

		private void transfer_OnFinished(Tftp.Net.ITftpTransfer transfer)
		{
			OnDownloadFinished(transfer);

			lock (_erroredTransfers)
			{
				// Clearing the name lets a later failure of the same file show its message box
				// again.
				_erroredTransfers.Remove(transfer.Filename);
			}
		}

		private void transfer_OnProgress(Tftp.Net.ITftpTransfer transfer, Tftp.Net.TftpTransferProgress progress)
		{
			OnDownloadProgressReported(transfer, progress);
		}

		protected string OnDownloadStarting(Tftp.Net.ITftpTransfer request)
		{
			DownloadStartingEventArgs e = new DownloadStartingEventArgs(request.UserContext as string, request.Filename);
			RaiseEvent(DownloadStarting, e);
			return e.Filename;
		}

		protected void OnDownloadStarted(Tftp.Net.ITftpTransfer request, string filename)
		{
			DownloadStartedEventArgs e = new DownloadStartedEventArgs(request.UserContext as string, filename);
			RaiseEvent(DownloadStarted, e);
		}

		protected void OnDownloadFinished(Tftp.Net.ITftpTransfer request)
		{
			DownloadCompletedEventArgs e = new DownloadCompletedEventArgs(request.UserContext as string, null);
			RaiseEvent(DownloadCompleted, e);
		}

		protected void OnDownloadFailed(Tftp.Net.ITftpTransfer request, Tftp.Net.TftpTransferError error)
		{
			DownloadCompletedEventArgs e = new DownloadCompletedEventArgs(request.UserContext as string, error.ToString());
			RaiseEvent(DownloadCompleted, e);
		}

		protected void OnDownloadProgressReported(Tftp.Net.ITftpTransfer request, Tftp.Net.TftpTransferProgress progress)
		{
			// Whole percent, truncated: 700 of 2048 bytes gives 34.
			int progressPercentage = (int)(progress.TransferredBytes * 100.0 / progress.TotalBytes);
			DownloadProgressChangedEventArgs e = new DownloadProgressChangedEventArgs(request.UserContext as string, progressPercentage, progress.TotalBytes);
			RaiseEvent(DownloadProgressReported, e);
		}

		protected void RaiseEvent<T>(EventHandler<T> handler, T args)
		{
			// With no subscribers the event is skipped.
			if (handler != null)
			{
				handler(this, args);
			}
		}
	}
}
