using Norvivex.Creator;
using Norvivex.Creator.Config;
using Norvivex.Creator.ExpansionCards;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Routes;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Tree;
using Norvivex.Creator.Views;
using Northwoods.Go;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static Norvivex.Creator.Nodes.CRR;
using static Norvivex.Creator.Nodes.GPRC;
using static Norvivex.Creator.Nodes.SPModuleNode;

namespace Norvivex.Creator.Nodes.Routes
{
  /// <summary>
  /// This is a singleton holding three tables. txHash holds every DanteTx by NodeID. txToRxListHash
  /// maps a Tx NodeID to its consumer Rx. dspToDarHash maps an owning device to its Tx that have at
  /// least one consumer. A Tx becomes a DAR when its first Rx registers and stops being one when
  /// its last Rx leaves.
  /// </summary>
  internal class DanteRouteManager
  {
    private const string DarCategoryName = "Dante I/O";
    public static DanteRouteManager Instance
    {
      get
      {
        return instance ??= new DanteRouteManager();
      }
    }
    public const string DanteIconSpacing = "";
    private const string IoBlocksCategoryName = "IO Blocks";
    private const string DANTE_CATEGORY_ICON = "Images\\Tree\\category_Dante.bmp";
    private const string DANTE_INPUT_ICON    = "Images\\Tree\\node_DanteInput.bmp";
    private const string DANTE_OUTPUT_ICON   = "Images\\Tree\\node_Dante.bmp";
    /// <summary>
    /// Colours are handed out in this order by GetAvailableColor. After all 18 are drawn, White is
    /// returned. usedColors is static, so it is shared across the instance's lifetime.
    /// </summary>
    private static readonly List<Color> AvailableColors = new()
    {
      Color.LightSkyBlue ,
      Color.Pink         ,
      Color.IndianRed    ,
      Color.PaleGreen    ,
      Color.Plum         ,
      Color.Gray         ,
      Color.PeachPuff    ,
      Color.Aqua         ,
      Color.BlanchedAlmond,
      Color.FloralWhite  ,
      Color.GreenYellow  ,
      Color.LightCoral   ,
      Color.MediumSlateBlue,
      Color.OliveDrab    ,
      Color.PowderBlue   ,
      Color.SkyBlue      ,
      Color.Wheat        ,
      Color.YellowGreen
    };
    public    event EventHandler  DarTxAdded;
    public    event EventHandler  DarRxAdded;
    public const string DefaultColorString = "16777215";
    private static DanteRouteManager     instance;
    /// <summary>
    /// This is true only while a Tx channel count change is being pushed to its consumer Rx.
    /// </summary>
    private        bool doingTxChChange = false;
    private        GraphView currentView;
    private        NetworkNode      currentDsp;
    private readonly Dictionary<NetworkNode, List<DanteTx>> dspToDarHash = new();
    private readonly Dictionary<string, DanteTx>   txHash = new();
    private readonly Dictionary<string, List<DanteRx>> txToRxListHash = new();
    private static   List<Color>                       usedColors = new();
    private bool expandDanteTree   = false;
    private DanteRouteManager()
    {
    }

    /// <summary>
    /// Calling this through Instance creates the manager. Because every subscription uses -= before
    /// +=, repeated calls never subscribe twice.
    /// </summary>
    public void ConfirmExistence()
    {
      InitializeProjectEvents();
      InitializeNodeEvents();
    }
    /// <summary>
    /// The order matters. Tables are cleared first because txHash.Add throws on a duplicate key.
    /// Label handlers are attached only after dspToDarHash is rebuilt, since they are taken from
    /// its keys. Node events come back last, after DoPreReadAction detached them.
    /// </summary>
    public void DoPostReadInitialization()
    {
      ClearTables();

      var nodes = IDEForm.Instance.GetAbstractNodes<NetworkNode>();
      ConstructHashtablesPostRead ( nodes );
      DumpTables();

      RegisterForLabelChanges();

      InitializeNodeEvents();
    }


    /// <summary>
    /// Node events stay detached during a read or merge until the matching post-read or post-merge
    /// call reattaches them.
    /// </summary>
    public void DoPreReadAction()      { UninitializeNodeEvents(); }
    public void DoPreMergeAction()     { UninitializeNodeEvents(); }
    /// <summary>
    /// Tables are not cleared here, so merged nodes are added to the existing ones. A merged Tx
    /// whose NodeID is already in txHash makes Dictionary.Add throw.
    /// </summary>
    public void DoPostMergeAction(List<AbstractNode> modelDeviceList)
    {
      List<NetworkNode> dspList = modelDeviceList.OfType<NetworkNode>().ToList();
      ConstructHashtablesPostRead(dspList);
      InitializeNodeEvents();
    }
    /// <summary>
    /// Find dante-flow-capable devices that are viable targets
    /// for the given Tx.  We rule out NetworkNodes that have    
    /// no dante card, a variable dante card, not enough
    /// available flows, or a match for the tx's peers
    /// (thus preventing a loop).
    /// </summary>
    /// <param name="tx">Tx object for which targets are sought.</param>
    /// <returns>List of viable NetworkNodes, possibly empty.</returns>
    public List<NetworkNode> GetViableTargetDSPs(DanteTx tx)
    {
      List<NetworkNode> nodes = IDEForm.Instance.GetAbstractNodes<NetworkNode>();
      NetworkNode ownerDSP  = tx.OwnerDSP;

      List<NetworkNode> doomed = new ();


      foreach ( NetworkNode nn in nodes )
      {
        // Because && binds tighter than ||, the card clause reads (composite card && not
        // variable). So a composite card that is initially unpopulated and variable stays a
        // candidate. Tx capacity is read on the LEFT side.
        if ( ownerDSP   == nn ||
             nn.expansionCardManager == null ||
             !nn.expansionCardManager.HasDanteDigitalCard () ||
             nn.expansionCardManager.GetDanteCard () is CompositeAudioCard audioCard &&
             !audioCard.isInitiallyUnpopulatedVariableCard ||
             nn.expansionCardManager.GetDanteFlowCapacity(PortAlign.LEFT) < tx.StreamCount )
        {
          doomed.Add ( nn );
        }
        else if ( txToRxListHash.ContainsKey ( tx.NodeID ) &&
                  txToRxListHash[tx.NodeID].Any ( rx => rx.OwnerDSP == nn ) )
        {
          doomed.Add ( nn );
        }
      }

      // Removal happens in a second pass because removing from nodes inside its own foreach throws
      // InvalidOperationException.
      foreach ( NetworkNode nn in doomed )
      {
        nodes.Remove ( nn );
      }

      return nodes;
    }
    /// <summary>
    /// Find dante-flow-capable devices that are viable targets
    /// for the given Rx.  We rule out NetworkNodes that have
    /// no dante card, a variable dante card, not enough
    /// available flows, or a match for the rx's peers.
    /// </summary>
    /// <param name="rx">Rx object for which targets are sought.</param>
    /// <returns>List of viable NetworkNodes, possibly empty.</returns>
    public List<NetworkNode> GetViableTargetDSPs ( DanteRx rx )
    {
      NetworkNode selfDSP = rx.OwnerDSP;

      var nodes = IDEForm.Instance.GetAbstractNodes<NetworkNode>();

      nodes.Remove(selfDSP);

      List<NetworkNode> toDelete = new();

      foreach ( var nn in nodes )
      {
        if ( nn.expansionCardManager == null )
        {
          toDelete.Add(nn);
        }
        else if ( !nn.expansionCardManager.HasDanteDigitalCard () )
        {
          toDelete.Add(nn);
        }
        else
        {
          // Check for a composite card with variable channels
          if ( nn.expansionCardManager.GetDanteCard() is CompositeAudioCard card &&
               !card.isInitiallyUnpopulatedVariableCard )
          {
            toDelete.Add(nn);
          }
          else if (nn.expansionCardManager.GetDanteFlowCapacity(PortAlign.RIGHT) < rx.StreamCount )
          {
            toDelete.Add(nn);
          }

        }         // end else not (variable or too small)
      }           // end foreach candidate node

      foreach ( var nn in toDelete )
      {
        nodes.Remove(nn);
      }

      return nodes;
    }

