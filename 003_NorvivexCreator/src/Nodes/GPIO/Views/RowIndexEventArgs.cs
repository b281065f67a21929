/*
 * Event data that carries a single row index.
 */
using System;

namespace Norvivex.Creator.Nodes.GPIO.Views
{
   public class RowIndexEventArgs : EventArgs
   {
      public int Index{ get; private set; }
      public RowIndexEventArgs(int index) { Index = index; }
   }
}
