using System;

namespace com.syrano.win
{
	/// <summary>
	/// ScrollEventArgs
	/// different value with new old value
	/// Add OldValue and Difference property
	/// </summary>
	public class ScrollEventArgs : EventArgs 
	{
		#region // Member variable //
		private double oldVal;
		private double dif;
		#endregion // Member variable //

		#region // public Property //
		public double OldValue {
			get{return oldVal;}
			set{oldVal=value;}
		}
		public double Difference {
			get {return dif;}
			set{dif=value;}
		}
		#endregion // public Property //

		/// <summary>
		/// Difference is the new value minus the old one; old 3 and new 5 give 2.
		/// </summary>
		public ScrollEventArgs(double old, double nval){
			this.OldValue=old;
			this.Difference=nval-old;
		}
	}
}
