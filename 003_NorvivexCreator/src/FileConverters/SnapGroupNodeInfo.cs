/*
 * Holds one group member read from a Node element inside Nodes: its target ID, level and mute
 * flag. SnapGroupInfo.DeserializeFrom fills these through the setters.
 */
using System.Windows.Forms;

using Northwoods.Go;

namespace Norvivex.Creator.FileConverters
{
    internal class SnapGroupNodeInfo
    {
        /// <summary>
        /// No value is checked, so any int or double is accepted. Equality is by reference, so
        /// SnapGroupInfo's duplicate check treats members with equal values as distinct.
        /// </summary>
        private int _targetID;
        private double _level;
        private bool _mute;
        //-------------------------------------------------------------------------
        //
        //
        // Constructors
        //
        // ------------------------------------------------------------------------
        #region constructors
        /// <summary> 생성자 </summary>
        public SnapGroupNodeInfo() {}
        #endregion

        //-------------------------------------------------------------------------
        //
        //
        // Public Properties
        //
        // ------------------------------------------------------------------------
        #region Public Properties
        public int TargetID
        {
            get { return _targetID; }
            set { _targetID = value; }
        }
        public double Level
        {
            get { return _level; }
            set { _level = value; }
        }
        public bool Mute
        {
            get { return _mute; }
            set { _mute = value; }
        }
        #endregion
    }
}