    public void RegisterFlow ( DanteTx tx, DanteRx rx)
    {
      RegisterRx(rx);
    }


    protected void InitializeProjectEvents()
    {
      IDEForm.Instance.ProjectFileNew          -= OnProjectFileNew;
      IDEForm.Instance.ProjectFileNew          += OnProjectFileNew;
      IDEForm.Instance.CurrentViewChanged -= OnCurrentViewChanged;
      IDEForm.Instance.CurrentViewChanged += OnCurrentViewChanged;
    }
    protected void InitializeNodeEvents()
    {
      IDEForm.Instance.NodeAdded   -= OnNodeAdded;
      IDEForm.Instance.NodeRemoved -= OnNodeRemoved;
      IDEForm.Instance.NodeAdded   += OnNodeAdded;
      IDEForm.Instance.NodeRemoved += OnNodeRemoved;
    }
    protected void UninitializeNodeEvents()
    {
      IDEForm.Instance.NodeAdded   -= OnNodeAdded;
      IDEForm.Instance.NodeRemoved -= OnNodeRemoved;
    }
    /// <summary>
    /// Two passes are needed. Every Tx must be in txHash before any Rx registers, because
    /// RegisterRx drops an Rx whose peer Tx is not yet known. Null entries in the list are skipped.
    /// </summary>
    private void ConstructHashtablesPostRead ( List<NetworkNode> dsps)
    {
      /// Create the associations between NetworkNodes and
      /// DanteTx children.
      foreach ( NetworkNode ndsp in dsps )
      {
        if ( ndsp is not null )
        {
          foreach ( DanteTx tx in ndsp.GetAbstractNodes<DanteTx>() )
          {
            txHash.Add(tx.NodeID, tx);
          }
        }
      }
      foreach ( NetworkNode ndsp in dsps )
      {
        if ( ndsp is not null )
        {
          foreach ( DanteRx rx in ndsp.GetAbstractNodes<DanteRx>() )
          {
            RegisterRx(rx);
          }
        }
      }
    }

    /// <summary>
    /// PinIndex is zero-based. For example, PinIndex 4 with StreamCount 4 gives "Dante Out 5 - 8".
    /// </summary>
    private static void ResetTxLabel(DanteTx tx)
    {
      if ( tx.OwnerDSP is ESP esp && esp.IsInferno() )
      {
        tx.LabelString = esp.expansionCardManager.GetDefaultLabel( tx );
        return;
      }

      var pinIndex = tx.PinIndex + 1;
      var pinEnd = tx.PinIndex + tx.StreamCount;
      tx.LabelString = $"Dante Out {pinIndex} - {pinEnd}";
    }
    /// <summary>
    /// Only labels containing " DAR " are reset, so user-chosen labels survive. For example,
    /// PinIndex 0 with StreamCount 2 gives "Dante In 1 - 2".
    /// </summary>
    private static void ResetRxLabel(DanteRx rx)
    {
      if ( !rx.LabelString.Contains(" DAR ") )
      {
        return;
      }

      if ( rx.IsVariable() )
      {
        rx.LabelString = rx.OwnerDSP.expansionCardManager.GetDefaultLabel (rx ) ;
        return;
      }

      var pinIndex = rx.PinIndex + 1;
      var pinEnd = rx.PinIndex + rx.StreamCount;
      rx.LabelString = $"Dante In {pinIndex} - {pinEnd}";
    }

