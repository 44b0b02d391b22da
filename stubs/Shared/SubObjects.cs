// Stand-in for the maker's Infragistics.Shared assembly: sub-objects, their collections and change notifications.
using System;
using System.Collections;

namespace Infragistics.Shared
{
	/// <summary>Describes a property change: the object that changed, the property's id and the change that caused it.</summary>
	public class PropChangeInfo
	{
		public PropChangeInfo(object source, object propId, PropChangeInfo trigger)
		{
			this.Source = source;
			this.PropId = propId;
			this.Trigger = trigger;
		}

		public object Source { get; private set; }

		public object PropId { get; private set; }

		public PropChangeInfo Trigger { get; private set; }
	}

	public delegate void SubObjectPropChangeEventHandler(PropChangeInfo propChange);

	/// <summary>An object owned by a control or another sub-object, to which it reports its changes.</summary>
	[Serializable]
	public abstract class SubObjectBase : IDisposable
	{
		[NonSerialized]
		private SubObjectPropChangeEventHandler subObjectPropChanged;
		[NonSerialized]
		private SubObjectPropChangeEventHandler subObjectHandler;
		private bool disposed;

		public event SubObjectPropChangeEventHandler SubObjectPropChanged
		{
			add { this.subObjectPropChanged += value; }
			remove { this.subObjectPropChanged -= value; }
		}

		public object Tag { get; set; }

		/// <summary>The handler with which this object listens to its own sub-objects.</summary>
		protected SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				if (this.subObjectHandler == null)
					this.subObjectHandler = new SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);

				return this.subObjectHandler;
			}
		}

		protected void NotifyPropChange(object propId)
		{
			this.NotifyPropChange(propId, null);
		}

		protected void NotifyPropChange(object propId, PropChangeInfo trigger)
		{
			SubObjectPropChangeEventHandler handler = this.subObjectPropChanged;
			if (handler != null)
				handler(new PropChangeInfo(this, propId, trigger));
		}

		/// <summary>Called when one of this object's sub-objects reports a change.</summary>
		protected virtual void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
		}

		protected virtual bool ShouldSerializeTag()
		{
			return this.Tag != null;
		}

		protected virtual void OnDispose()
		{
		}

		public void Dispose()
		{
			if (this.disposed)
				return;

			this.disposed = true;
			this.OnDispose();
			this.subObjectPropChanged = null;
		}
	}

	/// <summary>A collection of items that reports its items' changes as its own.</summary>
	[Serializable]
	public abstract class SubObjectsCollectionBase : SubObjectBase, ICollection
	{
		private ArrayList list;

		protected abstract int InitialCapacity { get; }

		public abstract bool IsReadOnly { get; }

		protected ArrayList List
		{
			get
			{
				if (this.list == null)
					this.list = new ArrayList(this.InitialCapacity);

				return this.list;
			}
		}

		public virtual int Count { get { return this.List.Count; } }

		public bool Contains(object value)
		{
			return this.List.Contains(value);
		}

		protected object GetItem(int index)
		{
			return this.List[index];
		}

		protected void InternalInsert(int index, object value)
		{
			this.List.Insert(index, value);

			SubObjectBase subObject = value as SubObjectBase;
			if (subObject != null)
				subObject.SubObjectPropChanged += this.SubObjectPropChangeHandler;
		}

		protected void InternalRemove(object value)
		{
			SubObjectBase subObject = value as SubObjectBase;
			if (subObject != null)
				subObject.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			this.List.Remove(value);
		}

		void ICollection.CopyTo(Array array, int index)
		{
			this.List.CopyTo(array, index);
		}

		bool ICollection.IsSynchronized { get { return false; } }

		object ICollection.SyncRoot { get { return this.List.SyncRoot; } }

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.List.GetEnumerator();
		}
	}

	/// <summary>Enumerates a collection; the typed enumerators of the collections derive from it.</summary>
	public abstract class DisposableObjectEnumeratorBase : IEnumerator, IDisposable
	{
		private IEnumerable items;
		private IEnumerator enumerator;

		protected DisposableObjectEnumeratorBase(IEnumerable items)
		{
			this.items = items;
			this.enumerator = items.GetEnumerator();
		}

		object IEnumerator.Current { get { return this.enumerator.Current; } }

		public bool MoveNext()
		{
			return this.enumerator.MoveNext();
		}

		public void Reset()
		{
			this.enumerator = this.items.GetEnumerator();
		}

		public void Dispose()
		{
			this.enumerator = null;
			this.items = null;
		}
	}
}
