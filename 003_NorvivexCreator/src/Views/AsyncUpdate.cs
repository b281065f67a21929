namespace Norvivex.Creator.Views
{
	/// <summary>
	/// One update of a device that AsyncUpdateManager runs with others in parallel batches.
	/// Update runs on a worker thread and reports how the update ended; an update still in
	/// Updating when it returns has stalled.
	/// </summary>
	public abstract class AsyncUpdate
	{
		public enum Status
		{
			Updating,
			Succeeded,
			Failed
		}

		/// <summary>How an update ended; subclasses add what their update reports.</summary>
		public class Result
		{
			public Result(Status status)
			{
				Status = status;
			}

			public Status Status { get; private set; }
		}

		/// <summary>Does the update; called on a worker thread.</summary>
		public abstract Result Update();
	}
}
