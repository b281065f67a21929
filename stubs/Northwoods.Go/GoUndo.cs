// Stands in for the GoDiagram library's types of the same names (GoUndoManager,
// GoUndoManagerCompoundEdit, IGoUndoableEdit): undo and redo written from the designer's calls.
using System;
using System.Collections.Generic;

namespace Northwoods.Go
{
    /// <summary>A recorded change that can be put back and done again.</summary>
    public interface IGoUndoableEdit
    {
        string PresentationName { get; }
        bool CanUndo();
        bool CanRedo();
        void Undo();
        void Redo();
        void Clear();
    }

    /// <summary>The changes of one transaction, undone in reverse order and redone in order.</summary>
    public class GoUndoManagerCompoundEdit : IGoUndoableEdit
    {
        private readonly List<IGoUndoableEdit> myEdits = new List<IGoUndoableEdit>();

        public string PresentationName { get; internal set; } = "";

        /// <summary>True once the transaction that built it has finished.</summary>
        internal bool IsComplete { get; set; }

        public IList<IGoUndoableEdit> AllEdits
        {
            get { return myEdits; }
        }

        internal void AddEdit(IGoUndoableEdit edit)
        {
            myEdits.Add(edit);
        }

        public bool CanUndo() { return IsComplete && myEdits.Count > 0; }
        public bool CanRedo() { return IsComplete && myEdits.Count > 0; }

        public void Undo()
        {
            for (int i = myEdits.Count - 1; i >= 0; i--) myEdits[i].Undo();
        }

        public void Redo()
        {
            foreach (IGoUndoableEdit e in myEdits) e.Redo();
        }

        public void Clear()
        {
            foreach (IGoUndoableEdit e in myEdits) e.Clear();
            myEdits.Clear();
        }

        public override string ToString()
        {
            return PresentationName;
        }
    }

    /// <summary>
    /// Records the changes of its documents as a history of compound edits, one per
    /// transaction, and walks back and forth in it. UndoEditIndex is the edit that Undo would
    /// put back; -1 when nothing can be undone.
    /// </summary>
    public class GoUndoManager
    {
        private readonly List<IGoUndoableEdit> myEdits = new List<IGoUndoableEdit>();
        private readonly List<GoDocument> myDocuments = new List<GoDocument>();
        private GoUndoManagerCompoundEdit myCurrent;
        private GoUndoManagerCompoundEdit myPending;
        private int myUndoIndex = -1;
        private int myLevel;
        private bool myIsUndoing;
        private bool myIsRedoing;

        /// <summary>Oldest edits are dropped beyond this count.</summary>
        private const int MaximumEditCount = 200;

        public GoUndoManager()
        {
        }

        public IList<IGoUndoableEdit> AllEdits
        {
            get { CommitPending(); return myEdits; }
        }

        public int UndoEditIndex
        {
            get { CommitPending(); return myUndoIndex; }
        }

        internal bool IsUndoing { get { return myIsUndoing; } }

        internal void AddDocument(GoDocument doc)
        {
            if (doc != null && !myDocuments.Contains(doc)) myDocuments.Add(doc);
        }

        internal void RemoveDocument(GoDocument doc)
        {
            myDocuments.Remove(doc);
        }

        /// <summary>
        /// Records one change of a document. Changes made while undoing or redoing are not
        /// recorded. Changes made outside any transaction are gathered into one edit that is
        /// added to the history before the next transaction starts or the history is used.
        /// </summary>
        internal void DocumentChanged(object sender, GoChangedEventArgs e)
        {
            if (myIsUndoing || myIsRedoing) return;
            if (e.Hint == GoDocument.ChangedModified) return;
            if (myLevel == 0)
            {
                if (myPending == null) myPending = new GoUndoManagerCompoundEdit();
                myPending.AddEdit(new GoChangedEventArgs(e));
                return;
            }
            if (myCurrent == null) myCurrent = new GoUndoManagerCompoundEdit();
            myCurrent.AddEdit(new GoChangedEventArgs(e));
        }

        private void CommitPending()
        {
            GoUndoManagerCompoundEdit p = myPending;
            if (p == null || myLevel > 0) return;
            myPending = null;
            Append(p, "Change");
        }

        /// <summary>Adds a finished edit at the undo position, dropping the edits that were undone.</summary>
        private void Append(GoUndoManagerCompoundEdit edit, string name)
        {
            edit.IsComplete = true;
            edit.PresentationName = name ?? "";
            if (myUndoIndex < myEdits.Count - 1)
                myEdits.RemoveRange(myUndoIndex + 1, myEdits.Count - myUndoIndex - 1);
            myEdits.Add(edit);
            while (myEdits.Count > MaximumEditCount) myEdits.RemoveAt(0);
            myUndoIndex = myEdits.Count - 1;
        }

        public virtual bool StartTransaction()
        {
            CommitPending();
            myLevel++;
            if (myLevel == 1) myCurrent = new GoUndoManagerCompoundEdit();
            return myLevel == 1;
        }

        public virtual bool FinishTransaction(string tname)
        {
            return EndTransaction(true, tname, tname);
        }

        internal bool AbortTransaction()
        {
            return EndTransaction(false, null, null);
        }

        /// <summary>
        /// Closes a transaction. When the outermost one closes with commit and recorded changes,
        /// its edit replaces any undone edits at the end of the history. An aborted transaction
        /// rolls its changes back.
        /// </summary>
        public virtual bool EndTransaction(bool commit, string tname, string pname)
        {
            if (myLevel <= 0) return false;
            myLevel--;
            if (myLevel > 0) return false;
            GoUndoManagerCompoundEdit edit = myCurrent;
            myCurrent = null;
            if (edit == null || edit.AllEdits.Count == 0) return false;
            edit.IsComplete = true;
            if (!commit)
            {
                myIsUndoing = true;
                try { edit.Undo(); }
                finally { myIsUndoing = false; }
                return false;
            }
            Append(edit, pname ?? tname);
            return true;
        }

        public virtual bool CanUndo()
        {
            if (myLevel > 0) return false;
            CommitPending();
            return myUndoIndex >= 0 && myUndoIndex < myEdits.Count && myEdits[myUndoIndex].CanUndo();
        }

        public virtual bool CanRedo()
        {
            if (myLevel > 0) return false;
            CommitPending();
            return myUndoIndex + 1 < myEdits.Count && myEdits[myUndoIndex + 1].CanRedo();
        }

        public virtual void Undo()
        {
            if (!CanUndo()) return;
            IGoUndoableEdit edit = myEdits[myUndoIndex];
            myIsUndoing = true;
            try
            {
                edit.Undo();
            }
            finally
            {
                myUndoIndex--;
                myIsUndoing = false;
            }
            UpdateViews();
        }

        public virtual void Redo()
        {
            if (!CanRedo()) return;
            IGoUndoableEdit edit = myEdits[myUndoIndex + 1];
            myIsRedoing = true;
            try
            {
                edit.Redo();
            }
            finally
            {
                myUndoIndex++;
                myIsRedoing = false;
            }
            UpdateViews();
        }

        /// <summary>Forgets the whole history.</summary>
        public virtual void Clear()
        {
            foreach (IGoUndoableEdit e in myEdits) e.Clear();
            myEdits.Clear();
            myUndoIndex = -1;
            myCurrent = null;
            myPending = null;
            myLevel = 0;
        }

        private void UpdateViews()
        {
            foreach (GoDocument d in myDocuments) d.UpdateViews();
        }
    }
}
