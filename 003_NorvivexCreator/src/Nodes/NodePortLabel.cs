/*
 * Sets up a text node that starts empty, has a transparent background, cannot be edited and sizes
 * itself to fit.
 */
using System.Drawing;

namespace Norvivex.Creator.Nodes
{
    public class NodePortLabel : NodeText
    {

        public NodePortLabel()
            : base()
        {

            Text = "";
            BackgroundColor = Color.Transparent;
            Editable = false;
            StringTrimming = StringTrimming.None;
            AutoResizes = true;
        }




    }
}
