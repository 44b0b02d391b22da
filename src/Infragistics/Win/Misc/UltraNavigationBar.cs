using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.Misc.UltraWinNavigationBar;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// How <see cref="UltraNavigationBarLocation.GetFullPath"/> writes a path.
	/// </summary>
	public enum FullPathFormat
	{
		/// <summary>
		/// The display texts of the locations below the root, joined by the <see cref="UltraNavigationBar.PathSeparator"/>,
		/// as the path is edited; <see cref="UltraNavigationBar.FromFullPath"/> reads it back.
		/// </summary>
		EditMode,
	}

	/// <summary>
	/// The ids with which the navigation bar's objects report their changes.
	/// </summary>
	public enum NavigationBarPropertyIds
	{
		/// <summary>A location was added to a collection.</summary>
		ItemAdded,
		/// <summary>A location was removed from a collection.</summary>
		ItemRemoved,
		/// <summary>A collection was cleared.</summary>
		CollectionCleared,
		/// <summary>UltraNavigationBar.PreviousLocations</summary>
		PreviousLocations,
	}

	/// <summary>
	/// A navigation bar: a tree of <see cref="UltraNavigationBarLocation"/> objects under a root location,
	/// with the locations visited before in <see cref="PreviousLocations"/>.
	/// </summary>
	public class UltraNavigationBar : Control
	{
		#region Member Variables

		/// <summary>
		/// Shared by the whole tree; a locations collection bumps it on each Add and Remove under a
		/// location still attached to this bar.
		/// </summary>
		internal readonly NavigationBarVersionManager versionManager = new NavigationBarVersionManager();

		private UltraNavigationBarLocation rootLocation;
		private NavigationBarPreviousLocationsCollection previousLocations;
		private NavigationBarAppearanceManager appearanceManager;
		private int previousLocationsMaxItems = 10;
		/// <summary>
		/// A single backslash; GetFullPath joins with it and FromFullPath splits on it.
		/// </summary>
		private string pathSeparator = "\\";

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="UltraNavigationBar"/> with a root location.
		/// </summary>
		public UltraNavigationBar()
		{
			// The root has the key "Root" and no text, so it shows its key. It is the only
			// location given the bar directly; every other location reaches the bar through its
			// parents.
			this.rootLocation = new UltraNavigationBarLocation( "Root", null );
			this.rootLocation.InitNavigationBar( this );
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The location at the root of the tree.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public UltraNavigationBarLocation RootLocation
		{
			get { return this.rootLocation; }
		}

		/// <summary>
		/// The string that separates the locations of a path.
		/// </summary>
		public string PathSeparator
		{
			get { return this.pathSeparator; }
		}

		/// <summary>
		/// The locations visited before, most recent first.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public NavigationBarPreviousLocationsCollection PreviousLocations
		{
			get
			{
				// Created on first use; Dispose releases it only if it was created.
				if ( this.previousLocations == null )
					this.previousLocations = new NavigationBarPreviousLocationsCollection( this );

				return this.previousLocations;
			}
		}

		/// <summary>
		/// The most locations that <see cref="PreviousLocations"/> keeps; 0 or less keeps all.
		/// </summary>
		[DefaultValue( 10 )]
		public int PreviousLocationsMaxItems
		{
			get { return this.previousLocationsMaxItems; }
			set
			{
				if ( value == this.previousLocationsMaxItems )
					return;

				this.previousLocationsMaxItems = value;

				// Without a collection yet there is nothing to trim.
				if ( this.previousLocations != null )
					this.previousLocations.VerifyCollectionSize();
			}
		}

		internal NavigationBarAppearanceManager AppearanceManager
		{
			get
			{
				// Created on first use.
				if ( this.appearanceManager == null )
					this.appearanceManager = new NavigationBarAppearanceManager();

				return this.appearanceManager;
			}
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Returns the location that a path written by <see cref="UltraNavigationBarLocation.GetFullPath"/> names,
		/// or null if the bar holds no such location.
		/// </summary>
		/// <param name="fullPath">The display texts of the locations below the root, joined by the <see cref="PathSeparator"/>.</param>
		public UltraNavigationBarLocation FromFullPath( string fullPath )
		{
			// Null names no location; an empty path names the root itself.
			if ( fullPath == null )
				return null;

			UltraNavigationBarLocation location = this.rootLocation;

			if ( fullPath.Length == 0 )
				return location;

			// The separator is matched as a whole string. StringSplitOptions.None keeps empty
			// segments, so a doubled or trailing separator looks for a child whose resolved
			// display text is empty. Each segment takes the first child with that text. For
			// example "Docs\Work" goes from the root to its child "Docs", then to that one's child
			// "Work".
			foreach ( string text in fullPath.Split( new string[] { this.pathSeparator }, StringSplitOptions.None ) )
			{
				location = location.Locations.FromDisplayText( text );

				if ( location == null )
					return null;
			}

			return location;
		}

		/// <summary>
		/// Releases the previous locations.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the previous-locations collection is released here.
			if ( disposing && this.previousLocations != null )
			{
				this.previousLocations.Dispose();
				this.previousLocations = null;
			}

			base.Dispose( disposing );
		}

		#endregion // Methods
	}

	/// <summary>
	/// Counts the changes of the bar's tree of locations, so that the collections that hold its
	/// locations can tell when to check them again.
	/// </summary>
	internal class NavigationBarVersionManager
	{
		private int locationsCollectionVersion;

		internal int LocationsCollectionVersion
		{
			get { return this.locationsCollectionVersion; }
		}

		/// <summary>
		/// Called by a locations collection on each Add and Remove while its owner belongs to a
		/// bar.
		/// </summary>
		internal void OnLocationsCollectionChanged()
		{
			this.locationsCollectionVersion++;
		}
	}
}
