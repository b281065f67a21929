/*
 * Recentres the form every time it becomes visible, either on the virtual screen or on the main
 * IDE window, as chosen through SetVisiblePosition. The default is the screen. If the main window
 * is not available, the screen is used instead.
 */
using System;
using System.Windows.Forms;

namespace Norvivex.Creator.Forms
{
	public class BasePositionCenter : System.Windows.Forms.Form
	{
		#region Enumeration Definition
		public enum VisiblePosition
		{
			POSITION_IDEFORM = 0,
			POSITION_SCREEN,
		}
		#endregion

		#region Member Variable
		VisiblePosition m_VisiblePosition;
		#endregion
		#region Public Method
		public BasePositionCenter()
					 : base()
		{
			this.VisibleChanged += new EventHandler(OnVisibleChanged);
			m_VisiblePosition = BasePositionCenter.VisiblePosition.POSITION_SCREEN;
		}

		/// <summary>
		/// Set display mode, such as screen center or main window center
		/// </summary>
		public void SetVisiblePosition(BasePositionCenter.VisiblePosition Mode)
		{
			m_VisiblePosition = Mode;
		}
		#endregion
		#region Event Handler
		/// <summary>
		/// Because this runs on each show, hiding and reshowing the form moves it back to the
		/// centre. For example, a 400x300 form over a 1000x800 main window at (100,50) lands at
		/// (400,300).
		/// </summary>
		void OnVisibleChanged(object Sender, EventArgs Event)
		{
			if (this.Visible)
			{
				int ScreenWidth = 0;
				int ScreenHeight = 0;
				int EnvoirementX = 0;
				int EnvoirementY = 0;

				int HalfWidth = this.Width / 2;
				int HalfHeight = this.Height / 2;
				switch (m_VisiblePosition)
				{
					case BasePositionCenter.VisiblePosition.POSITION_SCREEN:
						{
							ScreenWidth = SystemInformation.VirtualScreen.Width;
							ScreenHeight = SystemInformation.VirtualScreen.Height;
						}
						break;
					case BasePositionCenter.VisiblePosition.POSITION_IDEFORM:
						{
							Norvivex.Creator.General.IDEForm MainForm = Norvivex.Creator.General.AppMain.GetMainForm();

							//If the main form cannot be found, go to the screen
							if (MainForm != null)
							{
								ScreenWidth = MainForm.Width;
								ScreenHeight = MainForm.Height;
								EnvoirementX = MainForm.Left;
								EnvoirementY = MainForm.Top;
							}
							else
							{
								ScreenWidth = SystemInformation.VirtualScreen.Width;
								ScreenHeight = SystemInformation.VirtualScreen.Height;
							}
						}
						break;
				}
				// In screen mode the offsets stay zero, so the centre is measured from the origin.
				int ScreenCenterX = ScreenWidth / 2 - HalfWidth;
				int ScreenCenterY = ScreenHeight / 2 - HalfHeight;

				this.Location = new System.Drawing.Point(ScreenCenterX + EnvoirementX, ScreenCenterY + EnvoirementY);
			}
		}
		#endregion
	}
}
