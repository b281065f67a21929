/*
 * Carries a changed control property along with the bank and control indices parsed from its name,
 * so handlers can read the indices directly.
 */
using System;
using Northwoods.Go;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Nodes.USB.ViewModels;
using Norvivex.Creator.Nodes.USB.Views;
using Norvivex.Creator.Properties;
using Norvivex.Creator.General;

namespace Norvivex.Creator.Nodes
{
    public class ControlPropertyEventArgs : EventArgs
    {
        public ControlPropertyEventArgs(CreatorProperty property)
        {
            ControlIndex = 0;

            Property = property;

            // The selector property has no index to parse, so it gets the fixed bank 5 and keeps
            // control index 0.
            if (property.Name == "selectorControl")
            {
                BankIndex = 5;
                return;
            }
            
            BankIndex = Duplo.ParseBankIndex(property.Name, "control");
            ControlIndex = Duplo.ParseControlIndex(property.Name, "control");
        }

        public int BankIndex { get; private set; }

        public int ControlIndex { get; private set; }

        public CreatorProperty Property { get; private set; }
    }
}
