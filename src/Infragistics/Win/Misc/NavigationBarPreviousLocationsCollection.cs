#region Using directives

using System;
using System.Collections;
using System.IO;
using System.ComponentModel;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using System.Collections.Generic;

#endregion // Using directives

namespace Infragistics.Win.Misc
{
    /// <summary>
    /// A strongly-typed collection of <see cref="UltraNavigationBarLocation"/> objects used to keep track of previous locations visited in an <see cref="UltraNavigationBar"/>.
    /// </summary>
	[ Serializable() ]
    [LocalizedDescription("NavigationBarPreviousLocationsCollection_ClassDescription")]
	public class NavigationBarPreviousLocationsCollection : SubObjectsCollectionBase
	{
		#region Private Vars

		private UltraNavigationBar navigationBar;
		private int collectionVersion;
		private int locationsCollectionVersion;

		#endregion //Private Vars 

		#region Save/Load Layout Helpers

		private void SaveAsXmlHelper( Stream stream )
		{
			PreviousLocationsStreamer streamer = new PreviousLocationsStreamer( this );
			// The Persistence context marks the stream as stored data. Simple assembly names let
			// the stream be read back after the assembly's version changes.
			SoapFormatter formatter = new SoapFormatter( null, new StreamingContext( StreamingContextStates.Persistence ) );
			formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;

			try
			{
				// Any serialization failure surfaces as an ApplicationException that carries the
				// original as its inner exception.
				formatter.Serialize( stream, streamer );
			}
			catch( Exception e )
			{
				// wrap the actual exception in an application one for debugging purposes
				throw new ApplicationException( SR.GetString( "LE_V2_Exception_43"), e );
			}
		}

		private void LoadFromXmlHelper( Stream stream )
		{
			// default to .xml format
			SoapFormatter formatter = new SoapFormatter();
			formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;

			PreviousLocationsStreamer streamer = null;

			try
			{
				// The as cast makes a stream of some other type yield null, which leaves the
				// collection unchanged.
				streamer = formatter.Deserialize( stream ) as PreviousLocationsStreamer;
			}
			catch( Exception e )
			{
				// wrap the actual exception in an application one for debugging purposes
				throw new ApplicationException( SR.GetString("LE_V2_Exception_42"), e );
			}

			if ( null != streamer )
			{
				this.InitializeFrom( streamer );
				// Loading can restore more paths than the navigation bar now allows, so the result
				// is trimmed to PreviousLocationsMaxItems.
				this.VerifyCollectionSize();
			}
		}

		/// <summary>
		/// Saves the previous locations to the specified file using XML serialization.
		/// </summary>
		/// <param name="fileName">The file to save the previous locations to.</param>
		public void SaveAsXml( string fileName )
		{
			// FileMode.Create overwrites an existing file. The stream is closed even when
			// serialization throws.
			FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write );

			try
			{
				this.SaveAsXmlHelper( stream );
			}
			finally
			{
				stream.Close();
			}
		}

		/// <summary>
		/// Loads the previous locations from the specified file. Any previous locations are replaced by the locations in the specified file.
		/// </summary>
		/// <param name="fileName">The file used to load the previous locations.</param>
		public void LoadFromXml( string fileName )
		{
			// FileMode.Open throws if the file does not exist, before anything is cleared.
			FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read );

