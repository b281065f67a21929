using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Threading;

using Norvivex.Creator.Net.Firmware.Aec;

namespace Norvivex.Creator.Views
{
	/// <summary>
	/// The AEC firmware updates that the update window lists: the updates of AecUpdateManager,
	/// read again every second while the window is open.
	/// </summary>
	public class AecUpdateWindowViewModel : IDisposable
	{
		private readonly DispatcherTimer _timer;

		public AecUpdateWindowViewModel()
		{
			Updates = new ObservableCollection<AecUpdate>();
			Refresh();
			_timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
			_timer.Tick += (sender, args) => Refresh();
			_timer.Start();
		}

		public ObservableCollection<AecUpdate> Updates { get; private set; }

		/// <summary>Takes in the updates that started and drops those that the manager removed.</summary>
		public void Refresh()
		{
			AecUpdate[] current = AecUpdateManager.Instance.Updates.ToArray();
			foreach (AecUpdate gone in Updates.Where(u => !current.Contains(u)).ToArray())
				Updates.Remove(gone);
			foreach (AecUpdate update in current.Where(u => !Updates.Contains(u)))
				Updates.Add(update);
		}

		public void Dispose()
		{
			_timer.Stop();
		}
	}
}
