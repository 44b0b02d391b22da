using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Provides the zoom factor and scroll offsets by which a <see cref="ZoomManager"/> places controls.
	/// </summary>
	public interface IZoomProvider
	{
		/// <summary>The factor by which the controls are scaled.</summary>
		float ZoomFactor { get; }

		/// <summary>The scroll offsets taken from the scaled locations.</summary>
		Point Offsets { get; }
	}

	/// <summary>
	/// Scales controls by the zoom factor of an <see cref="IZoomProvider"/>, always from the bounds and
	/// font size that each control had when the manager first saw it.
	/// </summary>
	internal class ZoomManager : IDisposable
	{
		private IZoomProvider provider;
		private Dictionary<Control, Rectangle> unzoomedBounds = new Dictionary<Control, Rectangle>();
		private Dictionary<Control, float> unzoomedFontSizes = new Dictionary<Control, float>();

		internal ZoomManager( IZoomProvider provider )
		{
			this.provider = provider;
		}

		internal void ZoomControl( Control control )
		{
			if ( !this.unzoomedBounds.ContainsKey( control ) )
			{
				this.unzoomedBounds.Add( control, control.Bounds );
				this.unzoomedFontSizes.Add( control, control.Font.Size );
			}

			float zoomFactor = this.provider.ZoomFactor;
			Point offsets = this.provider.Offsets;
			Rectangle bounds = this.unzoomedBounds[control];

			control.Bounds = new Rectangle(
				Utilities.GetZoomedValue( bounds.X, zoomFactor, false ) - offsets.X,
				Utilities.GetZoomedValue( bounds.Y, zoomFactor, false ) - offsets.Y,
				Utilities.GetZoomedValue( bounds.Width, zoomFactor, false ),
				Utilities.GetZoomedValue( bounds.Height, zoomFactor, false ) );

			Font font = control.Font;
			control.Font = new Font( font.FontFamily, this.unzoomedFontSizes[control] * zoomFactor, font.Style, font.Unit );
		}

		public void Dispose()
		{
			this.unzoomedBounds.Clear();
			this.unzoomedFontSizes.Clear();
		}
	}
}
