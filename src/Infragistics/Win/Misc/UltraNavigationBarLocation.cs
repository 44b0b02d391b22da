using System;
using System.Text;
using Infragistics.Shared;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// A location of an <see cref="UltraNavigationBar"/>, with its child locations.
	/// </summary>
	public class UltraNavigationBarLocation
	{
		#region Member Variables

		private string key;
		private string text;
		private UltraNavigationBar navigationBar;
		private UltraNavigationBarLocation parent;
		private UltraNavigationBarLocationsCollection locations;
		private AppearanceHolder appearanceHolder;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Locations come from the bar's constructor, for the root, and from a collection's Add.
		/// </summary>
		internal UltraNavigationBarLocation( string key, string text )
		{
			this.key = key;
			this.text = text;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The text shown for the location, or its key when it has no text.
		/// </summary>
		public string DisplayTextResolved
		{
			// A null or empty text falls back to the key, which may itself be null.
			get { return string.IsNullOrEmpty( this.text ) ? this.key : this.text; }
		}

		/// <summary>
		/// The navigation bar the location belongs to; null once it is removed from the bar.
		/// </summary>
		public UltraNavigationBar NavigationBar
		{
			// Walks up the parents to the root, the only location that holds the bar. A removed
			// location has neither a parent nor a bar, so it and all its descendants give null.
			get { return this.parent != null ? this.parent.NavigationBar : this.navigationBar; }
		}

		/// <summary>
		/// The child locations.
		/// </summary>
		public UltraNavigationBarLocationsCollection Locations
		{
			get
			{
				if ( this.locations == null )
					this.locations = new UltraNavigationBarLocationsCollection( this );

				return this.locations;
			}
		}

		/// <summary>
		/// The formatting of the location, such as the image shown beside it in a list.
		/// </summary>
		public AppearanceBase Appearance
		{
			get
			{
				// The holder is created on first read; HasAppearance checks without creating it.
				if ( this.appearanceHolder == null )
					this.appearanceHolder = new AppearanceHolder();

				return this.appearanceHolder.Appearance;
			}
		}

		internal bool HasAppearance
		{
			get { return this.appearanceHolder != null && this.appearanceHolder.HasAppearance; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Returns the path of the location in the given format; empty for the root and for a location removed from the bar.
		/// </summary>
		public string GetFullPath( FullPathFormat format )
		{
			// The root has no parent and so gives an empty path; a location detached from the bar
			// gives an empty path as well.
			if ( this.parent == null || this.NavigationBar == null )
				return string.Empty;

			string parentPath = this.parent.GetFullPath( format );
			// An empty parent path, as at a child of the root, starts the path without a leading
			// separator. For root, child "A" and grandchild "B", the grandchild gives "A\B".
			if ( parentPath.Length == 0 )
				return this.DisplayTextResolved;

			return parentPath + this.NavigationBar.PathSeparator + this.DisplayTextResolved;
		}

		internal void InitNavigationBar( UltraNavigationBar navigationBar )
		{
			this.navigationBar = navigationBar;
		}

		internal void InitParent( UltraNavigationBarLocation parent )
		{
			this.parent = parent;
		}

		#endregion // Methods
	}

	/// <summary>
	/// The child locations of an <see cref="UltraNavigationBarLocation"/>.
	/// </summary>
	public class UltraNavigationBarLocationsCollection : SubObjectsCollectionBase
	{
		private UltraNavigationBarLocation owner;

		internal UltraNavigationBarLocationsCollection( UltraNavigationBarLocation owner )
		{
			this.owner = owner;
		}

		/// <summary>
		/// Returns the initial capacity of the underlying list.
		/// </summary>
		protected override int InitialCapacity
		{
			get { return 5; }
		}

		/// <summary>
		/// Returns false: locations can be added and removed.
		/// </summary>
		public override bool IsReadOnly
		{
			get { return false; }
		}

		/// <summary>
		/// Returns the location at the index.
		/// </summary>
		public UltraNavigationBarLocation this[ int index ]
		{
			get { return (UltraNavigationBarLocation)this.GetItem( index ); }
		}

		/// <summary>
		/// Adds a new child location.
		/// </summary>
		/// <param name="key">The key of the location.</param>
		/// <param name="text">The text shown for the location.</param>
		public UltraNavigationBarLocation Add( string key, string text )
		{
			// Keys and texts are not checked for duplicates; FromDisplayText then finds the first
			// of several equal texts.
			UltraNavigationBarLocation location = new UltraNavigationBarLocation( key, text );
			// The parent is set before the insert, so the new location already reports the bar
			// once it is in the list.
			location.InitParent( this.owner );

			// New locations are always appended at the end.
			this.InternalInsert( this.Count, location );
			this.OnLocationsChanged();
			this.NotifyPropChange( NavigationBarPropertyIds.ItemAdded );

			return location;
		}

		/// <summary>
		/// Removes a child location; it and its descendants no longer belong to the navigation bar.
		/// </summary>
		public void Remove( UltraNavigationBarLocation location )
		{
			// A location not in this collection is ignored, with no version change and no
			// notification.
			if ( !this.Contains( location ) )
				return;

			this.OnLocationsChanged();
			this.InternalRemove( location );
			// Clearing the parent detaches the location and its whole subtree from the bar.
			location.InitParent( null );
			this.NotifyPropChange( NavigationBarPropertyIds.ItemRemoved );
		}

		internal UltraNavigationBarLocation FromDisplayText( string text )
		{
			// Linear scan in insertion order; the first match wins.
			for ( int i = 0; i < this.Count; i++ )
			{
				if ( this[i].DisplayTextResolved == text )
					return this[i];
			}

			return null;
		}

		private void OnLocationsChanged()
		{
			// A collection under a location detached from the bar has no bar, so no change is
			// counted.
			UltraNavigationBar navigationBar = this.owner.NavigationBar;

			if ( navigationBar != null )
				navigationBar.versionManager.OnLocationsCollectionChanged();
		}
	}
}
