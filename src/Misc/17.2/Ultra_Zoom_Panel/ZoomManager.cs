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
		private Dictionary<Control, KeyValuePair<Rectangle, float>> unzoomed = new Dictionary<Control, KeyValuePair<Rectangle, float>>();

		internal ZoomManager( IZoomProvider provider )
		{
			this.provider = provider;
		}

		internal void ZoomControl( Control control )
		{
			// The unzoomed bounds and font size of the control.
			//
			KeyValuePair<Rectangle, float> unzoomed;
			if ( !this.unzoomed.TryGetValue( control, out unzoomed ) )
			{
				unzoomed = new KeyValuePair<Rectangle, float>( control.Bounds, control.Font.Size );
				this.unzoomed.Add( control, unzoomed );
			}

			float zoomFactor = this.provider.ZoomFactor;
			Point offsets = this.provider.Offsets;
			Rectangle bounds = unzoomed.Key;

			control.Bounds = new Rectangle(
				Utilities.GetZoomedValue( bounds.X, zoomFactor, false ) - offsets.X,
				Utilities.GetZoomedValue( bounds.Y, zoomFactor, false ) - offsets.Y,
				Utilities.GetZoomedValue( bounds.Width, zoomFactor, false ),
				Utilities.GetZoomedValue( bounds.Height, zoomFactor, false ) );

			Font font = control.Font;
			control.Font = new Font( font.FontFamily, unzoomed.Value * zoomFactor, font.Style, font.Unit );
		}

		public void Dispose()
		{
			this.unzoomed.Clear();
		}
	}
}
