/*
 * Groups the controls of a multi-bank editor form so event handlers can tell which control raised
 * an event. The constructor sizes an array of per-bank control sets, while the selector, custom
 * and four numbered bank select buttons and tab pages are held as single properties. Callers fill
 * every slot through the setters, then pass a control to the Is queries or the index methods,
 * which compare it by reference against the stored slots. Those index methods turn a control into
 * a position, either a Duplo index constant or a 1-based bank number.
 */
namespace Norvivex.Creator.Forms
{
  using System.Windows.Forms;
  using Crownwood.DotNetMagic.Controls;
  using com.syrano.win;
  using TabPage = Crownwood.DotNetMagic.Controls.TabPage;

  ///<note>

  ///This class abstract away the naming and storing of a classes related controls
  ///It also adds querys over the controls to determine if it is one of them
  ///Used mostly, and indeed created for, the Duplo's 4 bank design.

  ///The form duplo.cs we currently use a a model/geometry configuration editor
  ///is a little too simplified for dealing with the 4 banks and so on.

  ///The problem was that I could see that we cold have more than 4 banks in the
  ///future and some more complicated controls layouts so I decided to create a
  ///class that has all related controls and provides a more abstract layer above
  ///for the querying of and storing of controls.

  ///</note>

  internal class DuploControls
  {
    /// <summary>
    /// Every array element is created here, so BankControls[i] is never null, but each element's
    /// controls stay null until assigned. A negative bankCount makes the array allocation throw,
    /// and zero gives an empty array for which every per-bank query returns false.
    /// </summary>
    public DuploControls( int bankCount )
    {
      _bankControls = new BankControls[ bankCount ];

      for( int i = 0; i < bankCount; i++ )
        _bankControls[ i ] = new BankControls();
    }

  #region is'

    /// <summary>
    /// Scans all banks and returns true on the first Level slot that is the same object as the
    /// argument. An unassigned slot holds null, so passing null matches any bank whose Level was
    /// never set.
    /// </summary>
    public bool IsBankLevel( Control control )
    {
      foreach( BankControls bankControl in _bankControls )
        if( bankControl.Level == control )
          return true;

      return false;
    }

    public bool IsBankMute( Control control )
    {
      foreach( BankControls bankControl in _bankControls )
        if( bankControl.Mute == control )
          return true;

      return false;
    }

    public bool IsBankUp( Control control )
    {
      foreach( BankControls bankControl in _bankControls )
        if( bankControl.Up == control )
          return true;

      return false;
    }

    public bool IsBankDown( Control control )
    {
      foreach( BankControls bankControl in _bankControls )
        if( bankControl.Down == control )
          return true;

      return false;
    }
    /// <summary>
    /// Checks the per-bank Selected buttons, unlike IsSelectorSelected, which checks only the
    /// single selector button.
    /// </summary>
    public bool IsBankSelected( Control control )
    {
      foreach( BankControls bankControl in _bankControls )
        if( bankControl.Selected == control )
          return true;

      return false;
    }

    /// <summary>
    /// Tests the four numbered select buttons whatever bankCount was, so a fifth bank's select
    /// button would never match here.
    /// </summary>
    public bool IsBankSelect( Control control )
    {
      if( BankSelect1 == control )
        return true;
      if( BankSelect2 == control )
        return true;
      if( BankSelect3 == control )
        return true;
      if( BankSelect4 == control )
        return true;

      return false;
    }

    /// <summary>
    /// Same rule as IsBankSelect, applied to the four numbered bank tab pages.
    /// </summary>
    public bool IsBankTabPage( Control control )
    {
      if( BankTabPage1 == control ) return true;
      if( BankTabPage2 == control ) return true;
      if( BankTabPage3 == control ) return true;
      if( BankTabPage4 == control ) return true;

      return false;
    }
    /// <summary>
    /// Each of these single-slot checks is true only for the one control stored in that slot.
    /// </summary>
    public bool IsSelectorTabPage( Control control )
    {
      return ( SelectorTabPage == control );
    }
    public bool IsSelectorUp( Control control )
    {
      return ( SelectorUp == control );
    }
    public bool IsSelectorDown( Control control )
    {
      return ( SelectorDown == control );
    }
    public bool IsSelectorSelected( Control control )
    {
      return ( SelectorSelected == control );
    }
    public bool IsCustomTabPage( Control control )
    {
      return ( CustomTabPage == control );
    }
  #endregion

  #region index / factories
    /// <summary>
    /// Selector and custom tab pages are tested first, then the numbered select button or tab page
    /// pairs in order 1 to 4. Either member of a pair yields the same constant, so BankSelect2 and
    /// BankTabPage2 both give INDEX_BANK2. Any other control gives -1.
    /// </summary>
    public int BankIndexOf( Control control )
    {
      if( SelectorTabPage == control )
        return Norvivex.Creator.Nodes.Duplo.INDEX_SELECTOR;
      else if( CustomTabPage == control )
        return Norvivex.Creator.Nodes.Duplo.INDEX_CUSTOM;

      for( int i=0; i<_bankControls.Length; i++ )
      {
        if( BankSelect1 == control || BankTabPage1 == control )
          return Norvivex.Creator.Nodes.Duplo.INDEX_BANK1;
        else if( BankSelect2 == control || BankTabPage2 == control )
          return Norvivex.Creator.Nodes.Duplo.INDEX_BANK2;
        else if( BankSelect3 == control || BankTabPage3 == control )
          return Norvivex.Creator.Nodes.Duplo.INDEX_BANK3;
        else if( BankSelect4 == control || BankTabPage4 == control )
          return Norvivex.Creator.Nodes.Duplo.INDEX_BANK4;
      }

      return -1;
    }