    /// <summary>
    /// Register the association between a Tx node and a set
    /// of Rx nodes. Do not call this from a method that is
    /// invoked while iterating over a collection, as this
    /// might modify the collection.
    /// </summary>
    /// <param name="rx">Rx node to be registered with its peer Tx.</param>
    private void RegisterRx ( DanteRx rx )
    {
      var prop = rx.GetProperty("peerTxNodeID");
      if ( prop is null )
      {
        return;
      }
      var txNodeID = prop.GetValue()!.ToString()!;
      // Both an empty id and "000000" mean no peer. Such an Rx only gets its label reset and stays
      // out of the tables.
      if (txNodeID.Equals(string.Empty)  ||             // unassigned
          txNodeID.Equals("000000") )    // unassigned
      {
        ResetRxLabel(rx);
        return;
      }
      // An Rx whose peer is unknown is left unregistered, and its IsDar flag is not touched.
      if ( !txHash.ContainsKey(txNodeID) )
      {
        Console.WriteLine("In DanteRouteManager.RegisterRx - the peer Tx is not known.");
        return;
      }
      List<DanteRx> consumerList;
      // The first consumer of a Tx is what turns that Tx into a DAR.
      if ( !txToRxListHash.ContainsKey(txNodeID) )
      {
        consumerList = new List<DanteRx>();
        txToRxListHash.Add(txNodeID, consumerList);
        RegisterTxAsDar(txNodeID);
      }
      consumerList = txToRxListHash[txNodeID];
      consumerList.Add(rx);
      // Only variable-channel Rx listen for their own count changes. Any change to them that does
      // not come from the Tx unregisters them.
      if ( rx.IsVariable() )
      {
        RegisterForChannelCountChanges(rx);
      }
      rx.IsDar = true;

      DarRxAdded?.Invoke(rx, new EventArgs());
    }
    /// <summary>
    /// Remove all record of the rx-tx association for the
    /// indicated Rx object.  First, unregister the Rx object
    /// for channel count changes. Next, get the peer txNodeID
    /// from the rx object's peerTxNodeID property - if no peer
    /// id exists, exit immediately. If the rx object is found
    /// in the list, remove it. If this leaves an empty list, 
    /// unregister the tx object as a DAR.  Finally, reset the
    /// rx to not be a DAR, reset the peer id to default and
    /// reset its label.
    /// </summary>
    /// <param name="rx"></param>
    private void UnRegisterRx(DanteRx rx)
    {
      // The handler is removed before the peer checks so that it goes even when the Rx has no
      // peer.
      if ( rx.IsVariable() )
      {
        UnRegisterForChannelCountChanges(rx);
      }
      var prop = rx.GetProperty("peerTxNodeID");
      if ( prop is null )
      {
        return;
      }
      var txNodeId = prop.GetValue().ToString();
      if (txNodeId.Equals(string.Empty) ||
          txNodeId.Equals("000000")  )
      {
        return;
      }
      if ( !txToRxListHash.ContainsKey(txNodeId) )
      {
        return;
      }

      var consumerList = txToRxListHash[txNodeId];
      if ( consumerList.Contains(rx) )
      {
        consumerList.Remove(rx);
        // Removing the last consumer ends the Tx's DAR status. UnRegisterTxAsDar then drops the
        // empty list and its key.
        if ( consumerList.Count == 0 && txHash.ContainsKey(txNodeId) )
        {
          var tx = txHash[txNodeId];
          UnRegisterTxAsDar(tx);
        }
      }
      // These steps run even if the Rx was not in the list, so the Rx always ends up unassigned
      // with "000000" as its peer.
      rx.IsDar = false;
      prop.SetValue("000000");
      ResetRxLabel(rx);
    }     

    private void RegisterTxAsDar ( string txNodeID )
    {
      if ( !txHash.ContainsKey(txNodeID) )
      {
        Console.WriteLine("ERROR: In DarMgr.RegisterTxAsDar - DanteTx is not a known device");
        return;
      }

      var tx = txHash[txNodeID];
      var owner = tx.OwnerDSP;
      List<DanteTx> list = null;

      if ( !dspToDarHash.ContainsKey(owner) )
      {
        list = new List<DanteTx>();
        dspToDarHash.Add(owner, list);
      }
      else
      {
        list = dspToDarHash[owner];
      }

      // Now, carefully register this one
      if ( list.Contains(tx) )
      {
        return;
      }

      list.Add(tx);
      RegisterForChannelCountChanges(tx);
      // Using -= before += means a device that owns several DAR Tx is subscribed only once.
      RegisterForDSPLabelChanges(tx.OwnerDSP);

      DumpTables();

      tx.IsDar = true;
      tx.SetDarColor();

      DarTxAdded?.Invoke(tx, new EventArgs());
    }
    /// <summary>
    /// Remove all record of the tx and its peer rx nodes
    /// from the DAR tables. Also stop responding to label
    /// changes from the owner DSP.
    /// </summary>
    /// <param name="tx">DanteTx to be be unregistered.</param>
    private void UnRegisterTxAsDar(DanteTx tx)
    {
      UnRegisterForChannelCountChanges(tx);
      UnRegisterForDSPLabelChanges(tx.OwnerDSP);

      tx.IsDar = false;

      var owner = tx.OwnerDSP;

      if ( dspToDarHash.ContainsKey(owner) )
      {
        var darList = dspToDarHash[owner];
        if ( !darList.Contains(tx) )
        {
          Console.WriteLine("In DAR.UnRegisterTxAsDar - unmatched TxDar in dspToDarHash");
        }
        darList.Remove(tx);
        if ( darList.Count == 0 )
        {
          dspToDarHash.Remove(owner);
        }
      }
      else
      {
        Console.WriteLine("In DAR.UnRegisterTxAsDar - ownerDSP not in dspToDarHash");
      }

      if ( txToRxListHash.ContainsKey(tx.NodeID) )
      {
        List<DanteRx> consumers = txToRxListHash[tx.NodeID];

        // Consumers are reset in place rather than through UnRegisterRx, because UnRegisterRx
        // would remove each Rx from the list being iterated and, on the last one, call back into
        // this method.
        foreach ( DanteRx rx in consumers )
        {
          rx.GetProperty("peerTxNodeID")!.SetValue("000000");
          rx.IsDar = false;
          ResetRxLabel(rx);
        }
        consumers.Clear         ();
        txToRxListHash.Remove    (tx.NodeID);

        // SplitFromDAR returns an empty string when the label has no "DAR" token, and the default
        // label is used instead.
        var newlabel = SplitFromDAR(tx.LabelString);
        if ( newlabel.Length > 0 )
        {
          tx.LabelString = newlabel;
        }
        else
        {
          ResetTxLabel(tx);
        }
      }
      else
      {
        Console.WriteLine("In DAR.UnRegisterTxAsDar - tx not in txToRxListHash");
      }
    }
    // Remove " DAR " (plus index) from label to provide
    // the Tx's original label. Any name that came before
    // the DEVICE portion of " DEVICE DAR LABEL" is
    // discarded along with " DAR ".
    public string SplitFromDAR(string str)
    {
      string[] cords = str.Split(' ');
      bool foundDAR = false;
      str = string.Empty;

      foreach ( var ii in cords )
      {
        if ( ii.Equals(string.Empty) )
        {
          continue;
        }
        else if ( !foundDAR && ii.Equals("DAR"))
        {
          foundDAR = true;
        }
        else if ( foundDAR )
        {
          if ( str != string.Empty ) 
          {
            str += " ";
          }
          str += ii;
        }
      }

      return str;
    }

