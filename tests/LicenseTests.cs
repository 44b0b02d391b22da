/*
 * Expects both panels' constructors to throw LicenseException, so licence validation runs while
 * each panel is constructed.
 */
using System.ComponentModel;
using Infragistics.Win.Misc;
using Xunit;

namespace Infragistics.Win.Misc.Tests
{
	public class LicenseTests
	{
		[Fact]
		public void PanelsAreRefusedByTheLicenceProvider()
		{
			Assert.Throws<LicenseException>( () => new UltraPanel() );
			Assert.Throws<LicenseException>( () => new UltraZoomPanel() );
		}
	}
}
