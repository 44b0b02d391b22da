using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Win.Misc.CommonControls;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// UIElement used to render the main UltraPanel control.
	/// </summary>
	public class UltraPanelControlUIElement : AutoScrollControlUIElement
	{
        #region Member Variables

        private UltraPanel panel;
        /// <summary>
        /// Scrollbar visibility found by the previous positioning pass. It is used as the starting
        /// guess for the next pass and then overwritten.
        /// </summary>
        private bool wasShowingHorizontalScrollbarOnLastPosition;
        private bool wasShowingVerticalScrollbarOnLastPosition;

        #endregion //Member Variables

        #region Constructor
        
		/// <summary>
		/// Initializes a new <b>UltraPanelControlUIElement</b>.
		/// </summary>
		/// <param name="panel">The <see cref="UltraPanel"/> used to create this element.</param>
		public UltraPanelControlUIElement( UltraPanel panel ) : base( panel, panel )
		{
			if ( panel == null )
			{
				throw new ArgumentNullException("panel");
			}

			this.panel  = panel;
		}
		#endregion //Constructor	

		#region BorderStyle
		/// <summary>
		/// Returns the resolved <see cref="UIElementBorderStyle"/> for this element. Override this property to supply element specific style like Dialog or Solid.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get { return this.panel.BorderStyleResolved; } 
		}

		#endregion //BorderStyle	

		#region Base Class Overrides

		#region InitAppearance
		/// <summary>
		/// Initializes the <see cref="AppearanceData"/> and associated flags.
		/// </summary>
		/// <param name="appearance">AppearanceData object to be initialized.</param>
		/// <param name="requestedProps">Appearance properties flags.</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// Border colors are resolved by the panel and everything else by the base class. For
			// example, a request for BackColor and BorderColorOuter sends only BorderColorOuter to
			// the panel, and then the restored set, including BackColor, goes to the base.
			AppearancePropFlags remainingRequestedProps = requestedProps & ~(AppearancePropFlags.BorderColorInner |
				AppearancePropFlags.BorderColorInner2 | AppearancePropFlags.BorderColorOuter | AppearancePropFlags.BorderColorOuter2 );

			// Only let the panel resolve the border colors.
			//
			requestedProps &= (AppearancePropFlags.BorderColorInner | AppearancePropFlags.BorderColorInner2 | 
				AppearancePropFlags.BorderColorOuter | AppearancePropFlags.BorderColorOuter2 );

			this.panel.ResolveAppearance( ref appearance, ref requestedProps );

			// Add back the remaining requested properties.
			//
			requestedProps |= remainingRequestedProps;
			
			//Let the base class do the rest 
			//----------------------------------------
			base.InitAppearance( ref appearance, ref requestedProps );
		}

		#endregion //InitAppearance	

		#region PositionChildElements
		/// <summary>
		/// Positions the elements in the ChildElementsCollection.
		/// </summary>
		protected override void PositionChildElements()
		{
            // Rather than creating a new collection, just keep track of the old one and dispose
            // it later.
            //
            UIElementsCollection cachedChildElementsCollection = this.childElementsCollection;
            // The old collection stays alive until the finally block, so PositionScrollBars can
            // reuse its elements. Whatever remains in it is disposed afterwards.
            this.childElementsCollection = null;

			UltraPanelClientArea clientArea = this.panel.ClientArea;

			// compute the available space inside the borders
			Rectangle rectInsideBorders = this.RectInsideBorders;

			Control control = this.Control;

			// Use the scroll bar look that has been applied to the panel through
			// the ScrollBarLook property.
			// 
			// ----------------------------------------------------------------------------------
			ScrollBarLook look = this.panel.GetScrollBarLookIfAllocated( );

			int hscrollBarHeight = ScrollBarLook.GetHorizontalScrollBarHeightResolved( 
				control, look, this.panel.ComponentRole );
			int vscrollBarWidth = ScrollBarLook.GetVerticalScrollBarWidthResolved(
				control, look, this.panel.ComponentRole );
			// ----------------------------------------------------------------------------------

			if ( !this.panel.ShouldDisplayCustomScrollbars )
			{
				// set the client area size so re-calc the scrollable region
				clientArea.InternalSetSize( rectInsideBorders.Size );

				// dispose the elements of the custom scroll bars we no longer show
				//
				if ( cachedChildElementsCollection != null )
					cachedChildElementsCollection.DisposeElements();
			}
			else
			{
				// The previous value is saved and restored in finally, so an exception or a nested
				// positioning pass leaves the flag as it was.
				bool cachedPreventDirtyOfControlElement = this.panel.PreventDirtyOfControlElement;
				try
				{
					// We are about to call InternalSetLocation/InternalSetSize on the
					// client area. We don't want the control element to get dirtied in
					// response since we are in the middle of positioning its children.
					// 
					this.panel.PreventDirtyOfControlElement = true;

					// Adjust the size to anticipate the scroll bars.
					// 
					// ----------------------------------------------------------------------
					Size clientAreaSize = rectInsideBorders.Size;
					// Starting from the last known visibility means an unchanged layout needs only
					// one InternalSetSize.
					if ( wasShowingHorizontalScrollbarOnLastPosition )
						clientAreaSize.Height -= hscrollBarHeight;
					if ( wasShowingVerticalScrollbarOnLastPosition )
						clientAreaSize.Width -= vscrollBarWidth;

					// ----------------------------------------------------------------------

					// Since our size may be unreliable in some cases, we have to consider the case where
					// we need to keep adjusting the size of the client area and check the visibility of 
					// the scrollbars until it can settle it's visibility.
					//
					
					// Use scroll bar visibilities at the time of the last repositioning of child elements
					// so if scrollbar visibilities haven't changed, we won't have to set the client size
					// twice.
					// 
					// ----------------------------------------------------------------------
					bool isHorizontalScrollbarVisible = wasShowingHorizontalScrollbarOnLastPosition;
					bool isVerticalScrollbarVisible = wasShowingVerticalScrollbarOnLastPosition;
					// ----------------------------------------------------------------------

					bool hsBarVisible;
					bool vsBarVisible;

					// Each pass sets the size and reads back the visibility of both scrollbars.
					// Adding one bar shrinks the other dimension and can bring in the other bar.
					// For example, with 200x100 inside the borders, content 200x150 and bars 17
					// thick: the vertical bar appears, so width becomes 183; the horizontal bar
					// then appears, so height becomes 83; the third pass sees no change. The loop
					// ends only when neither visibility changes between passes.
					while( true )
					{
						clientArea.InternalSetSize( clientAreaSize );

						hsBarVisible = clientArea.IsHorizontalScrollbarVisible;
						vsBarVisible = clientArea.IsVerticalScrollbarVisible;

						// An auto scrolling zoom panel keeps a scrollbar that was shown before
						// only while its range exceeds the available space.
						//
						if ( clientArea.AutoScroll && this.Control is UltraZoomPanel )
						{
							// The test uses the full size inside the borders, without bars. A
							// previously shown bar is dropped once its Maximum fits in that size.
							if ( hsBarVisible && wasShowingHorizontalScrollbarOnLastPosition 
								&& clientArea.HorizontalScroll.Maximum < rectInsideBorders.Width )
								hsBarVisible = false;

							if ( vsBarVisible && wasShowingVerticalScrollbarOnLastPosition 
								&& clientArea.VerticalScroll.Maximum < rectInsideBorders.Height )
								vsBarVisible = false;
						}

						// compare to the current value
						//
						ScrollBarChangeType hScrollChange = GetChangeType(
							isHorizontalScrollbarVisible, hsBarVisible );

						ScrollBarChangeType vScrollChange = GetChangeType(
							isVerticalScrollbarVisible, vsBarVisible );

						if ( hScrollChange == ScrollBarChangeType.NoChange 
							&& vScrollChange == ScrollBarChangeType.NoChange )
						{
							break;
						}

						switch( hScrollChange )
						{
							case ScrollBarChangeType.AddScrollBar:
								
								clientAreaSize.Height -= hscrollBarHeight;
								break;
							case ScrollBarChangeType.RemoveScrollBar:
								
								clientAreaSize.Height += hscrollBarHeight;
								break;
						}

						switch( vScrollChange )
						{
							case ScrollBarChangeType.AddScrollBar:
								
								clientAreaSize.Width -= vscrollBarWidth;
								break;
							case ScrollBarChangeType.RemoveScrollBar:

								clientAreaSize.Width += vscrollBarWidth;
								break;
						}

						// cache the values
						//
						isHorizontalScrollbarVisible = hsBarVisible;
						isVerticalScrollbarVisible = vsBarVisible;
					}

					// Saved for the next pass and used now to lay out the scrollbars and shift the
					// client area.
					wasShowingHorizontalScrollbarOnLastPosition = hsBarVisible;
					wasShowingVerticalScrollbarOnLastPosition = vsBarVisible;

					// position the scrollbars
					//
					PositionScrollBars( clientArea, ref rectInsideBorders, 
						wasShowingVerticalScrollbarOnLastPosition, 
						wasShowingHorizontalScrollbarOnLastPosition, cachedChildElementsCollection );

					// set the client area location
					//
					clientArea.InternalSetLocation( rectInsideBorders.Location );
				}
				finally
				{
					this.panel.PreventDirtyOfControlElement = cachedPreventDirtyOfControlElement;

                    // dispose any elements we replaced
                    //
                    if (cachedChildElementsCollection != null)
                    {
                        for (int i = 0; i < cachedChildElementsCollection.Count; i++)
                        {
                            UIElement element = cachedChildElementsCollection[i];

                            if (element != null)
                                element.Dispose();
                        }
                    }
				}

			}
		}

		#endregion //PositionChildElements	
    
		#endregion 	// Base Class Overrides

        #region Private Instance Methods

        /// <summary>
        /// Maps previous and current visibility to the size adjustment needed: a bar appearing
        /// shrinks the client area, and a bar disappearing gives the space back.
        /// </summary>
        private static ScrollBarChangeType GetChangeType(bool wasScrollBarVisible, bool isScrollBarVisible)
        {
            if (wasScrollBarVisible == isScrollBarVisible)
                return ScrollBarChangeType.NoChange;

            if (!isScrollBarVisible)
                return ScrollBarChangeType.RemoveScrollBar;

            return ScrollBarChangeType.AddScrollBar;
        }

        #endregion //Private Instance Methods

        #region ScrollBarChangeType [enum]

        private enum ScrollBarChangeType
        {
            AddScrollBar,
            NoChange,
            RemoveScrollBar
        }

        #endregion //ScrollBarChangeType [enum]
    }

}
