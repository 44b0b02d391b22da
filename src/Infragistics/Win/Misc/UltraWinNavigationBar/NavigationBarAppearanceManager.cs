using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// The parts of a location that are drawn with an appearance.
	/// </summary>
	public enum LocationElementKind
	{
		/// <summary>The location's item in a list, such as the list of previous locations.</summary>
		ListItem,
	}

	/// <summary>
	/// The states in which a location is drawn.
	/// </summary>
	public enum LocationUIState
	{
		/// <summary>The location is not hot-tracked or pressed.</summary>
		Normal,
	}
}

namespace Infragistics.Win.Misc.UltraWinNavigationBar
{
	/// <summary>
	/// Resolves the appearances of the locations of an <see cref="UltraNavigationBar"/>.
	/// </summary>
	internal class NavigationBarAppearanceManager
	{
		/// <summary>
		/// Resolves the requested values of the location's part from the location's appearance.
		/// </summary>
		internal void ResolveLocationAppearance( UltraNavigationBarLocation location, LocationElementKind elementKind,
			ref AppearanceData appearance, ref AppearancePropFlags requestedProps, LocationUIState state )
		{
			// When the location has no appearance, appearance and requestedProps are left as
			// passed in. Otherwise MergeData fills only the requested properties, so a later
			// resolver can supply what is still requested.
			if ( location.HasAppearance )
				location.Appearance.MergeData( ref appearance, ref requestedProps );
		}
	}
}
