/*
 * Tests a navigation bar's previous-locations list: adding by location or by edit-mode path,
 * inserting, removing, looking up by path, moving an entry that is already present, trimming to
 * PreviousLocationsMaxItems, rejecting foreign or unknown locations, dropping locations taken out
 * of the tree, change notifications, and XML and binary round trips. Each test builds its own bars
 * over the same small tree. The bars and the temporary file are held in fields so that Dispose,
 * which xUnit calls after each test, can release them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Infragistics.Shared;
using Infragistics.Win.Misc;
using Xunit;

namespace Infragistics.Win.Misc.Tests
{
	public class NavigationBarPreviousLocationsTests : IDisposable
	{
		/// <summary>
		/// Collects every bar that CreateBar makes so that Dispose can dispose them. xUnit creates
		/// a new instance of this class for each test, so this list covers only one test.
		/// </summary>
		private readonly List<UltraNavigationBar> bars = new List<UltraNavigationBar>();
		/// <summary>
		/// GetTempFileName creates an empty file, so the save tests write into a file that already
		/// exists.
		/// </summary>
		private readonly string file = Path.GetTempFileName();

		// Root
		//   Documents
		//     Work
		//   Music
		private UltraNavigationBar CreateBar()
		{
			UltraNavigationBar bar = new UltraNavigationBar();
			UltraNavigationBarLocation documents = bar.RootLocation.Locations.Add( "docs", "Documents" );
			// Work is given no text, and the expected paths show it as "work", its key, while its
			// parent appears as "Documents", its text.
			documents.Locations.Add( "work", null );
			bar.RootLocation.Locations.Add( "music", "Music" );
			this.bars.Add( bar );
			return bar;
		}

		/// <summary>
		/// Turns the list into edit-mode full paths so that order and contents can be compared in
		/// one assertion. The root appears as the empty string.
		/// </summary>
		private static List<string> Paths( NavigationBarPreviousLocationsCollection previousLocations )
		{
			List<string> paths = new List<string>();
			foreach ( UltraNavigationBarLocation location in previousLocations )
				paths.Add( location.GetFullPath( FullPathFormat.EditMode ) );
			return paths;
		}

		public void Dispose()
		{
			foreach ( UltraNavigationBar bar in this.bars )
				bar.Dispose();
			File.Delete( this.file );
		}

		[Fact]
		public void KeepsThePreviousLocations()
		{
			UltraNavigationBar bar = this.CreateBar();
			NavigationBarPreviousLocationsCollection previous = bar.PreviousLocations;
			UltraNavigationBarLocation music = bar.FromFullPath( "Music" );

			// Adding a location returns its index, which is 0 in an empty list. Adding a path
			// returns the location that the path resolved to.
			Assert.Equal( 0, previous.Add( music ) );
			UltraNavigationBarLocation work = previous.Add( "Documents\\work" );
			// Inserting at 0 shifts Music to index 1 and work to index 2, as the next assertions
			// check.
			previous.Insert( 0, bar.RootLocation );

			Assert.Equal( new[] { "", "Music", "Documents\\work" }, Paths( previous ) );
			Assert.Same( music, previous[1] );
			Assert.Same( work, previous["Documents\\work"] );

			// Removing Music and then the entry at index 0, the root, leaves only work.
			previous.Remove( music );
			previous.RemoveAt( 0 );
			Assert.Equal( new[] { "Documents\\work" }, Paths( previous ) );

			previous.Clear();
			Assert.Equal( 0, previous.Count );
		}

		[Fact]
		public void MovesALocationAlreadyThereAndTrimsToTheMaximum()
		{
			UltraNavigationBar bar = this.CreateBar();
			NavigationBarPreviousLocationsCollection previous = bar.PreviousLocations;
			// These three adds build the list [Music, Documents, Documents\work].
			previous.Add( "Music" );
			previous.Add( "Documents" );
			previous.Add( "Documents\\work" );

			// Inserting a location that is already listed moves it instead of duplicating it: work
			// goes from index 2 to index 0, and the count stays at three.
			previous.Insert( 0, bar.FromFullPath( "Documents\\work" ) );
			Assert.Equal( new[] { "Documents\\work", "Music", "Documents" }, Paths( previous ) );

			// Lowering the maximum trims the list at once from the end, which drops Documents.
			bar.PreviousLocationsMaxItems = 2;
			Assert.Equal( new[] { "Documents\\work", "Music" }, Paths( previous ) );

			// With the list full, inserting the root at 0 pushes the last entry, Music, out, so
			// the count stays at two.
			previous.Insert( 0, bar.RootLocation );
			Assert.Equal( new[] { "", "Documents\\work" }, Paths( previous ) );
		}

		[Fact]
		public void RefusesWhatIsNotALocationOfItsBar()
		{
			UltraNavigationBar bar = this.CreateBar();
			UltraNavigationBar other = this.CreateBar();
			NavigationBarPreviousLocationsCollection previous = bar.PreviousLocations;
			previous.Add( "Music" );

			Assert.Throws<ArgumentNullException>( () => previous.Add( (UltraNavigationBarLocation)null ) );
			// Assert.Throws checks the exact type, so a location from another bar and a path
			// missing from the tree must both throw Exception itself, not a subclass.
			Assert.Throws<Exception>( () => previous.Add( other.FromFullPath( "Music" ) ) );
			Assert.Throws<Exception>( () => previous.Add( "Videos" ) );
			// Documents is in the tree but not in the list, so the indexer throws here just as it
			// does for a path that is not in the tree at all.
			Assert.Throws<IndexOutOfRangeException>( () => previous["Documents"] );
			Assert.Throws<IndexOutOfRangeException>( () => previous["Videos"] );
			// None of the failed calls changed the list.
			Assert.Equal( new[] { "Music" }, Paths( previous ) );
		}

		[Fact]
		public void DropsALocationRemovedFromTheBar()
		{
			UltraNavigationBar bar = this.CreateBar();
			NavigationBarPreviousLocationsCollection previous = bar.PreviousLocations;
			UltraNavigationBarLocation documents = bar.FromFullPath( "Documents" );
			previous.Add( "Documents\\work" );
			previous.Add( "Music" );

			// Removing Documents from the tree detaches it from the bar, and its child work also
			// leaves the previous-locations list.
			bar.RootLocation.Locations.Remove( documents );

			Assert.Null( documents.NavigationBar );
			Assert.Equal( new[] { "Music" }, Paths( previous ) );
			Assert.Throws<IndexOutOfRangeException>( () => previous["Documents\\work"] );
		}

		[Fact]
		public void NotifiesItsChanges()
		{
			UltraNavigationBar bar = this.CreateBar();
			NavigationBarPreviousLocationsCollection previous = bar.PreviousLocations;
			List<object> ids = new List<object>();
			previous.SubObjectPropChanged += delegate( PropChangeInfo info ) { ids.Add( info.PropId ); };

			previous.Add( "Music" );
			previous.RemoveAt( 0 );
			previous.Add( "Music" );
			previous.Clear();

			// Each add and each single removal raises one notification, and Clear reports
			// CollectionCleared.
			Assert.Equal( new object[] { NavigationBarPropertyIds.ItemAdded, NavigationBarPropertyIds.ItemRemoved,
				NavigationBarPropertyIds.ItemAdded, NavigationBarPropertyIds.CollectionCleared }, ids );
		}

		[Fact]
		public void SavesAsXmlAndLoadsIntoAnotherBar()
		{
			this.SaveAndLoad( ( previous, fileName ) => previous.SaveAsXml( fileName ), ( previous, fileName ) => previous.LoadFromXml( fileName ) );
		}

		[Fact]
		public void SavesAsBinaryAndLoadsIntoAnotherBar()
		{
			this.SaveAndLoad( ( previous, fileName ) => previous.SaveAsBinary( fileName ), ( previous, fileName ) => previous.LoadFromBinary( fileName ) );
		}

		/// <summary>
		/// Saves one bar's list and loads the file into a second bar, which has its own instances
		/// of the same tree.
		/// </summary>
		private void SaveAndLoad( Action<NavigationBarPreviousLocationsCollection, string> save, Action<NavigationBarPreviousLocationsCollection, string> load )
		{
			UltraNavigationBar bar = this.CreateBar();
			bar.PreviousLocations.Add( "Documents\\work" );
			// The empty path names the root location.
			bar.PreviousLocations.Add( "" );
			bar.PreviousLocations.Add( "Music" );
			save( bar.PreviousLocations, this.file );

			UltraNavigationBar other = this.CreateBar();
			// The target list already holds Documents, and the assertion below shows that loading
			// replaces the list rather than appending to it.
			other.PreviousLocations.Add( "Documents" );
			load( other.PreviousLocations, this.file );
			Assert.Equal( new[] { "Documents\\work", "", "Music" }, Paths( other.PreviousLocations ) );
			// The loaded entries resolve to the target bar's own locations, so index 1 is the
			// other bar's root.
			Assert.Same( other.RootLocation, other.PreviousLocations[1] );

			other.RootLocation.Locations.Remove( other.FromFullPath( "Music" ) );
			// After Music is removed from the target tree, loading the same file skips that path
			// rather than throwing, and the remaining entries keep their order.
			load( other.PreviousLocations, this.file );
			Assert.Equal( new[] { "Documents\\work", "" }, Paths( other.PreviousLocations ) );
		}
	}
}
