/*
 * Declares a node type holding an id, a default object name, a path, input and output binding
 * flags, and two node lists for inputs and outputs; the constructor creates only the lists,
 * leaving both flag arrays null.
 */
using Norvivex.Creator.Nodes.Shared;
using System.Collections.Generic;
using System.Windows.Forms;
using IDE.Menus;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes {
    public class TemplateNode: AbstractNode {
        public string NodeId = "";
        public string ObjName = "TemplateNode";
        public string Path = "";
        public bool[] InputBindings;
        public bool[] OutputBindings;
        public List<AbstractNode> UnlinkedOutputs;
        public List<AbstractNode> UnlinkedInputs;


        public TemplateNode() {
            this.UnlinkedOutputs = new List<AbstractNode>();
            this.UnlinkedInputs = new List<AbstractNode>();
        }
    }
}
