using System;
using System.Globalization;
using System.Resources;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// The assembly's localizable strings, from its strings resource.
	/// </summary>
	internal static class SR
	{
		/// <summary>
		/// Strings are looked up at each call in the current UI culture; a name with no resource
		/// gives null.
		/// </summary>
		private static readonly ResourceManager resources = new ResourceManager( "Infragistics.Win.Misc.strings", typeof( SR ).Assembly );

		internal static string GetString( string name )
		{
			return resources.GetString( name, CultureInfo.CurrentUICulture );
		}
	}
}
