/*
 * Declares what a custom control provider offers: it is loaded from an object, builds a diagram
 * object with CreateControl, and exposes a dialog form through Dlg.
 */
using System;
using System.Windows.Forms;

using Northwoods.Go;
using Norvivex.Creator.General;
using Norvivex.Creator.View;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Net.TCP;
using Norvivex.Creator.Properties;


namespace Norvivex.Creator.Customs
{
    public delegate void CustomEventHandler(Custom custom, EventArgs args);

    public interface IControlFactory
    {
        void Load(object obj);
        GoObject CreateControl();
        System.Windows.Forms.Form Dlg { get;}
    }
    /// <summary>
    /// Lets a custom control react when a child control is added or removed, through a standard
    /// WinForms control event signature.
    /// </summary>
    internal interface ICustomControlInitializer
    {
        void OnControlInitialize(object sender, System.Windows.Forms.ControlEventArgs e);
    }
}
