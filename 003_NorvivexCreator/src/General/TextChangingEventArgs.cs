/*
 * Cancelable event data for a text change: the old text is read-only, while handlers may replace
 * the new text.
 */
using System.ComponentModel;

using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.General
{
  public class TextChangingEventArgs :
    CancelEventArgs
  {
    public TextChangingEventArgs(
         string oldValue,
         string newValue)
    {
      OldValue = oldValue;
      NewValue = newValue;
    }

    public string OldValue
    { get; private set; }

    public string NewValue
    { get; set; }
  }
}
