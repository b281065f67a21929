/*
 * Exception with no parameters, whose type alone signals the condition to callers.
 */
using System;

namespace Norvivex.Creator.General
{
	public class PM8500WiringException : Exception
	{
		public PM8500WiringException()
		{
		}
	}
}
