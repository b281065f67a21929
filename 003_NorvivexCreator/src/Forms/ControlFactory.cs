using System.Windows.Forms;

namespace Norvivex.Creator.Forms
{
    /// <summary>
    /// Class that creates and configures WinForms controls 
    /// </summary>
    partial class ControlFactory
    {
        private static ControlFactory instance;
        
        /// <summary>
        /// Gets the shared instance that contains useful control snippet creation code.
        /// </summary>
        public static ControlFactory Instance
        {
            // Created on first access and reused on every later call.
            get { return instance ?? (instance = new ControlFactory()); }
        }      
    }
}
