/*
 * Raises one ValueChanged whenever a watched property's value changes or a remote property is
 * added to or removed from a target property. A selector delegate maps each remote property to the
 * creator property to watch. The constructor binds an optional first one through it and subscribes
 * to the target and to the collection that owns it. When the target is removed from that
 * collection, or the watcher is disposed, all subscriptions are dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes {
  public class PropertyRemoteValueWatcher :IValueWatcher {
    #region Delegates

    /// <summary>
    /// May return null, in which case nothing is bound; it must also accept whatever the
    /// constructor's optionalBind argument holds.
    /// </summary>
    public delegate CreatorProperty PropertySelector( RemoteProperty prop );
    #endregion Delegates

    #region Events

    public event EventHandler ValueChanged;
    #endregion Events

    #region Fields

    private PropertySelector   _propSelector;
    private CreatorPropertyCollection _ownerCollection;
    private CreatorProperty    _target;
    /// <summary>
    /// Properties whose ValueChanged is hooked, kept so Release can unhook each one. A property
    /// added twice appears twice and is hooked twice.
    /// </summary>
    private List<CreatorProperty> _boundProps = new List<CreatorProperty>();
    #endregion Fields

    #region Event Handler Methods

    private void OnOwnerRemoved( object sender, PropertiesEventArgs args ) {
      // Only a removal batch that contains the target ends the watch.
      if ( !args.Properties.Contains( _target ) ) {
        return;
      }

      Release();
    }

    private void OnRemotePanelObjectAdded( object sender, RemotePanelObjectEventArgs args ) {
    }

    private void OnRemotePanelObjectRemoved( object sender, RemotePanelObjectEventArgs args ) {
    }

    private void OnPropertyAdded( object sender, CreatorProperty prop ) {
      if ( prop == null ) {
        return;
      }

      prop.ValueChanged += OnRemoteValueChanged;
      _boundProps.Add( prop );
      // Raised at once so listeners pick up the newly bound value.
      OnRemoteValueChanged( sender, EventArgs.Empty );
    }
    private void OnPropertyAdded( object sender,  RemoteProperty rprop ) {
      OnPropertyAdded(sender,_propSelector(rprop));
    }
    private void OnRemotePropertyAdded( object sender, RemotePropertyEventArgs args ) {
      OnPropertyAdded( sender, args.RemoteProperty );
    }

    private void OnRemotePropertyRemoved( object sender, RemotePropertyEventArgs args ) {
      CreatorProperty prop = _propSelector( args.RemoteProperty );
      if ( prop != null ) {
        prop.ValueChanged -= OnRemoteValueChanged;
        _boundProps.Remove( prop );
      }

      // Raised even when the selector gave null, because the target's remote properties still
      // changed. Remove drops one entry, matching one hook.
      OnRemoteValueChanged( sender, args );
    }

    private void OnRemoteValueChanged( object sender, EventArgs args ) {
      if ( ValueChanged != null ) {
        ValueChanged( this, EventArgs.Empty );
      }
    }
    #endregion Event Handler Methods

    #region Constructors

    /// <summary>
    /// ownerCollection and target are dereferenced here, so both must be non-null. No listener can
    /// be attached yet, so the event raised by the initial bind reaches nobody.
    /// </summary>
    public PropertyRemoteValueWatcher( 
      CreatorPropertyCollection ownerCollection, 
      CreatorProperty target, 
      PropertySelector propSelector,
      RemoteProperty optionalBind ) {
      _ownerCollection = ownerCollection;
      _propSelector    = propSelector;
      _target          = target;

      ownerCollection.Removed  += OnOwnerRemoved;

      target.RemotePanelObjectAdded   += OnRemotePanelObjectAdded;
      target.RemotePanelObjectRemoved += OnRemotePanelObjectRemoved;
      
      target.RemotePropertyAdded      += OnRemotePropertyAdded;
      target.RemotePropertyRemoved    += OnRemotePropertyRemoved;

      OnPropertyAdded( this, optionalBind );
    }
    #endregion Constructors

    #region Methods

    /// <summary>
    /// Detaches the owner collection handler, the handlers on the target and those on the
    /// followed remote properties.
    /// </summary>
    private void Release() {
      // Each block nulls its field, so a second Release, such as disposal after the target was
      // removed, finds nothing left to detach.
      if ( _ownerCollection != null ) {
        _ownerCollection.Removed     -= OnOwnerRemoved;
        _ownerCollection              = null;
      }


      if ( _target != null ) {
        _target.RemotePanelObjectAdded   -= OnRemotePanelObjectAdded;
        _target.RemotePanelObjectRemoved -= OnRemotePanelObjectRemoved;
        _target.RemotePropertyAdded      -= OnRemotePropertyAdded;
        _target.RemotePropertyRemoved    -= OnRemotePropertyRemoved;
        _target                           = null;
      }

      foreach ( CreatorProperty prop in _boundProps ) {
        prop.ValueChanged -= OnRemoteValueChanged;
      }
      _boundProps.Clear();
    }
    #endregion Methods

    #region IDisposable Methods

    protected virtual void Dispose( Boolean isManaged ) {
      Release();
    }

    public void Dispose() {
      // Do not change this code.
      // Put cleanup code in Dispose( Boolean managed ) method
      Dispose( true );
      GC.SuppressFinalize( this );
    }
    #endregion IDisposable Methods
  }
}