			try
			{
				this.LoadFromXmlHelper( stream );
			}
			finally
			{
				stream.Close();
			}
		}

		#endregion // Save/Load Layout Helpers

		#region UltraNavigationBarLocationEnumerator

		/// <summary>
		/// A typed enumerator for a UltraNavigationBarPreviousLocationsCollection.
		/// </summary>
		public class UltraNavigationBarLocationEnumerator : DisposableObjectEnumeratorBase
		{
			internal UltraNavigationBarLocationEnumerator( NavigationBarPreviousLocationsCollection items )
				: base( items )
			{
			}

			/// <summary>
			/// Returns the current UltraNavigationBarPreviousLocation in the UltraNavigationBarPreviousLocationsCollection.
			/// </summary>
			public UltraNavigationBarLocation Current
			{
				get
				{
                    return (UltraNavigationBarLocation)((IEnumerator)this).Current;
				}
			}
		}

		/// <summary>
		/// Returns a typed enumerator of the UltraNavigationBarLocations in this collection.
		/// </summary>
		public UltraNavigationBarLocationEnumerator GetEnumerator()
		{
			// Stale locations are dropped before the enumerator takes the list.
			this.VerifyCollection();

			return new UltraNavigationBarLocationEnumerator( this );
		}

		#endregion UltraNavigationBarLocationEnumerator

		#region Constructors

			internal NavigationBarPreviousLocationsCollection( UltraNavigationBar navigationBar )
			{
				this.InitNavigationBar(navigationBar );
			}

		#endregion //Constructors

		#region Properties

			#region IsFixedSize

		/// <summary>
		/// Returns false because this collection for <see cref="UltraNavigationBarLocation"/> items is not fixed and items can be added and removed from this collection
		/// but insures the list will not exceed the maximum number.
		/// </summary>
		public bool IsFixedSize
		{
			get
			{
				return false;
			}
		}

			#endregion //IsFixedSize
            
			#region InitialCapacity

        private int initialCapacity = 5;

        /// <summary>
        /// Indicates the initial capacity of the underlying list maintained by the collection.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        protected override int InitialCapacity
        {
            get { return this.initialCapacity; }
        }
			#endregion //InitialCapacity

			#region IsReadOnly

		/// <summary>
		/// Returns false because this collection for <see cref="UltraNavigationBarLocation"/> items is not read-only
		/// and items can be added and removed from this collection.
		/// </summary>
		[Browsable(false)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public override bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

			#endregion //IsReadOnly

			#region NavigationBar

		internal UltraNavigationBar NavigationBar
		{
			get { return this.navigationBar; }
		}

		internal void InitNavigationBar( UltraNavigationBar navigationBar )
		{	
			this.navigationBar = navigationBar; 
		}
			#endregion //NavigationBar

		#region Version

		internal int Version
		{
			get { return this.collectionVersion; }
		}

		#endregion //Version
		
		#region Count

		/// <summary>
		/// Returns the number of UltraNavigationBarLocations in this collection.
		/// </summary>
        /// <seealso cref="UltraNavigationBarLocationsCollection.ExpandedLocationsCollection"/>
		public override int Count
		{
			get
			{
				this.VerifyCollection();

				return base.Count;
			}
		}

		#endregion //Count

			#region Indexer

				#region String

		/// <summary>
		/// Indexer to return a UltraNavigationBarLocation based on the location full path. If this collection does not contain the UltraNavigationBarLocation an IndexOutOfRange exception is thrown.
		/// </summary>
		/// <param name="fullPath">The location full path.</param>
		public UltraNavigationBarLocation this[string fullPath]
		{
			get
			{
				this.VerifyCollection();

				// Without a navigation bar no path resolves, so every lookup throws. So does a
				// path whose location is not in this collection.
				UltraNavigationBarLocation location = this.navigationBar != null ? 
					this.navigationBar.FromFullPath( fullPath ) : null;

				if ( location == null ||
					false == this.Contains( location ) )
					throw new IndexOutOfRangeException();

				return location;
			}
		}

				#endregion //String

				#region Int
					
		/// <summary>
		/// Returns a <see cref="UltraNavigationBarLocation"/> from the collection of <see cref="UltraNavigationBarLocation"/>
		/// items at the specified index.
		/// </summary>
		public UltraNavigationBarLocation this[ int index ]
		{
			get
			{
				// verify this collection is with a valid locations collection
				this.VerifyCollection();

				return this.GetItem(index) as UltraNavigationBarLocation;
			}
		}

				#endregion //Int

			#endregion //Indexer

		#endregion //Properties
        
		#region Methods

		/// <summary>
		/// This runs only when the navigation bar's locations version differs from the one last
		/// seen. It then removes every location that no longer belongs to this bar. The loop walks
		/// backward so RemoveAt does not shift entries it has yet to visit. Null entries are kept.
		/// </summary>
		private void VerifyCollection()
		{
			if ( this.navigationBar == null )
				return;

			int locationsCollectionVersion = this.navigationBar.versionManager.LocationsCollectionVersion;

			if ( this.locationsCollectionVersion != locationsCollectionVersion )
			{
				this.locationsCollectionVersion = locationsCollectionVersion;

				ArrayList list = this.List;

				for ( int i = list.Count - 1; i >= 0; i-- )
				{
					UltraNavigationBarLocation location = list[i] as UltraNavigationBarLocation;

					if ( location != null && location.NavigationBar != this.navigationBar )
						list.RemoveAt( i );
				}

				// The version is bumped even if nothing was removed, so a cached value list is
				// rebuilt.
				this.OnCollectionChanged();
			}
		}

		internal void VerifyCollectionSize()
		{
			if ( this.navigationBar != null )
			{
				this.VerifyCollection();

				// verify against max
				int count = this.Count;
				
				int maxItems = this.navigationBar.PreviousLocationsMaxItems;

				// A maximum of zero or less means no limit.
				if ( maxItems > 0 )
				{
					// Removes from the end, keeping the first maxItems. With 7 items and a maximum
					// of 5, indexes 6 and 5 go, each through RemoveAt with its own ItemRemoved
					// notice.
					for ( int i = count - 1; i >= maxItems; i-- )
					{
						this.RemoveAt( i );
					}
				}
			}
		}

		/// <summary>
		/// Returns true if this object or any subobjects need to be serialized.
		/// </summary>
		protected internal virtual bool ShouldSerialize( )
		{
			return this.Count > 0 || base.ShouldSerializeTag();
		}

		internal int AddHelper( UltraNavigationBarLocation location, bool notify )
		{		
			this.InsertHelper( this.Count, location, notify );
			// The index is read after trimming, so it is -1 when the new item was trimmed away.
			// For example, with a maximum of 5 and 5 items, Add inserts at 5 and the trim removes
			// it.
			return this.List.IndexOf( location );
		}

		internal void InsertHelper( int index, UltraNavigationBarLocation location, bool notify )
		{
			// A location already held is moved, not duplicated. Its removal shrinks the list by
			// one, so the index is clamped: inserting an existing item at 3 in a list of 3 puts it
			// at 2.
			if ( this.Contains( location ) )
			{
				this.RemoveHelper( location, notify );
				index = Math.Min( index, this.Count );
			}

			// verify that the new item can be added
			this.VerifyLocationCanBelongToCollection( location );

			// insert the new item
			this.InternalInsert( index, location );

			// Trimming after the insert means that inserting at the front pushes the last item
			// out. Inserting at or beyond the limit drops the new item instead.
			VerifyCollectionSize();

			// Bumps the version that PopulateValueList compares against.
			this.OnCollectionChanged();
			
			if ( notify )
				this.NotifyPropChange( NavigationBarPropertyIds.ItemAdded );
		}

		internal void RemoveHelper( UltraNavigationBarLocation location, bool notify )
		{
			// remove the item
			this.InternalRemove( location );

			this.OnCollectionChanged();

			if ( notify )
				this.NotifyPropChange( NavigationBarPropertyIds.ItemRemoved );
		}

		private void VerifyLocationCanBelongToCollection( UltraNavigationBarLocation location )
		{
			// if the location is null, we need to throw an exception
			if (location == null)
				throw new ArgumentNullException("location");

			UltraNavigationBar navigationBar = location.NavigationBar;

			// Don't allow adding locations from other navigation bars.
			//
			if ( navigationBar != this.NavigationBar )
				throw new Exception( SR.GetString("NavigationBarPreviousLocationsCollection_Exception_MustBeAssociatedWithSameControl"));
		}

		/// <summary>
		/// Add a UltraNavigationBarLocation to the end of the collection.
		/// </summary>
		/// <param name="location">UltraNavigationBarLocation to add. UltraNavigationBarLocations associated with another collection of UltraNavigationBarLocations are not valid.</param>
		/// <returns>The index of the location, or -1 if the collection already holds the maximum number of items.</returns>
		public int Add( UltraNavigationBarLocation location )
		{
			return this.AddHelper( location, true );
		}

		/// <summary>
		/// Add a full path to UltraNavigationBarLocation to the end of the collection.
		/// </summary>
		/// <param name="fullPath">Full path parsed into a UltraNavigationBarLocation and added to the collection.</param>
		public UltraNavigationBarLocation Add( string fullPath )
		{
			UltraNavigationBarLocation location = this.NavigationBar.FromFullPath( fullPath );

			if ( null == location )
				throw new Exception( SR.GetString( "UltraNavigationBarPreviousLocationsCollection_Exception_CannotParsePathIntoLocation") );

			this.AddHelper( location, true );
			return location;
		}
		
		/// <summary>
		/// Insert a UltraNavigationBarLocation to the collection at a specified index.
		/// </summary>
		/// <param name="index">The index at which the UltraNavigationBarLocation will be inserted. All existing items on, and after, the specified index will be moved down.</param>
		/// <param name="location">UltraNavigationBarLocation to add. UltraNavigationBarLocations associated or created with other controls are not valid.</param>
		public void Insert( int index, UltraNavigationBarLocation location )
		{
			this.InsertHelper( index, location, true);
		}

		/// <summary>
		/// Remove a specified UltraNavigationBarLocation from the collection.
		/// </summary>
		/// <param name="value">UltraNavigationBarLocation to Remove.</param>
		public void Remove( UltraNavigationBarLocation value )
		{
			this.RemoveHelper( value, true );		
		}

		/// <summary>
		/// Remove a UltraNavigationBarLocation at a specified index.
		/// </summary>
		/// <param name="index">The index at which a UltraNavigationBarLocation reference will be removed. All others will be shifted up.</param>
		public void RemoveAt( int index )
		{
			// The indexer verifies the collection first, so the index applies to the verified
			// list.
			this.RemoveHelper( this[index], true );
		}

		/// <summary>
		/// Remove all UltraNavigationBarLocations from the collection.
		/// </summary>
		public void Clear()
		{
			this.ClearHelper( true );
		}

		private void ClearHelper( bool notify )
		{
			int count = this.Count;

			// Removes backward without a notice per item. One CollectionCleared is sent instead,
			// even when the collection was already empty.
			for( int i = count - 1; i >= 0; i-- )
				this.RemoveHelper( this[i], false );

			// Notify a clear instead of an add/remove.
			//
			if ( notify )
				this.NotifyPropChange( NavigationBarPropertyIds.CollectionCleared );
		}

		/// <summary>
		/// Handles property change notifications from subobjects in the data-bound value list.
		/// </summary>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			this.NotifyPropChange( NavigationBarPropertyIds.PreviousLocations, propChange );
		}
        
		internal void OnCollectionChanged()
		{
			// Wraps to 0 at int.MaxValue so the increment never overflows. PopulateValueList only
			// compares the version for equality.
			this.collectionVersion ++;

			// reset if we go over the max
			if ( this.collectionVersion == int.MaxValue )
				this.collectionVersion = 0;
		}

		internal void PopulateValueList( ValueList valueList, ref int previousLocationsCollectionVersion )
		{
			this.VerifyCollection();

			// The caller holds the version it last built from, and an equal version means the
			// value list is current.
			if ( null == valueList
				|| previousLocationsCollectionVersion == this.collectionVersion )
				return;

			// Update where the previous locations collection distributes its items
			// among the valuelist items
			//
			previousLocationsCollectionVersion = this.collectionVersion;

			ValueListItemsCollection items = valueList.ValueListItems;
			items.Clear();

			// prepare an appearance for use below
			AppearanceData appData = new AppearanceData();
			appData.ImageHAlign = Infragistics.Win.HAlign.Left;
			AppearancePropFlags propFlags = AppearancePropFlags.Image;
			
			Infragistics.Win.Misc.UltraWinNavigationBar.NavigationBarAppearanceManager appRes = this.navigationBar.AppearanceManager;

			for ( int i = 0; i < this.Count; i++ )
			{
				UltraNavigationBarLocation location = this[ i ];
				string path = location.GetFullPath( FullPathFormat.EditMode );
				// A location whose full path is empty is listed by its display text.
				path = path.Length > 0 ? path : location.DisplayTextResolved;

				// The value list item created will be used for the image.
				ValueListItem valueListItem = items.Add( location, path );

				// The image and flags are reset for each location. They are passed by ref and
				// would otherwise carry one location's image into the next.
				appData.Image = null;
				propFlags = AppearancePropFlags.Image;
				appRes.ResolveLocationAppearance(location, LocationElementKind.ListItem, ref appData, ref propFlags, LocationUIState.Normal);

				// Items without a resolved image keep their appearance untouched.
				if ( appData.Image != null )
				{
					AppearanceBase appearance = valueListItem.Appearance;
					appearance.Image = appData.Image;
					appearance.ImageHAlign = appData.ImageHAlign;
				}
			}
		}

		/// <summary>
		/// Clears the collection.
		/// </summary>
		protected override void OnDispose()
		{
			base.OnDispose();

			// Note: we are intentionally passing false into ClearHelper signifying that
			// NotifyPropChange should not be called. We are cleaning up into here, and
			// if we notify, at this point this control may already be disposed and
			// when the PropertyNotificationHelper gets info about this object's becoming
			// disposed it quits delegating it out to the ValueChangeListeners. Eg. the
			// grid would stay subscribed with the items owned by this object which would
			// cause a memory leak.
			this.ClearHelper( false );
		}
		#endregion //Methods

		#region Save/Load Layout Helpers

		private void SaveAsBinaryHelper( Stream stream )
		{
			// When the binary formatter is disabled, save and load do nothing. SaveAsBinary then
			// leaves an empty file, since FileMode.Create has already truncated it.
			if ( ! Utilities.VerifyBinaryFormatterEnabled(false) )
				return;

			PreviousLocationsStreamer streamer = new PreviousLocationsStreamer( this );
			System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter( null, new StreamingContext( StreamingContextStates.Persistence ) );
			formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;

			try
			{
				formatter.Serialize( stream, streamer );
			}
			catch( Exception e )
			{
				// wrap the actual exception in an application one for debugging purposes
				throw new ApplicationException( SR.GetString( "LE_V2_Exception_43"), e );
			}
		}

		private void LoadFromBinaryHelper( Stream stream )
		{
			if ( ! Utilities.VerifyBinaryFormatterEnabled(false) )
				return;

			System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;

			PreviousLocationsStreamer streamer = null;

			try
			{
				streamer = formatter.Deserialize( stream ) as PreviousLocationsStreamer;
			}
			catch( Exception e )
			{
				// wrap the actual exception in an application one for debugging purposes
				throw new ApplicationException( SR.GetString("LE_V2_Exception_42"), e );
			}

			if ( null != streamer )
			{
				this.InitializeFrom( streamer );
				this.VerifyCollectionSize();
			}
		}

		private void InitializeFrom( PreviousLocationsStreamer streamer )
		{
			// Loading replaces the contents rather than merging them, and the clear sends no
			// notice.
			this.ClearHelper( false );

			// Without a navigation bar the paths cannot be resolved, so the collection stays
			// empty.
			if ( null != this.navigationBar )
			{
				List<string> paths = streamer.FullPaths;

				if ( null != paths && paths.Count > 0 )
				{
					for ( int i = 0; i < paths.Count; i ++ )
					{
						string path = paths[ i ];
						UltraNavigationBarLocation location = this.navigationBar.FromFullPath( path );

						// Paths that no longer resolve are skipped.
						if ( null != location )
							this.AddHelper( location, false );
					}
				}

				// One ItemAdded for the whole load replaces the notices per item. None is sent
				// when nothing was loaded.
				if ( this.Count > 0 )
					this.NotifyPropChange( NavigationBarPropertyIds.ItemAdded );
			}
		}

		/// <summary>
		/// Saves the previous locations to the specified file using binary serialization.
		/// </summary>
		/// <param name="fileName">The file to save the previous locations to.</param>
		public void SaveAsBinary( string fileName )
		{
			FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write );

			try
			{
				this.SaveAsBinaryHelper( stream );
			}
			finally
			{
				stream.Close();
			}
		}

		/// <summary>
		/// Loads the previous locations from the specified file. Any previous locations are replaced by the locations in the specified file.
		/// </summary>
		/// <param name="fileName">The file used to load the previous locations.</param>
		public void LoadFromBinary( string fileName )
		{
			FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read );

			try
			{
				this.LoadFromBinaryHelper( stream );
			}
			finally
			{
				stream.Close();
			}
		}

		#endregion // Save/Load Layout Helpers

		/// <summary>
		/// Streams the collection as the EditMode full paths of its locations. Loading resolves
		/// them against the navigation bar anew rather than restoring location objects.
		/// </summary>
		[Serializable]
		internal class PreviousLocationsStreamer : ISerializable
		{
			private List<string> fullPaths;
			private int count;

			internal PreviousLocationsStreamer( NavigationBarPreviousLocationsCollection previousLocations )
			{
				if ( null == previousLocations )
					throw new ArgumentNullException( "previousLocations" );

				int count = previousLocations.Count;
				this.fullPaths = new List<string>( count );

				for ( int i = 0; i < count; i ++ )
				{
					UltraNavigationBarLocation location =  previousLocations[ i ];
					this.fullPaths.Add( location.GetFullPath( FullPathFormat.EditMode ) );
				}
				
				this.count = count;
			}

			protected PreviousLocationsStreamer( SerializationInfo info, StreamingContext context )
			{
				if ( this.fullPaths != null )
					this.fullPaths.Clear();

				SerializationInfoEnumerator enumerator = info.GetEnumerator();

				while ( enumerator.MoveNext() )
				{
					SerializationEntry entry = enumerator.Current;

					// Paths are appended in the order the entries are enumerated, and any entry
					// name starting with FullPath counts as one.
					if ( entry.Name.StartsWith("FullPath") )
					{
						if ( null == this.fullPaths )
							this.fullPaths = new List<string>( this.count );

						string path = Shared.Serialization.Utils.DeserializeProperty( entry, typeof(string), null ) as string;					

						if ( path != null )
							this.fullPaths.Add( path );
					}
					else
					{
						string key = entry.Name;

						switch ( key )
						{
							case "Count":
								this.count = Math.Max(this.count, (int)Shared.Serialization.Utils.DeserializeProperty( entry, typeof(int), this.count ) );
								break;
						}
					}
				}
			}

			[System.Security.Permissions.SecurityPermission(
				System.Security.Permissions.SecurityAction.Demand, Flags=System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
			void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
			{
				Shared.Serialization.Utils.SerializeProperty( info, "Count", this.count );

				for ( int i = 0; i < this.fullPaths.Count; i ++ )
				{
					string path = this.fullPaths[ i ];
						
					// Keys run FullPath_0, FullPath_1 and so on, which matches the prefix test in
					// the deserializing constructor.
					string key = string.Format( "FullPath_{0}", i );
					Shared.Serialization.Utils.SerializeProperty( info, key, path );
				}
			}

			internal List<string> FullPaths
			{
				get { return this.fullPaths; }
			}
		}
	}
}
