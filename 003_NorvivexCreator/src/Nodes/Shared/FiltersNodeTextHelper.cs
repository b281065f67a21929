using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.Properties;
using Northwoods.Go;
using System;
using System.Windows;

namespace Norvivex.Creator.Nodes.Shared
{
    public static class FiltersNodeTextHelper
    {
        /// <summary>
        /// Show MessageBox with error if invalid text value is given
        /// </summary>
        public static bool ValidateToUser(IFiltersNodeText filter, string newText)
        {
            // Validate new text against Filter
            string filterErrorMessage = filter.Validate(newText);
           
            // An empty or whitespace-only message from the filter means the text is valid. Any
            // other message is shown to the user and the rename is refused.
            if (String.IsNullOrWhiteSpace(filterErrorMessage))
            {
                return true;
            }
            else
            {
                MessageBox.Show(filterErrorMessage, "Rename Failed",
                    MessageBoxButton.OK, MessageBoxImage.Hand);

                return false;
            }
        }

    }
}
