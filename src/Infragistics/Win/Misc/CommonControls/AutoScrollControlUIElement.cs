using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.Misc.CommonControls
{
	/// <summary>
	/// The element of an <see cref="IAutoScrollControl"/>: it draws the scroll bars of the control's
	/// <see cref="AutoScrollContainerPanel"/> beside the panel.
	/// </summary>
	public class AutoScrollControlUIElement : ControlUIElementBase
	{
		private IAutoScrollControl owner;

		/// <summary>
		/// Initializes a new <b>AutoScrollControlUIElement</b>.
		/// </summary>
		/// <param name="control">The control the element covers.</param>
		/// <param name="owner">The control that hosts the container panel.</param>
		public AutoScrollControlUIElement( Control control, IAutoScrollControl owner )
			: base( control, owner.Control )
		{
			this.owner = owner;
		}

		/// <summary>
		/// Places the scroll bars beside the client area, whose size has been set to leave room for the
		/// visible ones, and narrows <paramref name="rectInsideBorders"/> to the client area's bounds.
		/// Scroll bar elements in <paramref name="cachedChildElementsCollection"/> are reused and taken out of it.
		/// </summary>
		protected void PositionScrollBars( AutoScrollContainerPanel clientArea, ref Rectangle rectInsideBorders,
			bool showVerticalScrollbar, bool showHorizontalScrollbar, UIElementsCollection cachedChildElementsCollection )
		{
			// The client rectangle starts at the top left inside the borders and takes the panel's
			// size. Only its X moves, for a vertical bar on the left.
			Rectangle clientRect = new Rectangle( rectInsideBorders.Location, clientArea.Size );
			bool rightToLeft = this.owner.RightToLeft == RightToLeft.Yes;

			if ( showVerticalScrollbar )
			{
				// The bar takes the room the panel leaves beside it. For example, 200 pixels
				// inside the borders and a 183-pixel panel give a bar 17 wide.
				int width = rectInsideBorders.Width - clientArea.Width;
				ScrollBarInfo scrollInfo = clientArea.GetVerticalScrollbarInfo();

				VerticalScrollBarUIElement element = (VerticalScrollBarUIElement)ExtractElement( cachedChildElementsCollection, typeof( VerticalScrollBarUIElement ) );
				if ( element == null )
					element = new VerticalScrollBarUIElement( this, scrollInfo );
				else
					element.Initialize( scrollInfo );

				// With right-to-left the bar sits on the left, so the client area shifts right by
				// the bar's width.
				if ( rightToLeft )
					clientRect.X += width;

				// The bar is as tall as the panel, which leaves the corner beside the horizontal
				// bar empty.
				element.Rect = new Rectangle( rightToLeft ? rectInsideBorders.X : rectInsideBorders.Right - width,
					rectInsideBorders.Y, width, clientArea.Height );
				this.AddScrollBar( element );
			}

			// The vertical bar is handled first, so the horizontal bar below starts at the already
			// shifted client X.
			if ( showHorizontalScrollbar )
			{
				int height = rectInsideBorders.Height - clientArea.Height;
				ScrollBarInfo scrollInfo = clientArea.GetHorizontalScrollbarInfo();

				HorizontalScrollBarUIElement element = (HorizontalScrollBarUIElement)ExtractElement( cachedChildElementsCollection, typeof( HorizontalScrollBarUIElement ) );
				if ( element == null )
					element = new HorizontalScrollBarUIElement( this, scrollInfo );
				else
					element.Initialize( scrollInfo );

				element.Rect = new Rectangle( clientRect.X, rectInsideBorders.Bottom - height, clientArea.Width, height );
				this.AddScrollBar( element );
			}

			rectInsideBorders = clientRect;
		}

		private void AddScrollBar( UIElement element )
		{
			// The thumb follows the scroll value, which may have changed since the element was positioned.
			//
			element.DirtyChildElements();

			if ( this.childElementsCollection == null )
				this.childElementsCollection = new UIElementsCollection();

			this.childElementsCollection.Add( element );
		}

		/// <summary>
		/// Takes the first element of exactly the given type, not a subtype, and nulls its slot so
		/// it cannot be reused twice. Returns null for a null collection or when nothing matches.
		/// </summary>
		private static UIElement ExtractElement( UIElementsCollection elements, Type type )
		{
			if ( elements == null )
				return null;

			for ( int i = 0; i < elements.Count; i++ )
			{
				UIElement element = elements[i];

				if ( element != null && element.GetType() == type )
				{
					elements[i] = null;
					return element;
				}
			}

			return null;
		}
	}
}