    /// <summary>
    /// This is true only once at least one Rx has registered against the Tx.
    /// </summary>
    public bool IsDarTx ( DanteTx tx )
    {
      var owner = tx.OwnerDSP;

      if ( !dspToDarHash.ContainsKey(owner) )
      {
        return false;
      }

      return dspToDarHash[owner].Contains(tx);
    }
    /// <summary>
    /// This reads only the peer property, not the tables. An Rx whose peer id is missing from
    /// txHash still counts.
    /// </summary>
    public bool IsDarRx(DanteRx rx)
    {
      var prop = rx.GetProperty("peerTxNodeID");
      if ( prop is null )
      {
        return false;
      }

      string txNodeID = prop.GetValue().ToString();

      return
        !txNodeID.Equals(string.Empty                              ) &&
        !txNodeID.Equals("000000");
    }
    /// <summary>
    /// Indexing txToRxListHash relies on every Tx in dspToDarHash also having an entry there.
    /// RegisterRx adds that entry before RegisterTxAsDar, and UnRegisterTxAsDar removes both.
    /// </summary>
    public bool HasFixedChannelPeers(DanteTx tx)
    {
      if ( !IsDarTx(tx) )
      {
        return false;
      }
      foreach ( var peer in txToRxListHash[tx.NodeID] )
      {
        if ( !peer.IsVariable() )
        {
          return true;
        }
      }

      return false;
    }
    /// <summary>
    /// Lists are emptied before the dictionary, so lists already handed out by GetDarRxCousins also
    /// become empty.
    /// </summary>
    private void ClearTables()
    {
      txHash.Clear();
      foreach ( string txNodeID in txToRxListHash.Keys )
      {
        List<DanteRx> consumerList = txToRxListHash[txNodeID];
        consumerList.Clear();
      }
      txToRxListHash.Clear();
      dspToDarHash.Clear();
    }
    private void DumpTables()
    {
      Console.WriteLine("\n\n---------------------");
      Console.WriteLine("Dante Route Tables");

      int txHashCount = txHash.Count;
      Console.WriteLine(" Tx Hash has [" + txHashCount + "] member(s)");
      foreach ( string txNodeID in txHash.Keys )
      {
        DanteTx tx = txHash[txNodeID];
        var lbl = tx.LabelString;
        Console.WriteLine("\t[" + txNodeID + "] = " + lbl + " of parent <" + tx.OwnerDSP.LabelString + ">");
      }

      int txList2Count = txToRxListHash.Count;
      Console.WriteLine(" Tx To Rx List Hash has [" + txList2Count + "] member(s)");
      foreach ( string txNodeID in txToRxListHash.Keys )
      {
        if ( txHash.ContainsKey(txNodeID) )
        {
          DanteTx txDar = txHash[txNodeID];

          Console.WriteLine("\t[" + txNodeID + "] = " + txDar.LabelString + " of parent <" + txDar.OwnerDSP.LabelString + ">");
          List<DanteRx> consumerList = txToRxListHash[txNodeID];
          foreach ( DanteRx rxDar in consumerList )
          {
            Console.WriteLine("\t\t[" + rxDar.NodeID + "] = " + rxDar.LabelString);
          }
        }
      }

      int dspListCount = dspToDarHash.Count;
      Console.WriteLine(" DAR Hash has [" + dspListCount + "] member(s)");
      foreach ( NetworkNode nn in dspToDarHash.Keys )
      {
        List<DanteTx> darList = dspToDarHash[nn];
        foreach ( DanteTx txDar in darList )
        {
          Console.WriteLine("\t" + nn.LabelString + " [" + nn.NodeID + "] = " + txDar.LabelString + " [" + txDar.NodeID + "]");
        }
      }
    }

    /// <summary>
    /// Colours are reset as well, so a new project starts again from the first palette entry.
    /// </summary>
    private void OnProjectFileNew(object sender, EventArgs e)
    {
      ClearTables             ();
      InitializeNodeEvents    ();
      ClearColorList          ();
    }

    private void RegisterForLabelChanges()
    {
      // Only devices that already own a DAR Tx are subscribed for label changes.
      foreach ( NetworkNode nn in dspToDarHash.Keys )
      {
        RegisterForDSPLabelChanges(nn);
      }
    }

    private void RegisterForDSPLabelChanges ( NetworkNode nn )
    {
      nn.LabelValueChanged -= OnDSPLabelChanged;
      nn.LabelValueChanged += OnDSPLabelChanged;
    }
    private void UnRegisterForDSPLabelChanges ( NetworkNode nn )
    {
      nn.LabelValueChanged -= OnDSPLabelChanged;
    }

    private void RegisterForChannelCountChanges ( DanteTx stream )
    {
      stream.ChannelCountChanged -= OnDarTxChannelCountChanged;
      stream.ChannelCountChanged += OnDarTxChannelCountChanged;
    }
    private void RegisterForChannelCountChanges ( DanteRx stream )
    {
      stream.ChannelCountChanged -= OnDarRxChannelCountChanged;
      stream.ChannelCountChanged += OnDarRxChannelCountChanged;
    }

    private void UnRegisterForChannelCountChanges(DanteTx stream)
    {
      stream.ChannelCountChanged -= OnDarTxChannelCountChanged;
    }
    private void UnRegisterForChannelCountChanges(DanteRx stream)
    {
      stream.ChannelCountChanged -= OnDarRxChannelCountChanged;
    }

    /// <summary>
    /// Any property change reaches this handler, but only property names containing "label" act.
    /// Every consumer Rx of each DAR Tx on the device is relabelled "&lt;device label&gt; DAR".
    /// </summary>
    private void OnDSPLabelChanged(object sender, CreatorPropertyEventArgs args)
    {
      if ( sender is not NetworkNode nn ) { return; }
      if ( !args.Property.Name.Contains("label") ) { return; }
      if ( !dspToDarHash.ContainsKey(nn) ) { return; }

      List<DanteTx> DARs = dspToDarHash[nn];

      foreach ( DanteTx tx in DARs )
      {
        if ( txToRxListHash.ContainsKey(tx.NodeID) )
        {
          var newLabel = nn.LabelString + " DAR";
          List<DanteRx> consumerList = txToRxListHash[tx.NodeID];

          if ( consumerList is not null && consumerList.Count > 0 )
          {
            foreach ( DanteRx rx in consumerList )
            {
              rx.LabelString = newLabel;
            }
          }
        }
      }
    }
    private static void OnDanteLabelChanged(object sender, CreatorPropertyEventArgs args)
    {
    }

