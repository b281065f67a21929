/*
 * Lazily creates one parameter set bag and returns that same bag on later calls, ignoring their
 * arguments, until the bag is disposed. After that, the next call with a non-null owner builds a
 * new one. A null owner with no cached bag gives null.
 */
using System;

using Norvivex.Creator.Properties;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.PanelObjects.ParameterSets;

namespace Norvivex.Creator.Nodes {
  public class PSetBagHandle {
    #region Fields

    private PSetBag _myPsetBag;
    #endregion Fields

    #region Event Handler Methods

    private void OnBagDisposed( object sender, EventArgs args ) {
      _myPsetBag = null;
    }
    #endregion Event Handler Methods

    #region Methods

    public PSetBag GetBag( Ccxd owner, NodeProperty selectorProp, CreatorProperty selectionProp ) {
      if ( _myPsetBag == null && owner != null ) {
        _myPsetBag = new PSetBag( owner, selectorProp, selectionProp );
        _myPsetBag.Disposed += OnBagDisposed;
      }

      return _myPsetBag;
    }
    #endregion Methods
  }
}
