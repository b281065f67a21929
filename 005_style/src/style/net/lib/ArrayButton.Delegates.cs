/*
 * Declares the handler signatures for an ArrayButton's state, level and right-mouse-down events,
 * each receiving the source button and its event arguments.
 */
using System.Windows.Forms;
using com.syrano.win;

namespace style.net.lib {
    #region Delegates

    public delegate void ButtonStateEventHandler( ArrayButton src, ButtonStateEventArgs args );

    public delegate void ButtonLevelEventHandler( ArrayButton src, ButtonLevelEventArgs args );

    public delegate void MouseDownRightEventHandler( ArrayButton src, MouseDownRightEventArgs args );
    #endregion

}
