using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

using Norvivex.Creator.Config;

namespace Norvivex.Creator.PanelObjects
{
	/// <summary>
	/// The panel objects of one kind in the project, numbered from 1 (the index of each object).
	/// A new project gets as many as the definition allows (PanelObjectInfo.MaxCount); a file
	/// gives its own, and the numbers it leaves out are filled with new, empty objects.
	/// </summary>
	public abstract class PanelObjectCollection<T> : IEnumerable<T>, INotifyCollectionChanged where T : PanelObject
	{
		private readonly List<T> _items = new List<T>();

		public event NotifyCollectionChangedEventHandler CollectionChanged;

		/// <summary>Before and after the objects are replaced as a whole (a new or opened project).</summary>
		public event EventHandler BeginIntialize;
		public event EventHandler EndIntialize;

		/// <summary>The definition the objects were made from.</summary>
		public PanelObjectInfo Info { get; private set; }

		public int Count
		{
			get { return _items.Count; }
		}

		/// <summary>The object at the position (0-based; object n is at n - 1).</summary>
		public T this[int position]
		{
			get { return _items[position]; }
		}

		/// <summary>A new object with the number.</summary>
		protected abstract T Create(PanelObjectInfo info, int index);

		/// <summary>Reports one object added (sender: the object).</summary>
		protected abstract void OnAdded(T item);

		/// <summary>Reports one object removed (sender: the object).</summary>
		protected abstract void OnRemoved(T item);

		/// <summary>The objects of a new project: 1 to the definition's maximum.</summary>
		public void Initialize(PanelObjectInfo info)
		{
			Initialize(info, new T[0]);
		}

		/// <summary>The objects read from a file; the missing numbers up to the maximum are made new.</summary>
		public void Initialize(PanelObjectInfo info, IEnumerable<T> items)
		{
			if (BeginIntialize != null)
				BeginIntialize(this, EventArgs.Empty);
			Clear();
			Info = info;
			List<T> given = items == null ? new List<T>() : items.Where(i => i != null).OrderBy(i => i.Index).ToList();
			int max = info != null ? info.MaxCount : 0;
			for (int index = 1; index <= max; index++)
			{
				T item = given.FirstOrDefault(i => i.Index == index);
				if (item != null)
					given.Remove(item);
				else
					item = Create(info, index);
				Add(item);
			}
			foreach (T item in given)
				Add(item);
			if (EndIntialize != null)
				EndIntialize(this, EventArgs.Empty);
		}

		public void Add(T item)
		{
			if (item == null || _items.Contains(item))
				return;
			_items.Add(item);
			OnAdded(item);
			if (CollectionChanged != null)
				CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, _items.Count - 1));
		}

		/// <summary>Takes the object out of the project; its links are dropped.</summary>
		public bool Remove(T item)
		{
			int position = _items.IndexOf(item);
			if (position < 0)
				return false;
			_items.RemoveAt(position);
			OnRemoved(item);
			if (CollectionChanged != null)
				CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, position));
			item.Dispose();
			return true;
		}

		/// <summary>Takes every object out.</summary>
		public void Clear()
		{
			foreach (T item in _items.ToArray())
				Remove(item);
		}

		/// <summary>Drops the links of the object (it stays in the project).</summary>
		public void Clear(T item)
		{
			if (item != null)
				item.ClearRemoteObject();
		}

		public bool Contains(T item)
		{
			return _items.Contains(item);
		}

		public IEnumerator<T> GetEnumerator()
		{
			return _items.ToList().GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
