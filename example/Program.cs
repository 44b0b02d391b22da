/*
 * Builds a navigation bar with a small tree of locations and records three previous locations. It
 * saves them to an XML file in the temp folder, loads them into a second bar built the same way,
 * and prints each loaded location's edit-mode path. It then shows a form whose zoom panel holds a
 * button at a zoom factor of 1.5. The exit code is 0 once the form closes, or 1 when a
 * LicenseException is raised while the form is being built or run.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Infragistics.Win.Misc;

namespace Infragistics.Win.Misc.Example
{
	internal static class Program
	{
		private static UltraNavigationBar CreateNavigationBar()
		{
			UltraNavigationBar navigationBar = new UltraNavigationBar();
			UltraNavigationBarLocation documents = navigationBar.RootLocation.Locations.Add( "documents", "Documents" );
			documents.Locations.Add( "reports", "Reports" );
			navigationBar.RootLocation.Locations.Add( "music", "Music" );
			return navigationBar;
		}

		/// <summary>
		/// Windows Forms controls need a single-threaded apartment on the thread that runs
		/// Application.Run.
		/// </summary>
		[STAThread]
		private static int Main()
		{
			// Record some visited locations, save them, and load them into a second bar.
			//
			string fileName = Path.Combine( Path.GetTempPath(), "PreviousLocations.xml" );

			UltraNavigationBar navigationBar = CreateNavigationBar();
			navigationBar.PreviousLocations.Add( "Documents\\Reports" );
			navigationBar.PreviousLocations.Add( "Music" );
			navigationBar.PreviousLocations.Insert( 0, navigationBar.FromFullPath( "Documents" ) );
			navigationBar.PreviousLocations.SaveAsXml( fileName );

			// The second bar is built by the same method, so it holds the same locations as the
			// first when the saved list is read into it.
			UltraNavigationBar loaded = CreateNavigationBar();
			loaded.PreviousLocations.LoadFromXml( fileName );

			foreach ( UltraNavigationBarLocation location in loaded.PreviousLocations )
				Console.WriteLine( location.GetFullPath( FullPathFormat.EditMode ) );

			// Zoom a button by one and a half.
			//
			try
			{
				Form form = new Form();
				UltraZoomPanel zoomPanel = new UltraZoomPanel();
				zoomPanel.Dock = DockStyle.Fill;

				Button button = new Button();
				button.Text = "Zoomed";
				button.Location = new Point( 20, 20 );
				zoomPanel.ClientArea.Controls.Add( button );

				zoomPanel.ZoomProperties.ZoomFactor = 1.5f;
				form.Controls.Add( zoomPanel );

				Application.Run( form );
				return 0;
			}
			catch ( LicenseException e )
			{
				Console.Error.WriteLine( e.Message );
				return 1;
			}
		}
	}
}
