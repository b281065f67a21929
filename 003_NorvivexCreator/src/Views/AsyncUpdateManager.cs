/*
 * Runs updates on the thread pool in batches, waiting for each batch to finish before starting the
 * next, and reports stalled updates in one message box.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Norvivex.Creator.Views;

internal static class AsyncUpdateManager
{
	static System.Collections.Generic.IEnumerable<AsyncUpdate[]> MakeBatches(
		System.Collections.Generic.IEnumerable<AsyncUpdate> updates, int maxBatchStepSize)
	{
		// A zero or negative step puts every update in a single batch.
		if (0 >= maxBatchStepSize)
		{
			yield return updates.ToArray();
			yield break;
		}
		var u = updates;
		while (null != u.FirstOrDefault())
		{
			var batch = u.Take(maxBatchStepSize);
			yield return batch.ToArray();
			// Example: five updates with step 2 give batches of 2, 2 and 1.
			u = u.Skip(maxBatchStepSize);
		}
	}

	public static async Task<AsyncUpdate.Result[]> RunBatch(
		System.Collections.Generic.IEnumerable<AsyncUpdate> updates, int maxBatchStepSize)
	{
		var exceptionalFailure = false;
		var successLock = new object();
		var batches = MakeBatches(updates, maxBatchStepSize);

		var results = new AsyncUpdate.Result[0];
		foreach (var batch in batches)
		{
			results = results.Concat(await Task.WhenAll(
				batch.Select(x =>
					Task.Run(() => x.Update()).ContinueWith(task =>
					{
						// An update whose result still reports Updating counts as stalled.
						lock (successLock)
							exceptionalFailure |= AsyncUpdate.Status.Updating == task.Result.Status;
						return task.Result;
					})
				).ToArray())).ToArray();
		}

		if (exceptionalFailure)
		{
			MessageBox.Show(
				"One or more updates failed to complete correctly because the update stalled.");
		}

		return results;
	}
}