    private void OnDantePropertyValueChanged(object sender,
                                             CreatorPropertyEventArgs args)
    {
    }
    /// <summary>
    /// Each consumer Rx is resized to match the Tx. For example, with the Tx now at 8 channels, an
    /// Rx of 6 gets 2 channels added and an Rx of 10 gets 2 removed. When the counts are equal,
    /// delta is 0 and the remove branch runs with 0 pins.
    /// </summary>
    private void OnDarTxChannelCountChanged(object sender, EventArgs e)
    {
      if ( sender is not DanteTx dTx ) { return; }
      if ( !txToRxListHash.ContainsKey(dTx.NodeID) ) { return; }

      var txChannelCount = dTx.StreamCount;
      List<DanteRx> rxList = txToRxListHash[dTx.NodeID];

      List<DanteRx> toDelete = new();

      // While this flag is set, the channel count events raised by resizing each Rx are ignored by
      // OnDarRxChannelCountChanged. Without it, every resized Rx would unregister itself.
      doingTxChChange = true;

      try
      {
        foreach ( DanteRx rx in rxList )
        {
          var rxChannelCount = rx.StreamCount;
          var delta = txChannelCount - rxChannelCount;
          if ( delta > 0 )
          {
            //IF the Rx is part of the DAR, the it is on a NetworkNode
            if ( !rx.OwnerDSP.expansionCardManager.AddChannelsToCardStream ( rx, delta ))
            {
              Console.WriteLine("In OnDarTxChannelCountChanged, rx failed to add mirroring channels");
              MessageBox.Show ($"This will break the flow to { rx.LabelString} within device {rx.OwnerDSP.LabelString}");
              toDelete.Add(rx);
            }
          }
          else
          {
            var nPins = -delta;
            if ( !rx.OwnerDSP.expansionCardManager.RemoveChannelsFromCardStream(rx, nPins) )
            {
              Console.WriteLine("In OnDarTxChannelCountChanged, rx failed to remove channels");
              MessageBox.Show($"This will break the flow to { rx.LabelString} within device {rx.OwnerDSP.LabelString}");
              toDelete.Add(rx);
            }
          }
        }
      }
      catch { }
      finally
      {
        // The flag is cleared in finally so that Rx events work again even if a card call throws.
        doingTxChChange = false;
      }

      // Rx that could not be resized are unregistered only after the loop, since UnRegisterRx
      // edits rxList and may remove the whole entry.
      foreach ( DanteRx rx in toDelete )
      {
        UnRegisterRx(rx);
      }

      DumpTables();

      // The " DAR " check keeps the device prefix from stacking on repeated count changes. If
      // every Rx was dropped above, IsDar is now false and no prefix is added.
      if ( dTx.IsDar && !dTx.LabelString.Contains(" DAR ") )
      {
        dTx.LabelString = dTx.OwnerDSP.LabelString + " DAR " + dTx.LabelString;
      }
    }
    private void OnDarRxChannelCountChanged ( object sender, EventArgs e )
    {
      // Ignore any changes resulting from Tx's
      if ( doingTxChChange) { return; }
      if ( sender is not DanteRx rx)
      {
        return;
      }
      // unregister the Rx
      UnRegisterRx(rx);
      DumpTables();
    }

    /// <summary>
    /// txHash.Add throws if a Tx with the same NodeID is already present.
    /// </summary>
    private void OnNodeAdded(object sender, GraphDocEventArgs args)
    {
      if ( args is null || args.Node is null ) { return; }

      if ( args.Node is DanteTx tx)
      {
        txHash.Add(tx.NodeID, tx);

        // Cut nodes fail to heal their ResetLabel
        if ( !tx.IsDar && tx.LabelString.Contains(" DAR ") )
        {
          ResetTxLabel(tx);
        }

        DumpTables();
        IDEForm.Instance.RefreshTreeView(false, false);
      }       // end if added node a Dante Tx
      else if ( args.Node is DanteRx rx )
      {
        // A pasted Rx re-registers from its stored peer id, so it keeps its flow if that Tx is
        // still known.
        RegisterRx             (rx);
        DumpTables             ();

        if ( rx.OwnerDSP.CompositeView == currentView )
        {
          IDEForm.Instance.RefreshTreeView(false, rx.LabelString.StartsWith("Dante ") ||
                                                 rx.LabelString.Contains(" DAR "));
        }
      }
    }
    private void OnNodeRemoved(object sender, GraphDocEventArgs args)
    {
      if ( args is null || args.Node is null ) { return; }

      bool wantsTreeRefresh = false;

      if ( args.Node is DanteTx tx )
      {
        // DAR state is undone first, which resets every consumer Rx while the Tx is still in the
        // tables.
        if ( IsDarTx(tx) )
        {
          UnRegisterTxAsDar(tx);
        }
        txHash.Remove(tx.NodeID);
        DumpTables();

        wantsTreeRefresh = true;
      }
      else if ( args.Node is DanteRx rx)
      {
        UnRegisterRx(rx);
        DumpTables();

        // The tree refreshes only when the removed Rx belongs to the device currently shown.
        wantsTreeRefresh = rx.OwnerDSP == currentDsp;
      }

      if ( wantsTreeRefresh )
      {
        IDEForm.Instance.RefreshTreeView(false, false);
      }
    }

