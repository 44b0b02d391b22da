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
	/// Scales controls by the zoom factor of an <see cref="IZoomProvider"/>, from the unscrolled bounds and
	/// font size that each control had when the manager first saw it or last found it changed.
	/// </summary>
	internal class ZoomManager : IDisposable
	{
		private IZoomProvider provider;
		private Dictionary<Control, KeyValuePair<Rectangle, float>> unzoomed = new Dictionary<Control, KeyValuePair<Rectangle, float>>();
		private Dictionary<Control, KeyValuePair<Rectangle, float>> zoomed = new Dictionary<Control, KeyValuePair<Rectangle, float>>();

		internal ZoomManager( IZoomProvider provider )
		{
			this.provider = provider;
		}

		internal void ZoomControl( Control control )
		{
			float zoomFactor = this.provider.ZoomFactor;
			Point offsets = this.provider.Offsets;

			// When the control's bounds, without the scroll, or its font size are no longer the ones the
			// manager last gave it, its current ones become its unzoomed ones.
			//
			Rectangle current = control.Bounds;
			// Adding the offsets undoes the scroll that was subtracted when the bounds were last
			// set. This keeps the bounds compared and stored below independent of the current
			// scroll position.
			current.Offset( offsets );

			KeyValuePair<Rectangle, float> zoomed;
			if ( !this.zoomed.TryGetValue( control, out zoomed ) || zoomed.Key != current || zoomed.Value != control.Font.Size )
				this.unzoomed[ control ] = new KeyValuePair<Rectangle, float>( current, control.Font.Size );

			KeyValuePair<Rectangle, float> unzoomed = this.unzoomed[ control ];
			Rectangle bounds = unzoomed.Key;

			// Scaling always starts from the stored unzoomed bounds rather than the current ones,
			// so zooming in and back out does not compound rounding.
			control.Bounds = new Rectangle(
				Utilities.GetZoomedValue( bounds.X, zoomFactor, false ) - offsets.X,
				Utilities.GetZoomedValue( bounds.Y, zoomFactor, false ) - offsets.Y,
				Utilities.GetZoomedValue( bounds.Width, zoomFactor, false ),
				Utilities.GetZoomedValue( bounds.Height, zoomFactor, false ) );

			Font font = control.Font;
			// The size is scaled in the font's own unit: an unzoomed size of 8 at a factor of 1.5
			// gives 12.
			control.Font = new Font( font.FontFamily, unzoomed.Value * zoomFactor, font.Style, font.Unit );

			// This records what the control actually kept, not what was asked for, so the next
			// call compares against the values the control really holds.
			current = control.Bounds;
			current.Offset( offsets );
			this.zoomed[ control ] = new KeyValuePair<Rectangle, float>( current, control.Font.Size );
		}

		/// <summary>
		/// Only the records are dropped; the controls keep their zoomed bounds and fonts. Until
		/// then both maps hold every control they have seen.
		/// </summary>
		public void Dispose()
		{
			this.unzoomed.Clear();
			this.zoomed.Clear();
		}
	}
}
