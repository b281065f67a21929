/*
 * Closes the form when Escape is released, after activating its owner, once
 * InitializeAttachEscapeKeyHandler has been called.
 */
using System.Windows.Forms;

namespace Norvivex.Creator.Forms
{
	public class BasePropertyFormUseEscapeKeyHandler : BasePositionCenter
	{
		protected BasePropertyFormUseEscapeKeyHandler() : base()
		{
		}
		//Set Escape keyup to close
		public void InitializeAttachEscapeKeyHandler()
		{
			// KeyPreview routes the key to the form before the focused control.
			KeyPreview = true;
			KeyUp += new KeyEventHandler(OnKeyUpEvent);
		}

		protected virtual void OnKeyUpEvent(object Sender, KeyEventArgs Event)
		{
			if (Event.KeyCode == Keys.Escape)
			{
				if (this.Owner != null)
					Owner.Activate();
				Close();
			}
		}
	}
}