    public DanteTx GetTxFromNodeId(string nodeId)
    {
      if ( txHash.ContainsKey(nodeId) )
      {
        return txHash[nodeId];
      }
      return null;
    }
    /// <summary>
    /// For a DAR Tx this returns the live table list, not a copy. An unknown id yields a new empty
    /// list.
    /// </summary>
    public List<DanteRx> GetDarRxCousins(string txId)
    {
      if ( txToRxListHash.ContainsKey(txId) )
      {
        return txToRxListHash[txId];
      }
      return new List<DanteRx>();
    }
    /// Find a dante Tx connected to any rightPort of the
    /// given parent node.
    /// 
    /// It could happen that a parent node's label changed
    /// during the session,or is different than the last one
    /// saved.  It doesn't matter as we simply find any Tx
    /// associated with the given node.
    public DanteTx LocateTx(AbstractNode node)
    {
      // Both link ends are checked because the Tx may sit at either end. The first Tx found is
      // returned.
      foreach ( NodePort np in node.GetRightPorts() )
      {
        foreach ( GraphLink link in np.Links )
        {
          if ( link.ToAbstractNode is DanteTx Tx )
          {
            return Tx;
          }
          else if ( link.FromAbstractNode is DanteTx)
          {
            return link.FromAbstractNode as DanteTx;
          }
        }
      }          // end foreach tx port on the player CRR

      return null;
    }

    /// Find a dante Tx connected to the CRR's RCMicsOut
    /// or RCChainOut port or any other right port with
    /// label containing "Chain".
    /// 
    /// It could happen that a node's label changed,
    /// or is different than the last one
    /// saved.  It doesn't matter as we simply find any Tx
    /// associated with the given node.
    public DanteTx LocateTx(CRR crr)
    {
      int startIndex = crr.FindFirstIndexByTypeFromRightPorts(CrrPortType.RCMicsOut );
      int endIndex   = crr.FindFirstIndexByTypeFromRightPorts(CrrPortType.RCChainOut);
      NodePort[] rightPorts = crr.GetRightPorts();
      // The scan covers the ports from the first RCMicsOut index to the first RCChainOut index,
      // inclusive.
      for ( int ii = startIndex; ii <= endIndex; ii++)
      {
        NodePort np = rightPorts[ii];
        foreach ( GraphLink link in np.Links )
        {
          if ( link.ToAbstractNode is DanteTx Tx )
          {
            return Tx;
          }
          else if ( link.FromAbstractNode is DanteTx)
          {
            return link.FromAbstractNode as DanteTx;
          }
        }
      }          // end foreach tx port on the player CRR

      return null;
    }

    /// <summary>
    /// Prepare to reassign dante dar colors (e.g. when opening a new config)
    /// </summary>
    private static void ClearColorList()
    {
      usedColors = new List<Color>();
    }
    /// <summary>
    /// Check whether the default set of colors has been used up
    /// (only way to detect this condition, given that we have no
    /// idea when opening an old system config in which a delete
    /// was followed by an add).
    /// </summary>
    /// <returns>True if all colors on the list have been drawn
    ///  (even if some were since removed).</returns>
    public bool DefaultColorsAllUsedUp()
    {
      // This counts draws and registrations, not live colours. Once true, it stays true until
      // ClearColorList.
      return usedColors.Count >= AvailableColors.Count;
    }
    /// <summary>
    /// Assign a system default dar color, leaving an already
    /// assigned color unchanged. Does not check whether color is already in use.
    /// </summary>
    /// <returns>White if get too many dars () , or a color not already in use - and add it to the used list</returns>
    public Color GetAvailableColor()
    {
      foreach ( Color c in AvailableColors )
      {
        if ( !UsedColorsContains(c) )
        {
          usedColors.Add(c);     // Mark it as used!
          return c;
        }
      }
      return Color.White;
    }
    /// <summary>
    /// Determine whether a Color is already associated with a DAR
    /// Broken out as a separate method to allow for debugging
    /// </summary>
    private static bool UsedColorsContains(Color color)
    {
      // Color equality also compares name and known-colour state. A named colour and one built
      // from the same ARGB value are therefore unequal, and the ARGB comparison below catches that
      // case.
      if ( usedColors.Contains(color) )
      {
        return true;
      }
      // Also need to check via the ARGB values, as equality
      // doesn't always reflect what appears to be an ==
      string cv = color.ToArgb().ToString();
      foreach ( Color c in usedColors )
      {
        string cc = c.ToArgb().ToString();
        if ( cv.Equals(cc) )
        {
          return true;
        }
      }
      return false;
    }
    /// <summary>
    /// Mark a color as used, so as to avoid duplications
    /// </summary>
    /// <param name="color"></param>
    public void RegisterColor ( Color color )
    {
      if ( !ColorAlreadyInUse(color) )
      {
        usedColors.Add (color );
      }
    }
    /// <summary>
    /// Test whether a color is already registeed for some
    /// DAR
    /// </summary>
    /// <param name="color"></param>
    /// <returns></returns>
    public bool ColorAlreadyInUse ( Color color )
    {
      // This is a plain List.Contains, so a named colour and an ARGB-built colour with the same
      // value count as different here.
      return usedColors.Contains ( color );
    }

    private void OnCurrentViewChanged(object sender, GraphViewEventArgs args)
    {
      if ( currentView is not null && currentView == args.View ) { return; }

      // Don't refresh for project view
      if ( args.View is ProjectView projectView )
      {
        currentDsp = null;
        return;
      }

      if ( args.View is not CompositeView compositeView )
      {
        return;
      }

      NetworkNode ndsp = compositeView.CompositeNode;
      if ( ndsp == null )
      {
        return;
      }

      currentView = args.View;
      currentDsp = ndsp;
      IDEForm.Instance.RefreshTreeView(true, false);
    }
   
