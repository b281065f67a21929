/*
 * Three event-argument classes that carry a button's on/off status and, for two of them, a level
 * and location; row and column default to -1.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources ;


namespace style.net.lib
{
	public class ButtonStateEventArgs : System.EventArgs
	{		
		public bool ButtonStatus;
		/// <summary>
		/// The -1 defaults stay in place when the sender does not fill in a row or column.
		/// </summary>
		public int ButtonRow=-1;
		public int ButtonColumn=-1;
	}
	public class ButtonLevelEventArgs : System.EventArgs
	{		
		public bool ButtonStatus;
		public double ButtonLevel;
		public Point Location=new Point(0,0);
		public int ButtonRow=-1;
		public int ButtonColumn=-1;
	}
	public class MouseDownRightEventArgs : System.EventArgs
	{		
		public bool ButtonStatus;
		public double ButtonLevel;
		public Point Location=new Point(0,0);
		public int ButtonRow=-1;
		public int ButtonColumn=-1;
	}
}//end namespace
