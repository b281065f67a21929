/*
 * Carries no message or data; a catch block recognises it by type alone.
 */
using System;

namespace Norvivex.Creator.General
{
	public class ActionCancelledException : Exception
	{
		public ActionCancelledException()
		{
		}
	}
}