    /// <summary>
    /// The drop text has the form "Input via &lt;device&gt;", optionally followed by "+&lt;tx
    /// label&gt;". Only the device part is used here. The first device whose label matches wins.
    /// One viable Tx is used directly; with several, the user chooses.
    /// </summary>
    public DigitalStream DragDspFromPalette(NetworkNode dsp, string dropString)
    {
      string sourceDspLabel = dropString.Replace("Input via ", "");

      if ( sourceDspLabel.Contains('+') )
      {
        var arr  = sourceDspLabel.Split('+');
        sourceDspLabel = arr[0];
      }

      NetworkNode ndsp = IDEForm.Instance.GetAbstractNodes<NetworkNode>()
                           .FirstOrDefault( nn => nn.LabelString.Equals( sourceDspLabel ) );

      if (ndsp is null)
      {
        Console.WriteLine("In DragDarFromPalette: No dsp matches item name");
        return null;
      }

      List<DanteTx> children = new List<DanteTx>();
      foreach ( DanteTx child in txHash.Values )
      {
        if ( child.OwnerDSP == ndsp && IsViableDAR(child, dsp) )
        {
          children.Add(child);
        }
      }

      if ( children.Count == 0 )
      {
        Console.WriteLine("In DragDarFromPalette: No Tx in dsp is viable");
        return null;
      }
      else if ( children.Count == 1 )
      {
        DanteTx child = children[0];
        return dsp.expansionCardManager.AddDanteFlow(child);
      }

      string[] labels = new string[children.Count];
      for ( int ii = 0; ii < children.Count; ii++ )
      {
        labels[ii] = children[ii].LabelString;
      }

      Norvivex.Creator.Views.SelectItemsDialog selectItemsDialog = new (labels, false);

      selectItemsDialog.Text           = "Select Flow Tx source";
      var check = selectItemsDialog.ShowDialog(IDEForm.Instance);
      IDEForm.Instance.Refresh        ();

      if ( check == DialogResult.Cancel ) { return null; }

      int index = selectItemsDialog.GetSelectedIndex();

      if ( index < 0 || index >= children.Count )
      {
        Console.WriteLine("In DragDarFromPalette: selected Tx index out of range: 0-" + (children.Count-1));
        return null;
      }

      DanteTx selectedChild = children[index];

      return dsp.expansionCardManager.AddDanteFlow(selectedChild);
    }

    public DigitalStream DragDarFromPalette(NetworkNode dsp, string dropString)
    {
      NetworkNode ndsp = null;
      DanteTx tx = null;
      dropString = dropString.Replace("Input via ", "");
      // With a "+" part, both the device label and the Tx label must match, and the first matching
      // Tx in txHash is used.
      string[] labels = dropString.Split('+');
      var station = labels[0];

      if ( labels.Length < 2 )
      {
        foreach ( NetworkNode node in dspToDarHash.Keys )
        {
          if ( node.LabelString.Equals(station) )
          {
            ndsp = node;
            List<DanteTx> subordinates = dspToDarHash[node];
            foreach ( DanteTx child in subordinates )
            {
              if ( tx is null )
              {
                tx = child;
                break;
              }
            }
          }
        }
      }
      else
      {
        var txName = labels[1];
        foreach ( DanteTx child in txHash.Values )
        {
          if ( child.LabelString.Equals(txName) && child.OwnerDSP.LabelString.Equals(station) )
          {
            ndsp = child.OwnerDSP;
            tx = child;
            break;
          }
        }
      }

      if ( ndsp is null )
      {
        return null;
      }

      return dsp.expansionCardManager.AddDanteFlow(tx);
    }

    /// <summary>
    /// Create tree hierarchy info for display of Dante entities in
    /// the project's IO Blocks subview.  The display shows any
    /// viable source Tx's (SPModuleNodes with dante outputs),
    /// grouped by containing NetworkNode.  Only nodes deemed
    /// viable as drag sources can be selected.
    /// </summary>
    /// <param name="dsp">DSP that is receiving the Dante flow. </param>
    /// <returns>The tree hierarchy info</returns>
    public TreeNodeInfo CreateDanteIONode(NetworkNode dsp)
    {
      // Top level
      TreeNodeInfo myTreeNodeInfo = new TreeNodeInfo
      {
        Text       = DarCategoryName,
        Image      = DANTE_CATEGORY_ICON
      };

      // One sub-child for all the inputs on this node
      TreeNodeInfo childTreeNodeInfo = new TreeNodeInfo
      {
        Image         = DANTE_INPUT_ICON,
        Text          = "Input",
        TypeNumber    = 0,
        NodeClassName = "Norvivex.Creator.Nodes.DanteRx"
      };
      myTreeNodeInfo.AddChildInfo(childTreeNodeInfo);

      // Several children for each general source
      List<NetworkNode>   dspList = new List<NetworkNode>         ();
      List<TreeNodeInfo> childList = new List<TreeNodeInfo> ();

      foreach ( DanteTx tx in txHash.Values )
      {
        if ( !dspList.Contains(tx.OwnerDSP) && IsViableDAR ( tx, dsp ) )
        {
          dspList.Add(tx.OwnerDSP);
          childTreeNodeInfo = ConvertDarTxToTreeNodeInfo(tx);
          childList.Add ( childTreeNodeInfo );
        } 
      }

      if ( childList.Count > 0 )
      {
        var arr = new TreeNodeInfo[childList.Count];
        for ( var ii = 0; ii < childList.Count; ii ++ )
        {
          arr[ii] = childList[ii];
        }
        // Only the per-device entries are sorted, so "Input" stays first and "Output" last.
        System.Array.Sort ( arr, Comparators.NodeText );
        foreach ( var child in arr )
        {
          myTreeNodeInfo.AddChildInfo(child);
        }
      }

      // One sub-child for all the outputs on this node
      childTreeNodeInfo = new TreeNodeInfo
      {
        Image         = DANTE_OUTPUT_ICON,
        Text          = "Output",
        TypeNumber    = 0,
        NodeClassName = "Norvivex.Creator.Nodes.DanteTx"
      };
      myTreeNodeInfo.AddChildInfo(childTreeNodeInfo);

      return myTreeNodeInfo;
    }
    private void RemoveExistingDARCategory ( NetworkNode dsp )
    {
      TreeNodeCollection col;
      TreeNode           parentTn;

      CreatorTreeView treeView = IDEForm.Instance.NodeListPanel.TreeViewInfSpList;

      if ( dsp.IsRedline() )
      {
        treeView = IDEForm.Instance.NodeListPanel.TreeViewRlSpList;
      }

      col = GetCollection(
        GetCollection(treeView.Nodes, IoBlocksCategoryName, out parentTn ), DarCategoryName, out parentTn );

      if ( parentTn is not null )
      {
        // The expanded state is remembered so that the rebuilt Dante category reopens the same way
        // through UpdateSpListTreeView.
        expandDanteTree = parentTn.IsExpanded;
        col   .Remove     ( parentTn  );
      }
    }
    private static TreeNodeCollection GetCollection(TreeNodeCollection col, string target, out TreeNode parentTn)
    {
      parentTn = null;
      foreach ( TreeNode tn in col )
      {
        if ( tn is not null && tn.Text.Equals(target) )
        {
          parentTn = tn;
          return tn.Nodes;
        }
      }				// end foreach treenode in the treenodecollection

      return null;
    }

