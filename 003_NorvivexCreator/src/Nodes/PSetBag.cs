/*
 * Keeps an ordered list of parameter sets gathered from a selector property's remote panel objects
 * and exposes it as a preset selector. The current choice is a 1-based index held in a selection
 * property, where 0 means none. The constructor hooks the owner's reorder event, the selection
 * property and the selector's add and remove events, then loads the sets already present. Changing
 * the selection recalls the chosen set, and recalling a set moves the selection onto it. Selection
 * and list changes are separate events, which the nested watcher merges into one ValueChanged;
 * removing the last set disposes the bag.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Norvivex.Creator.Net;
using Norvivex.Creator.General;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.Properties;
using Norvivex.Creator.PanelObjects.ParameterSets;

namespace Norvivex.Creator.Nodes {

  public class PSetBag : ISoIPSelector {
    #region Fields
    /// <summary>
    /// List order defines the selection numbers: the set at position i is selection i+1.
    /// </summary>
    private List<ParameterSet>  _sets = new List<ParameterSet>();
    private Ccxd                _owner;

    private CreatorProperty     _selectionProp;
    private CreatorProperty     _selectorProp;
    #endregion Fields


    /// <summary>
    /// Yields each set's own Index in list order, not its position; the net-list serializer writes
    /// these as the preset list.
    /// </summary>
    public IEnumerable< int > PSetIndices {
      get {
        return _sets.Select( x => x.Index );
      }
    }
    #region Constructors

    /// <summary>
    /// Any argument may be null, and the wiring for a null one is skipped. Sets loaded here do not
    /// raise SelectionsChanged, because PsetAdded is called directly rather than through
    /// OnPsetAdded.
    /// </summary>
    public PSetBag( Ccxd owner, CreatorProperty selectorProp, CreatorProperty selectionProperty ) {
      _owner          = owner;
      if (_owner!=null)
      {
      _owner.SelectionsReordered += OnNodeSelectionsReordered;
      }

      _selectionProp         = selectionProperty;
      _selectorProp          = selectorProp;

      if ( _selectionProp != null ) {
        _selectionProp.ValueChanged += OnSelectionChanged;
      }

      if ( _selectorProp != null ) {
        _selectorProp.RemotePanelObjectAdded   += OnPsetAdded;
        _selectorProp.RemotePanelObjectRemoved += OnPsetRemoved;

        foreach (var pset in _selectorProp.GetRemotePanelObjects().Select( x => x.SrcPanelObject ).OfType< ParameterSet >()) {
          PsetAdded( pset ); 
        }
      }
    }
    #endregion Constructors


    #region ISoIPSelector Methods
    /// <summary>
    /// Casts the raw property value, so callers must first make sure the selection property exists.
    /// </summary>
    private int SelectedIndex {
      get {
        return (int)_selectionProp.Value;
      }
    }

    CreatorProperty ISoIPSelector.GetNetListSelectorProp( NodeProperty selectorProperty, string propName ) {
      return _selectionProp;
    }

    string ISoIPSelector.MakeCcxdNetListEntry( CreatorProperty prop, Int32 controlCount ) {
      return SerializeNetListHelper.SerializeNetListPsetSelector( this, prop, controlCount );
    }

    IValueWatcher ISoIPSelector.MakeValueWatcher( CreatorPropertyCollection properties,
      NodeProperty sselectorProp, string attrName ) {
      return new Watcher( this );
    }

    /// <summary>
    /// Falls back to the first main ESP the IDE form reports when there is no owner or the owner
    /// has no DSP.
    /// </summary>
    public NetworkNode OwnerDSP {
      get {
        if (_owner != null && _owner.OwnerDSP!= null) {
          return _owner.OwnerDSP;
        }

        return IDEForm.Instance.GetMainESP().FirstOrDefault();
      }
    }

    public event EventHandler SelectionChanged;
    /// <summary>
    /// Without a selection property the index is -1, GetSet returns null and an empty string is
    /// shown; selection 0 gives the same result.
    /// </summary>
    object ISoIPSelector.DisplaySelection {
      get { 
        int index = _selectionProp == null 
               ? -1 
               : (int)_selectionProp.Value;

        var set = GetSet( index );
        return set != null
             ? set.DisplayName
             : string.Empty;
      }
    }

    public string SoIPLabel {
      get { return string.Empty; }
    }

    public event EventHandler SelectionsChanged;
    /// <summary>
    /// Numbers 1 to the set count, e.g. three sets give [1, 2, 3], matching the 1-based selection
    /// values.
    /// </summary>
    int[] ISoIPSelector.SelectionIndicies {
      get {
        return Enumerable.Range(1, _sets.Count).ToArray();
      }
    }

    public int ChannelCount {
      get {
        return _sets.Count;
      }
    }

    /// <summary>
    /// Non-int values and a missing selection property are ignored, and choosing the current index
    /// does nothing, so no event is raised.
    /// </summary>
    void ISoIPSelector.SetSSelectorValue( NodeProperty selectorProperty, string propName, object value ) {
      if ( value is int && _selectionProp != null ) {
        int index = (int)value;
        if (index == SelectedIndex) {
          return;
        }

        SetSelection( index );
      }
    }

    #endregion ISoIPSelector Methods

    #region Event Handler Methods

    /// <summary>
    /// Index and MovedTo are 0-based list positions. The selected set is captured first and
    /// selected again afterwards, so the selection follows the set rather than its position. With
    /// [A, B, C] and C selected as 3, moving 0 to 2 gives [B, C, A] and the selection becomes 2.
    /// </summary>
    private void OnNodeSelectionsReordered(object sender, Ccxd.SelectionReorderedEventArgs args)
    {
    if(InRange(args.Index) && InRange(args.MovedTo))
      {
    var selectedSet = _selectionProp == null ? null : GetSet(SelectedIndex);
    var movedSet    = _sets[args.Index];
    _sets.RemoveAt(args.Index);
    _sets.Insert(args.MovedTo, movedSet);
    SetSelection(selectedSet);
      }
    }

    private void OnPsetAdded( object sender, RemotePanelObjectEventArgs args ) {
      PsetAdded( args.RemotePanelObject.SrcPanelObject as ParameterSet );
      RaiseSelectionsChanged();
    }

    /// <summary>
    /// Makes a recalled set the current selection; if it already is, SetSelection does nothing, so
    /// the recall started by OnSelectionChanged does not repeat.
    /// </summary>
    private void OnPsetRecalled( object sender, EventArgs args ) {
      SetSelection( sender as ParameterSet );
    }

    private void OnPsetRemoved( object sender, RemotePanelObjectEventArgs args ) {
      var pset = args.RemotePanelObject.SrcPanelObject as ParameterSet;
      if ( pset == null ) {
        return;
      }

      // The selected set is looked up before removal because later numbers shift down.
      var selectedSet = _selectionProp == null ? null : GetSet( SelectedIndex );
      _sets.Remove( pset );

      // A removed selected set clears the selection to 0 directly, since SetSelection ignores
      // values below 1. Otherwise the old set is selected again at its new number: removing A from
      // [A, B, C] with C selected moves the selection from 3 to 2.
      if ( selectedSet == pset ) {
        _selectionProp.SetValue( 0 );
        RaiseSelectionChanged();
      } else {
        SetSelection( selectedSet );
      }

      RaiseSelectionsChanged();

      // An empty bag disposes itself, which raises Disposed and detaches from both properties.
      if (0 >= _sets.Count) {
        Dispose();
        return;
      }
    }

    private void OnSelectionChanged( object sender, CreatorPropertyEventArgs args ) {
      RaiseSelectionChanged();

      // Recalls only when the new value names an existing set, so 0 or an out-of-range number just
      // raises the event.
      ParameterSet pset = GetSet( SelectedIndex );
      if ( pset != null ) {
        pset.DoRecall();
      }
    }
    #endregion Event Handler Methods

    #region Methods

    private bool InRange( int index ) {
      return 0 <= index && _sets.Count > index;
    }

    /// <summary>
    /// Converts a 1-based selection to a list position; 0, negatives and numbers past the count
    /// give null.
    /// </summary>
    private ParameterSet GetSet(int index) {
    int internalIndex = index -1;
    if (InRange( internalIndex ))
      {
    return _sets[internalIndex];
      }

    return null;
    }

    /// <summary>
    /// Ignores null and sets already held, so each set is added and subscribed to Recalled once.
    /// </summary>
    private void PsetAdded( ParameterSet pset ) {
      if ( pset == null )
        return;

      if ( _sets.Contains( pset ) )
        return;

      _sets.Add( pset );
      pset.Recalled += OnPsetRecalled;
    }

    private void RaiseSelectionChanged() {
      if ( SelectionChanged != null ) {
        SelectionChanged( this, EventArgs.Empty );
      }
    }

    private void RaiseSelectionsChanged() {
      if ( SelectionsChanged != null ) {
        SelectionsChanged( this, EventArgs.Empty );
      }
    }

    private void SetSelection( int newVal ) {
      // Only values of 1 or more that differ from the current one are written and announced.
      if ( 0 < newVal && SelectedIndex != newVal ) {
        _selectionProp.SetValue( newVal );
        RaiseSelectionChanged();
      }
    }

    private void SetSelection( ParameterSet pset ) {
      if ( pset == null || _selectionProp == null ) {
        return;
      }

      // IndexOf gives -1 for a set not in the list, which becomes 0 and is ignored by the int
      // overload.
      SetSelection( _sets.IndexOf( pset ) + 1 );
    }
    #endregion Methods

    #region IDisposable Methods

    public event EventHandler Disposed;
    protected virtual void Dispose( Boolean managed ) {
      // Disposed is raised at most once, because its handlers are cleared right after the call.
      if ( Disposed != null ) {
        Disposed( this, EventArgs.Empty );
        Disposed = null;
      }

      if ( _selectionProp != null ) {
        _selectionProp.ValueChanged     -= OnSelectionChanged;
      }

      if ( _selectorProp != null ) {
        _selectorProp.RemotePanelObjectAdded   -= OnPsetAdded;
        _selectorProp.RemotePanelObjectRemoved -= OnPsetRemoved;
        _selectorProp                           = null;
      }
    }

    public void Dispose() {
      // Do not change this code.
      // Put cleanup code in Dispose( Boolean Managed ) method
      Dispose( true );
      GC.SuppressFinalize( this );
    }
    #endregion IDisposable Methods

    /// <summary>
    /// Reports any selection or list change of its bag as a single ValueChanged until disposed.
    /// </summary>
    private class Watcher :IValueWatcher {
      private PSetBag _owner;

      public Watcher(PSetBag owner) {
        _owner                =  owner;
        _owner.SelectionChanged  += OnOwnerChanged;
        _owner.SelectionsChanged += OnOwnerChanged;
      }

      private void OnOwnerChanged( object sender, EventArgs args ) {
        if ( ValueChanged != null ) {
          ValueChanged( this, EventArgs.Empty );
        }
      }

      protected virtual void Dispose( Boolean managed ) {
        _owner.SelectionChanged  -= OnOwnerChanged;
        _owner.SelectionsChanged -= OnOwnerChanged;
      }

      #region IDisposable Methods

      public void Dispose() {
        // Do not change this code.
        // Put cleanup code in Dispose( Boolean Managed ) method
        Dispose( true );
        GC.SuppressFinalize( this );
      }
      #endregion IDisposable Methods

      #region IValueWatcher Methods
      public event EventHandler ValueChanged;
      #endregion IValueWatcher Methods
    }
  }
}
