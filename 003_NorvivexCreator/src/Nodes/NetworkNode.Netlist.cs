using System.Collections.Generic;
using System.Linq;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Logic;
using Norvivex.Creator.PanelObjects.Groups;
using Norvivex.Creator.PanelObjects.ParameterSets;
using Norvivex.Creator.PanelObjects.Timers;

namespace Norvivex.Creator.Nodes
{
    public abstract partial class NetworkNode
    {
        /// <summary>
        /// True while the parameter sets' part of the netlist is written: a module then writes its
        /// own current values instead of the ones handed to it.
        /// </summary>
        public bool IsSerializingNetlistForParamSet { get; set; }

        /// <summary>Whether a logic module on this device triggers the parameter set.</summary>
        private bool LocalMTTriggersPSet(ParameterSet pset)
        {
            return IDEForm.Instance.GetAbstractNodes<LogicModuleNode>()
                .Any(node => node.OwnerDSP == this && node.TriggersPSet(pset));
        }

        // The parameter sets, groups and timers this device's netlist holds, each once.
        private void AddToPSetList(ParameterSet pset)
        {
            if (PSetList == null)
                PSetList = new List<ParameterSet>();
            if (!PSetList.Contains(pset))
                PSetList.Add(pset);
        }

        private void AddToGroupList(Group group)
        {
            if (GroupList == null)
                GroupList = new List<Group>();
            if (!GroupList.Contains(group))
                GroupList.Add(group);
        }

        private void AddToTimerList(Timer timer)
        {
            if (TimerList == null)
                TimerList = new List<Timer>();
            if (!TimerList.Contains(timer))
                TimerList.Add(timer);
        }

        /// <summary>The I/O slots are built again from the slot properties (unless locked).</summary>
        protected void UpdateESPSlots()
        {
            UpdateIOSlots();
        }

        /// <summary>Several slot properties change: the slots are built once, at EndUpdateESPSlots.</summary>
        protected void BeginUpdateESPSlots()
        {
            _lockedUpdateESPSlots = true;
        }

        protected void EndUpdateESPSlots()
        {
            _lockedUpdateESPSlots = false;
            UpdateESPSlots();
        }

        /// <summary>The Dante settings of the node can be set where its properties can.</summary>
        protected bool CanSetPropertiesForDante()
        {
            return CanSetProperties();
        }
    }
}
