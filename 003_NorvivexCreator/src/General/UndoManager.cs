namespace Norvivex.Creator.General
{
    /// <summary>
    /// The kinds of work that NodeIDService.StartTransaction begins (a drop of new blocks on a
    /// drawing is NodeAddOrDelete, number 20).
    /// </summary>
    public static class UndoManager
    {
        public enum TransactionType
        {
            NodeAddOrDelete = 20
        }
    }
}