    ///<note> Returns 1 based index. -1 if not found. </note>
    public int ControlIndexOf( Control control )
    {
      // Within each bank the slots are tested in the order Level, Mute, Down, Up, Selected, and
      // the first bank holding the control wins. For example, the Up button stored in
      // _bankControls[2] returns 1 + 2 = 3.
      for( int i=0; i<_bankControls.Length; i++ )
      {
        if( _bankControls[i].Level      == control )
          return 1 + i;
        if( _bankControls[i].Mute       == control )
          return 1 + i;
        if( _bankControls[i].Down       == control )
          return 1 + i;
        if( _bankControls[i].Up         == control )
          return 1 + i;
        if( _bankControls[i].Selected   == control )
          return 1 + i;
      }
      // Reached when no bank holds the control, including when the array is empty.
      return -1;
    }
  #endregion

    /// <summary>
    /// Hands out the internal array itself, so callers fill each bank by setting properties on its
    /// elements, for example BankControls[0].Level.
    /// </summary>
    public BankControls[] BankControls
    {
      get{ return _bankControls; }
    }

    /// <summary>
    /// The selector's buttons are single controls shared by all banks, not held per bank.
    /// </summary>
    public Button SelectorDown
    {
      get{ return _selectorDown; }
      set{ _selectorDown = value; }
    }
    public Button SelectorUp
    {
      get{ return _selectorUp; }
      set{ _selectorUp = value; }
    }
    public Button SelectorSelected
    {
      get{ return _selectorSelected; }
      set{ _selectorSelected = value; }
    }

    /// <summary>
    /// Numbers 1 to 4 map to INDEX_BANK1 to INDEX_BANK4 in BankIndexOf.
    /// </summary>
    public Button BankSelect1
    {
      get{ return _bankSelect1; }
      set{ _bankSelect1 = value; }
    }
    public Button BankSelect2
    {
      get{ return _bankSelect2; }
      set{ _bankSelect2 = value; }
    }
    public Button BankSelect3
    {
      get{ return _bankSelect3; }
      set{ _bankSelect3 = value; }
    }
    public Button BankSelect4
    {
      get{ return _bankSelect4; }
      set{ _bankSelect4 = value; }
    }


    /// <summary>
    /// Each tab page is paired with the select button of the same number when BankIndexOf resolves
    /// an index.
    /// </summary>
    public TabPage BankTabPage1
    {
      get{ return _bankTabPage1; }
      set{ _bankTabPage1 = value; }
    }
    public TabPage BankTabPage2
    {
      get{ return _bankTabPage2; }
      set{ _bankTabPage2 = value; }
    }
    public TabPage BankTabPage3
    {
      get{ return _bankTabPage3; }
      set{ _bankTabPage3 = value; }
    }
    public TabPage BankTabPage4
    {
      get{ return _bankTabPage4; }
      set{ _bankTabPage4 = value; }
    }
    public TabPage SelectorTabPage
    {
      get{ return _selectorTabPage; }
      set{ _selectorTabPage = value; }
    }

    public Label LCDTop
    {
      get{ return _LCDTop; }
      set{ _LCDTop = value; }
    }
    /// <summary>
    /// BankIndexOf resolves this page to INDEX_CUSTOM before it checks any bank control.
    /// </summary>
    public TabPage CustomTabPage
    {
      get{ return _customTabPage; }
      set{ _customTabPage = value; }
    }

  #region privates
    /// <summary>
    /// Its length is fixed by the constructor's bankCount, and ControlIndexOf's 1-based result is a
    /// position in this array.
    /// </summary>
    private BankControls[]  _bankControls;
    private Button          _selectorDown;
    private Button          _selectorUp;
    private Button          _selectorSelected;

    private Button          _bankSelect1;
    private Button          _bankSelect2;
    private Button          _bankSelect3;
    private Button          _bankSelect4;

    private TabPage         _bankTabPage1;
    private TabPage         _bankTabPage2;
    private TabPage         _bankTabPage3;
    private TabPage         _bankTabPage4;

    private TabPage         _selectorTabPage;

    private Label           _LCDTop;
    private TabPage         _customTabPage;
  #endregion
  }

  ///<summary> We have a lot of controls in more than one bank. This class holds the controls of one bank. </summary>
  internal class BankControls
  {
    /// <summary>
    /// ControlIndexOf and the DuploControls Is queries match the Level, Mute, Up, Down and Selected
    /// slots of one bank.
    /// </summary>
    private TrackDial2      _level;
    private Button          _mute;
    private Button          _up;
    private Button          _down;
    private Button          _selected;

    /// <summary>
    /// Per-bank display labels, stored alongside the controls for callers to read and write.
    /// </summary>
    private Label           _LCDMiddle;
    private Label           _LCDBottom;

    /// <summary>
    /// Leaves every slot null, and the owning DuploControls assigns them after construction.
    /// </summary>
    public BankControls()
    {
    }

    public TrackDial2 Level
    {
      get{ return _level; }
      set{ _level = value; }
    }
    public Button Mute
    {
      get{ return _mute; }
      set{ _mute = value; }
    }
    public Button Up
    {
      get{ return _up; }
      set{ _up = value; }
    }
    public Button Down
    {
      get{ return _down; }
      set{ _down = value; }
    }
    public Button Selected
    {
      get{ return _selected; }
      set{ _selected = value; }
    }

    public Label LCDMiddle
    {
      get{ return _LCDMiddle; }
      set{ _LCDMiddle = value; }
    }
    public Label LCDBottom
    {
      get{ return _LCDBottom; }
      set{ _LCDBottom = value; }
    }
  }
}
