/*
 * Keeps an ordered list of node ports in an untyped ArrayList and exposes it as an ICollection
 * with typed enumeration. Add refuses duplicates by returning the existing position. The indexer
 * setter moves a port that is already present instead of storing it twice. Insert and the copying
 * constructor add items without either check. Reads out of range return null, and ForEach runs
 * over a snapshot copy.
 */
namespace Norvivex.Creator.Nodes {
    using System;
    using System.Collections;
    using Norvivex.Creator.Nodes.Shared;

    public class NodePortCollection : System.Collections.ICollection, System.Collections.Generic.IEnumerable<NodePort> {
        ArrayList _list;

        public NodePortCollection() {
            _list = new ArrayList();
        }

        public NodePortCollection(ICollection c) {
            _list = new ArrayList(c);
        }

        public NodePortCollection(PortAlign align) {
            _list = new ArrayList();
        }

        public NodePortCollection(int capacity) {
            _list = new ArrayList(capacity);
        }

        /// <summary>Does the action for each port, in order.</summary>
        public void ForEach(Action<NodePort> action) {
            // Looping over the ToArray copy lets the action add or remove ports; looping over the
            // list directly would throw once it changed.
            foreach (NodePort port in ToArray()) {
                action(port);
            }
        }

        public NodePort[] ToArray() {
            // Throws if a stored item is not a NodePort, which only the ICollection constructor
            // can let in.
            return _list.ToArray(typeof(NodePort)) as NodePort[];
        }

        public NodePort this[int index] {
            get {
                // Out-of-range reads return null instead of throwing, so a miss looks the same as
                // a stored null.
                if ((index < 0) || (index >= _list.Count)) {
                    return null;
                }

                return (NodePort)_list[index];
            }
            set {
                // If value has already been added to the collection...
                // we remove it and add it again with the new value.
                int oldIndex = _list.IndexOf(value);
                if (oldIndex >= 0 && oldIndex != index) {
                    // Removing first shifts every later item down one, so index is moved down
                    // with them when the old entry came before it.
                    _list.RemoveAt(oldIndex);
                    if (oldIndex < index) {
                        index--;
                    }
                }

                // The port already at the target is overwritten, so a move shrinks the list: in
                // [A,B,C,D,E], setting this[3]=B removes B, lowers index to 2 and replaces D,
                // giving [A,C,B,E]. The setter never appends: an index at or past Count throws.
                _list[index] = value;
            }
        }

        // ICollection methods
        public int Count {
            get { return _list.Count; }
        }

        public bool IsSynchronized {
            // A plain ArrayList reports false here, so use from several threads needs a lock on
            // SyncRoot.
            get { return _list.IsSynchronized; }
        }

        public object SyncRoot {
            get { return _list.SyncRoot; }
        }

        public void CopyTo(System.Array array) {
            _list.CopyTo(array);
        }

        public void CopyTo(System.Array array, int arrayIndex) {
            _list.CopyTo(array, arrayIndex);
        }
        public void CopyTo(int index, System.Array array, int arrayIndex, int count) {
            _list.CopyTo(index, array, arrayIndex, count);
        }

        // IEnumerable methods
        public System.Collections.Generic.IEnumerator<NodePort> GetEnumerator() {
            // Each item is cast here, so a non-NodePort item throws; the non-generic version below
            // returns the list's enumerator uncast.
            foreach (NodePort port in _list) {
                yield return port;
            }
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return _list.GetEnumerator();
        }

        public IEnumerator GetEnumerator(int index, int count) {
            return _list.GetEnumerator(index, count);
        }

        public int Add(NodePort value) {
            // The duplicate check is a linear Equals scan, so an equal port keeps its current
            // index and is not added again.
            if (_list.Contains(value)) {
                return _list.IndexOf(value);
            }

            return _list.Add(value);
        }

        public void Insert(int index, NodePort value) {
            _list.Insert(index, value);
        }

        /// <summary>
        /// Removes only the first equal item and does nothing if none matches.
        /// </summary>
        public void Remove(NodePort value) {
            _list.Remove(value);
        }

        public void RemoveAt(int index) {
            _list.RemoveAt(index);
        }

        public void Clear() {
            _list.Clear();
        }

        public bool Contains(NodePort item) {
            return _list.Contains(item);
        }

        public int IndexOf(NodePort value) {
            return _list.IndexOf(value);
        }

        public int LastIndexOf(NodePort value) {
            return _list.LastIndexOf(value);
        }
    }
}
