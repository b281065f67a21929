/*
 * Holds a fixed-size array of InputControls, one slot per input, and maps a Control back to the
 * slot that holds it. The constructor fills each slot with an empty InputControls whose buttons
 * are null, so no lookup can find a Button until one is assigned through the InputControls
 * property. The Is methods check one button role across all slots, and ControlIndexOf checks all
 * three roles.
 */
using System;
using System.Windows.Forms;

namespace Norvivex.Creator.Forms
{
    /// <summary>
    /// This class creates and holds all of the InputControls for easier management
    /// </summary>
    internal class GPIControls
    {
        private InputControls[] _inputControls;

        public GPIControls(Int32 controlCount)
        {
            // A count of zero gives an empty array, so every Is method then returns false and
            // ControlIndexOf returns -1.
            _inputControls = new InputControls[controlCount];

            for(int i = 0; i < controlCount; i++)
            {
                _inputControls[i] = new InputControls();
            }
        }

        public Boolean IsMode(Control control)
        {
            foreach(InputControls ic in _inputControls)
            {
                // This compares references, so a null control matches any slot whose Mode is still
                // unassigned.
                if(ic.Mode == control)
                {
                    return true;
                }
            }
            return false;
        }

        public Boolean IsTestA(Control control)
        {
            foreach (InputControls ic in _inputControls)
            {
                if (ic.TESTA == control)
                {
                    return true;
                }
            }
            return false;
        }

        public Boolean IsTestB(Control control)
        {
            foreach (InputControls ic in _inputControls)
            {
                if (ic.TESTB == control)
                {
                    return true;
                }
            }
            return false;
        }

        public Int32 ControlIndexOf(Control control)
        {
            for(int i = 0; i < _inputControls.Length; i++)
            {
                if(_inputControls[i].Mode == control)
                {
                    // The index is one-based: a match in the third slot (i = 2) returns 3, so 0
                    // never signals a result.
                    return i + 1;
                }
                if(_inputControls[i].TESTA == control)
                {
                    return i + 1;
                }
                if (_inputControls[i].TESTB == control)
                {
                    return i + 1;
                }
            }
            return -1;
        }

        public InputControls[] InputControls
        {
            // Returns the live array rather than a copy, so assigning buttons to its elements
            // changes what the lookups find.
            get { return _inputControls; }
        }
    }
}