    private void UpdateSpListTreeView(NetworkNode dsp, TreeNodeInfo dtn)
    {
      if ( dtn == null )
      {
        return;
      }

      TreeNodeInfo tnInfo = null;

      if ( dsp.IsInferno() )
      {
        tnInfo = IDEForm.Instance.ProjectConfiguration.InfSpListTreeInfo;
      }
      else if ( dsp.IsRedline() )
      {
        tnInfo = IDEForm.Instance.ProjectConfiguration.RlSpListTreeInfo;
      }

      if ( tnInfo is null )
        return;

                // find the IO Blocks tree node
      TreeNode           parentTn;

      NodeListPanel nodeListPanel = IDEForm.Instance.NodeListPanel;

      CreatorTreeView treeView = nodeListPanel.TreeViewInfSpList;

      if ( dsp.IsRedline() )
      {
        treeView = nodeListPanel.TreeViewRlSpList;
      }

      TreeNodeCollection col = GetCollection(treeView.Nodes, IoBlocksCategoryName, out parentTn);

      if ( col == null )
      {
        return;
      }

      if ( dsp.IsRedline() )
      {
        nodeListPanel.PrependRlSpListTreeSubView(col, dtn, expandDanteTree);
      }
      else
      {
        nodeListPanel.PrependInfSpListTreeSubView(col, dtn, expandDanteTree);
      }
    }
    /// <summary>
    /// Unlike GetViableTargetDSPs(tx), there is no Dante card or composite card test here. Only
    /// self, the card manager, LEFT capacity and existing consumers are checked.
    /// </summary>
    private bool IsViableDAR(DanteTx tx, NetworkNode dsp)
    {
      // A NetworkNodePort is viable as a drag target if the
      // enclosing node is a dsp type, with room for another
      // Flow, and whose left port number of Tx's doesn't
      // exceed the NetworkNodePort's right port number of Rx's.
      if ( tx is null || dsp is null )
      {
        return false;
      }
      if ( tx.OwnerDSP == dsp )               // no talk to self
      {
        return false;
      }
      if ( dsp.expansionCardManager is null )
      {
        return false;
      }
      int cap = dsp.expansionCardManager.GetDanteFlowCapacity( PortAlign.LEFT);
      if ( tx.StreamCount > cap )
      {               // can't handle the size
        return false;
      }

      if ( txToRxListHash.ContainsKey ( tx.NodeID ) )
      {
        if ( txToRxListHash[tx.NodeID].Any (rx => rx.OwnerDSP == dsp ) )
        {
          return false;
        }
      }

      return true;
    }
    
    private static TreeNodeInfo ConvertDarTxToTreeNodeInfo(DanteTx tx)
    {
      return new TreeNodeInfo
      {
        Image         = DANTE_INPUT_ICON,
        Text          = "Input via " + tx.OwnerDSP.LabelString,
        TypeNumber    = 0,
        NodeClassName = "Norvivex.Creator.Nodes.DanteRx"
      };
    }

    /// <summary>
    /// For a GPRC the scan starts at its first RcOut port; for any other node it covers all right
    /// ports. Only the To end of each link is followed. The result lists each Tx followed by its
    /// consumer Rx, without duplicates.
    /// </summary>
    public List<SPModuleNode> FindDanteTxAndPeerRx ( SPModuleNode node )
    {
      List<SPModuleNode> list = new();

      // Traverse the right ports looking for a Tx and its Rx peers
      int startIndex = 0;
      if ( node is GPRC gprc )
      {
        startIndex =  gprc.FindFirstIndexByTypeFromRightPorts(GprcPortType.RcOut);
      }
      for ( int ii = startIndex; ii < node.GetRightPorts().Length; ii++ )
      {
        NodePort np = node.GetRightPort(ii);

        foreach ( IGoLink link in np.Links )
        {
          AbstractNode adjacentNode = ((GraphLink)link).ToAbstractNode;
          if ( adjacentNode is DanteTx DarTx )
          {
            if ( !list.Contains(DarTx ) )
            {
              list.Add(DarTx);

              // Traverse the rx array looking for peers
              foreach ( DanteRx rx in Instance.GetDarRxCousins(DarTx.NodeID) )
              {
                if (!list.Contains(rx))
                {
                  list.Add(rx);
                }
              }
            }
          }
        }

      }

      return list;
    }
    public void UpdateDanteLabels ( SPModuleNode node,
                                    Dictionary<int, int> renumberPeers )
    {
      int roomNumber = 0;
      string repLabel = string.Empty;
      if ( node is GPRC gprc )
      {
        roomNumber = (int)gprc.GetPropertyValue("roomNumber");
        // See whether the node with the new room number actually needs a new dante label
        if ( !renumberPeers.Values.Any(newNumber => newNumber == roomNumber) )
        {
          return;
        }
        var startIndex = gprc.FindFirstIndexByTypeFromRightPorts(GprcPortType.RcOut);
        repLabel = gprc.CreateDanteTxPortLabel();
      }

      List<SPModuleNode> nodes = Instance.FindDanteTxAndPeerRx(node);

      
      foreach ( SPModuleNode spmNode in nodes )
      {
        if ( spmNode is DanteTx tx )
        {
          if ( tx is not null )
          {
            // Tx labels are kept one per input as "label1" to "labelN". For example, InputCount 4
            // sets label1 to label4.
            for ( int ii = 0; ii < tx.InputCount; ii++ )
            {
              string propName = "label" + (ii + 1);
              var prop = tx.GetProperty(propName);

              if ( prop is not null )
              {
                prop.SetValue(repLabel);
              }
            }
          }     // end match DanteTx
        }
        else if ( spmNode is DanteRx rx )
        {
          if ( rx is not null )
          {
            // Rx labels are kept one per output, numbered the same way from "label1".
            for ( int ii = 0; ii < rx.OutputCount; ii++ )
            {
              string propName = "label" + (ii + 1);
              var prop = rx.GetProperty(propName);

              if ( prop is not null )
              {
                prop.SetValue(repLabel);
              }
            }
          }     // end match DanteRx
        }       // end if matched DanteRx
      }         // end foreach DanteTx and its DanteRx array   
    }
  }
}
