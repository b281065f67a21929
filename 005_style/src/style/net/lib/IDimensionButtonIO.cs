/*
 * Callbacks through which a receiver learns that a named property was right-clicked or had its
 * on/off state or level changed.
 */
using style.net.lib;

namespace style.net.lib {
    public interface IDimensionButtonIO {

        // IDimensionButton events
        void OnClickRightButton( string strPropertyName );
        void OnChangeButtonState( string strPropertyName, bool bState );
        void OnChangeButtonLevel( string strPropertyName, double dLevel );

    }
}
