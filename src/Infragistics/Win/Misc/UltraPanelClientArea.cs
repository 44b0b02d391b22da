using System;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.Misc
{
    /// <summary>
    ///  The client area container for an <see cref="UltraPanel"/>.
    /// </summary>
    [Designer("Infragistics.Win.Misc.Design.UltraPanelClientAreaDesigner, Infragistics4.Win.v25.2.Design, Version=25.2.20252.41, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(IDesigner))]
    [ToolboxItem(false)]
    public class UltraPanelClientArea : Infragistics.Win.Misc.CommonControls.AutoScrollContainerPanel, IUltraControlElement
    {
		#region Member Variables

        /// <summary>
        /// Created on first read of ControlUIElement and released in Dispose. Null means it has not
        /// been created yet or has already been disposed.
        /// </summary>
        private UltraPanelClientAreaUIElement controlElement;
		
        #endregion Member Variables

        #region Constructor

        internal UltraPanelClientArea( UltraPanel panel )
            : base(panel)
        {
        }

        #endregion Constructor

        #region Base Class Overrides

        #region DirtyOwnerElement

        /// <summary>
        /// The owner panel's control element positions this area's contents, so dirtying goes to
        /// that element's children rather than to this control's own element.
        /// </summary>
        internal override void DirtyOwnerElement()
        {
            this.OwnerPanel.ControlUIElementInternal.DirtyChildElements();
        }

        #endregion DirtyOwnerElement

        #region Dispose

        /// <summary>
        /// Releases the unmanaged resources used by the UltraPanel and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
			// The element is released only on explicit disposal. Clearing the field means a later
			// read of ControlUIElement builds a new element instead of returning the disposed one.
			if ( disposing )
			{
                if ( this.controlElement != null )
                {
                    this.controlElement.Dispose();
                    this.controlElement = null;
                }
			}

			base.Dispose(disposing);
		}

        #endregion Dispose

        #region ExceptionClassName

        internal override string ExceptionClassName
        {
            get { return typeof(UltraPanelClientArea).Name; }
        }

        #endregion ExceptionClassName

        #region On__ Methods

		/// <summary>
		/// Provides a hook for handling the Click event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClick(EventArgs e)
		{
			// The base handler runs first, so this control's own Click subscribers are raised
			// before the owner panel is told. The other forwarded events below keep the same
			// order.
			base.OnClick(e);

			this.OwnerPanel.OnClickClient( e );
		}

		/// <summary>
		/// Provides a hook for handling the DoubleClick event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);

			this.OwnerPanel.OnDoubleClickClient( e );
		}

		/// <summary>
		/// Provides a hook for handling the MouseClick event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseClick( MouseEventArgs e )
		{
			base.OnMouseClick( e );

			this.OwnerPanel.OnMouseClickClient( e );
		}

		/// <summary>
		/// Provides a hook for handling the MouseDoubleClick event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseDoubleClick( MouseEventArgs e )
		{
			base.OnMouseDoubleClick( e );

			this.OwnerPanel.OnMouseDoubleClickClient( e );
		}

		/// <summary>
		/// Provides a hook for handling the MouseDown event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseDown( MouseEventArgs e )
		{
			base.OnMouseDown( e );

			this.OwnerPanel.OnMouseDownClient( e );
		}

		/// <summary>
		/// Provides a hook for handling the MouseEnter event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseEnter( EventArgs e )
		{
			base.OnMouseEnter( e );

			this.OwnerPanel.OnMouseEnterClient( e );
		}

		/// <summary>
		/// Provides a hook for handling the MouseHover event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseHover( EventArgs e )
		{
			base.OnMouseHover( e );

			this.OwnerPanel.OnMouseHoverClient( e );
		}

		/// <summary>
		/// Provides a hook for handling the MouseLeave event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseLeave( EventArgs e )
		{
			base.OnMouseLeave( e );

			this.OwnerPanel.OnMouseLeaveClient( e );
		}

		/// <summary>
		/// Provides a hook for handling the MouseMove event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseMove( MouseEventArgs e )
		{
			base.OnMouseMove( e );

			this.OwnerPanel.OnMouseMoveClient( e );
		}

		/// <summary>
		/// Provides a hook for handling the MouseUp event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseUp( MouseEventArgs e )
		{
			base.OnMouseUp( e );

			this.OwnerPanel.OnMouseUpClient( e );
		}

		/// <summary>
		/// Provides a hook for handling the Paint event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint( PaintEventArgs e )
		{
			// Typically the child ui elements are verified when the element is to be 
			// drawn (when the WM_PAINT message is handled). This causes delay in syncing 
			// the child elements' rects up with the autoscrolling being done by the 
			// code in the AutoScrollContainerPanel class. To avoid this, call 
			// VerifyChildElements directly here.
			//
			// Only do this when the client area has the same size as the owner panel,
			// and force the verification so the element rects are brought up to date.
			//
			if ( this.Size == this.OwnerPanel.Size )
            {
                this.OwnerPanel.ControlUIElementInternal.VerifyChildElements(true);
            }

            // ----------------------------------------------------------------------------------
            this.ControlUIElement.Draw( 
                e.Graphics, 
                e.ClipRectangle, 
                !this.GetStyle(ControlStyles.OptimizedDoubleBuffer),
                this.OwnerPanel.AlphaBlendMode );
            // ----------------------------------------------------------------------------------
			base.OnPaint( e );

			// The panel's client paint notification comes last, so its handlers draw on top of the
			// element and of the base painting.
			this.OwnerPanel.OnPaintClient( e );
		}

        // Overrode the OnScroll method. When end-user manipulates the scroll bar using the
        // mouse, this method is raised. Call the OnScroll method on the panel using the original
        // ScrollEventArgs.
        //
		/// <summary>
		/// Fires the Scroll event.
		/// </summary>
		/// <param name="se"></param>
		protected override void OnScroll(ScrollEventArgs se)
		{
			// The panel is notified first, and the base handler then raises this control's own
			// Scroll event. Both receive the same ScrollEventArgs instance.
			this.OwnerPanel.OnScroll( se );

			base.OnScroll(se);
		}

		/// <summary>
		/// Provides a hook for handling the MouseWheel event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			// When the panel prevents wheel scrolling, only the base handler (which scrolls the
			// content) is skipped. The owner panel still receives the wheel event in either case.
			if ( !this.OwnerPanel.PreventScrollingWithMouseWheel )
				base.OnMouseWheel(e);

			this.OwnerPanel.OnMouseWheelClient( e );
        }
		
		#endregion On Methods

		#endregion	// Base Class Overrides
		
		#region Internal

        #region PanelName

        internal override string PanelName
        {
            get { return UltraPanel.ClientAreaPanelName; }
        }

        #endregion PanelName

        #region ScrollToControl

        /// <summary>
        /// Overridden. This method is called everytime a control 
        /// within us is activated.
        /// </summary>
        /// <param name="activeControl">The control that is being activated</param>	
        protected override System.Drawing.Point ScrollToControl( Control activeControl )
        {
            // Scrolling an activated control into view is decided by the owner panel.
            // InternalScrollToControl gives the panel the base behaviour without re-entering this
            // override.
            return this.OwnerPanel.ScrollToControl( activeControl );
        }

        #endregion ScrollToControl

        #region IUltraControlElement Members

        ControlUIElementBase IUltraControlElement.MainUIElement
        {
            get { return this.ControlUIElement; }
        }

        #endregion // IUltraControlElement Members

        #region DirtyControlElement

        /// <summary>
        /// Unlike ControlUIElement, this never creates the element. If the element has not been
        /// created yet, there is nothing to dirty.
        /// </summary>
        internal void DirtyControlElement()
        {
            if ( null == this.controlElement )
                return;

            this.controlElement.DirtyChildElements( );
        }

        #endregion // DirtyControlElement

        #region InternalScrollToControl

        /// <summary>
        /// Calls the container's implementation directly. Calling ScrollToControl here would go
        /// back to the owner panel.
        /// </summary>
        internal Point InternalScrollToControl( Control activeControl )
        {
            return base.ScrollToControl( activeControl );
        }

        #endregion // InternalScrollToControl

        #region OnPaintInternal

        /// <summary>
        /// Exposes the protected OnPaint to callers in this assembly. It performs the full sequence
        /// above, including the panel's client paint notification.
        /// </summary>
        internal void OnPaintInternal( PaintEventArgs e )
        {
            this.OnPaint( e );
        }

        #endregion // OnPaintInternal

        #region ControlUIElement

        /// <summary>
        /// Created on first access, so this getter never returns null. OnPaint and
        /// IUltraControlElement.MainUIElement both depend on this.
        /// </summary>
        internal UltraPanelClientAreaUIElement ControlUIElement
        {
            get
            {
                if ( null == this.controlElement )
                {
                    this.controlElement = new UltraPanelClientAreaUIElement( this );
                }

                return this.controlElement;
            }
        }

        #endregion ControlUIElement

        #region OwnerPanel

        /// <summary>
        /// The cast requires the owner's control to be an UltraPanel; any other control throws
        /// InvalidCastException.
        /// </summary>
        internal UltraPanel OwnerPanel
        {
            get { return (UltraPanel)this.Owner.Control; }
        }

        #endregion // OwnerPanel

        #region AdjustFormScrollbarsSuspended

        private bool adjustFormScrollbarsSuspended = false;

        /// <summary>
        /// Suspends and resumes the AdjustFormScrollbars logic. When the suspension ends,
        /// the scrollbars are adjusted again.
        /// </summary>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        internal bool AdjustFormScrollbarsSuspended 
        {
            get { return this.adjustFormScrollbarsSuspended; }
            set
            {
                // Only a real change of the flag has an effect. Going from suspended to not
                // suspended runs AdjustFormScrollbars(true) once, so changes made during the
                // suspension are applied. Setting the same value again does nothing.
                if ( this.adjustFormScrollbarsSuspended != value )
                {
                    this.adjustFormScrollbarsSuspended = value;

                    if ( false == this.adjustFormScrollbarsSuspended )
                        this.AdjustFormScrollbars( true );
				}
			}
        }

        #endregion // AdjustFormScrollbarsSuspended

        #endregion	// Internal
    }

    /// <summary>
    /// Routes scrollbar adjustment, create parameters, scroll info, scroll-to-control and window
    /// messages through AutoScrollContainerPanelUnsafeHelper. The helper reaches the inherited
    /// behaviour through the IAutoScrollContainerPanelUnsafe members at the end of this class.
    /// </summary>
    internal class UltraPanelClientAreaUnsafe
        : UltraPanelClientArea, CommonControls.IAutoScrollContainerPanelUnsafe
    {
        private CommonControls.AutoScrollContainerPanelUnsafeHelper unsafeHelper;

        internal UltraPanelClientAreaUnsafe( UltraPanel panel )
            : base( panel )
        {
        }

        /// <summary>
        /// While AdjustFormScrollbarsSuspended is set, the call is dropped rather than queued.
        /// Clearing the flag makes one catch-up call.
        /// </summary>
        protected override void AdjustFormScrollbars( bool enable )
        {
            if ( this.AdjustFormScrollbarsSuspended )
                return;

            this.UnsafeHelper.AdjustFormScrollbars( enable );
        }

        protected override CreateParams CreateParams
        {
            get
            {
                // The helper adjusts the CreateParams produced by the base class before it is
                // returned, so the helper's changes are layered on the base values on every read.
                CreateParams createParams = base.CreateParams;
                this.UnsafeHelper.UpdateCreateParams( createParams );
                return createParams;
            }
        }

        internal override void InitializeScrollInfo( bool vertical, ScrollBarInfo scrollBarInfo )
        {
            this.UnsafeHelper.InitializeScrollInfo( vertical, scrollBarInfo );
        }

        internal override bool IsFullTrust
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// This replaces UltraPanelClientArea.ScrollToControl, so this method itself does not
        /// forward to the owner panel; the helper decides what happens.
        /// </summary>
        protected override Point ScrollToControl( Control activeControl )
        {
            return this.UnsafeHelper.ScrollToControl( activeControl );
        }

        internal override void UpdateScrollInfo
            ( ScrollEventArgs e, bool vertical, ScrollBarInfo scrollBarInfo )
        {
            this.UnsafeHelper.UpdateScrollInfo( e, vertical, scrollBarInfo );
        }

        protected override void WndProc( ref Message m )
        {
            // Every message goes to the helper first. Within this class, default processing
            // happens only when the helper calls InternalWndProc.
            this.UnsafeHelper.WndProc( ref m );
        }

        CommonControls.AutoScrollContainerPanelUnsafeHelper UnsafeHelper
        {
            get
            {
                // Created on first use. This instance is passed both as the control and as the
                // IAutoScrollContainerPanelUnsafe callback target.
                if ( this.unsafeHelper == null )
                    this.unsafeHelper = new CommonControls.AutoScrollContainerPanelUnsafeHelper( this, this );

                return this.unsafeHelper;
            }
        }

        #region IAutoScrollContainerPanelUnsafe Members

        /// <summary>
        /// These members call the inherited implementations rather than the overrides above.
        /// Calling the virtual methods instead would route straight back into the helper.
        /// </summary>
        void CommonControls.IAutoScrollContainerPanelUnsafe.InternalAdjustFormScrollbars( bool enable )
        {
            base.AdjustFormScrollbars( enable );
        }

        Point CommonControls.IAutoScrollContainerPanelUnsafe.InternalScrollToControl( Control activeControl )
        {
            // Here base is UltraPanelClientArea.ScrollToControl, so this path still goes through
            // the owner panel.
            return base.ScrollToControl( activeControl );
        }

        void CommonControls.IAutoScrollContainerPanelUnsafe.InternalWndProc( ref Message m )
        {
            base.WndProc( ref m );
        }

        #endregion  // IAutoScrollContainerPanelUnsafe Members
    }

    #region UltraPanelClientAreaUIElement Class
    
    /// <summary>
    /// Panel client area UI element.
    /// </summary>
    public class UltraPanelClientAreaUIElement : ControlUIElementBase
    {
        #region Variables

        UltraPanelClientArea clientArea;

        #endregion	// Variables

        #region Constructor

        /// <summary>
        /// Constructor. Initializes a new instance of the UltraPanelClientAreaUIElement class.
        /// </summary>
        /// <param name="clientArea">Panel client area that whose element to create.</param>
        public UltraPanelClientAreaUIElement( UltraPanelClientArea clientArea ) 
            : base( clientArea, clientArea.OwnerPanel )
        {
            this.clientArea = clientArea;
        }

        #endregion	// Constructor

        #region Base Class Overrides

        #region DrawBackColor

        /// <summary>
        /// Draws the <see cref="P:Infragistics.Win.UIElement.BackColor"/>.
        /// </summary>
        /// <param name="drawParams">The draw parameters.</param>
        /// <remarks>
        /// <p class="body">This method is called by infragistics during the draw process. If an element requires customized 
        /// drawing of it's background color, this method should be overridden. For example, if a UIElement has a gradient
        /// <see cref="P:Infragistics.Win.UIElement.BackColor"/>, it can override this method to provide customized drawing code. If an 
        /// element needs to supply customized <see cref="P:Infragistics.Win.UIElement.BackColor"/> drawing for just one element state such
        /// as disabled, this method should call the base DrawBackColor method if the draw parameters state flags do not 
        /// indicate the desired state.</p>
        /// <p class="body"><see cref="P:Infragistics.Win.UIElement.BackColor"/> drawing can be disabled via the <see cref="P:Infragistics.Win.UIDrawParameters.DrawBackground"/> value on the
        /// <see cref="UIElementDrawParams"/> structure. The value is set before calling the element's <b>DrawOverride</b> method.
        /// If DrawBackground is false, the element does not need to check to see if it's <see cref="P:Infragistics.Win.UIElement.BackColor"/> should be
        /// drawn as Infragistics code will take care of that check. Override DrawBackColor to provide customized <see cref="P:Infragistics.Win.UIElement.BackColor"/> 
        /// drawing code. Element developers are expected to provide their own background color drawing code unless their element does not have a 
        /// <see cref="P:Infragistics.Win.UIElement.BackColor"/>. Infragistics provides extensive color drawing logic in this element but it is up to element developers to
        /// determine the proper time to call each drawing method.
        /// </p>
		/// </remarks>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
            // Only use a custom style when we are drawing an element aligned gradient,
            // which is drawn over the display rectangle of the client area.
            //
            if (drawParams.AppearanceData.BackGradientAlignment == GradientAlignment.Element)
            {
                // Element-aligned gradients are drawn over the client area's DisplayRectangle,
                // which spans the scrollable content rather than only the visible part, so the
                // gradient follows the content as it scrolls.
                drawParams.DrawBackColor(
                    ref drawParams.AppearanceData,
                    this.clientArea.DisplayRectangle,
                    drawParams.InvalidRect,
                                   this.Enabled );

                return;
            }

			base.DrawBackColor( ref drawParams );
		}
		#endregion DrawBackColor

		#region DrawImageBackground

        /// <summary>
        /// Draws the <see cref="P:Infragistics.Win.UIElement.ImageBackground"/>.
        /// </summary>
        /// <param name="drawParams">The draw parameters.</param>
        /// <remarks>
        /// <p class="body">
        /// This method is called by infragistics during the draw process. If an element requires customized 
        /// drawing of it's Image Background, this method should be overridden. For example, if a UIElement has an 
        /// <see cref="P:Infragistics.Win.UIElement.ImageBackground"/> with non standard alignment options, it can override this method to provide customized 
        /// drawing code. If an element needs to supply custom <see cref="P:Infragistics.Win.UIElement.ImageBackground"/> drawing for just one element 
        /// state such as disabled, this method should call the base DrawImageBackground method if the draw parameters 
        /// state flags do not indicate the desired state.
        /// </p>
        /// <p class="body"><see cref="P:Infragistics.Win.UIElement.ImageBackground"/> image drawing can be disabled via the <see cref="P:Infragistics.Win.UIDrawParameters.DrawImage"/> value on the
        /// <see cref="UIElementDrawParams"/> structure. The value is set before calling the element's <b>DrawOverride</b> method.
        /// If DrawImage is false, the element does not need to check to see if it's <see cref="P:Infragistics.Win.UIElement.ImageBackground"/> should be
        /// drawn because Infragistics code will take care of that check. Override DrawImageBackground to provide customized 
        /// <see cref="P:Infragistics.Win.UIElement.ImageBackground"/> image drawing code. Element developers should provide logic for drawing backcolor unless 
        /// their element does not support a <see cref="P:Infragistics.Win.UIElement.BackColor"/>. Infragistics provides extensive color drawing logic in this element 
        /// but it is up to element developers to determine the proper time to call each drawing method.
        /// </p>
		/// </remarks>
		protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
		{
            // Only use a custom style when the image background is element aligned,
            // in which case it is drawn over the display rectangle of the client area.
            //
            if (drawParams.AppearanceData.ImageBackgroundOrigin == ImageBackgroundOrigin.Element)
            {
                // An element-aligned background image uses the same DisplayRectangle as the back
                // color, so image and gradient stay aligned while scrolling.
                drawParams.DrawImageBackground(
                    ref drawParams.AppearanceData,
                    this.clientArea.DisplayRectangle,
                    drawParams.InvalidRect,
                                         this.Enabled );

                return;
            }

			base.DrawImageBackground( ref drawParams );
		}		

		#endregion DrawImageBackground

        #region InitAppearance

        /// <summary>
        /// Overriden. Initializes the AppearanceData and associated flags.
		/// </summary>
		/// <param name="appearance">AppearanceData object to be initialized.</param>
		/// <param name="requestedProps">Appearance properties flags.</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
			// Resolve the appearance through the owner panel.
			this.clientArea.OwnerPanel.ResolveAppearance( ref appearance, ref requestedProps );

            // The owner panel is asked first for the requested properties, and the base
            // implementation runs afterwards with the same flags.
            base.InitAppearance( ref appearance, ref requestedProps );
        }
        #endregion //InitAppearance
        
        #region UIRole

        /// <summary>
        /// Gets the <see cref="UIRole"/> for this UIElement. UIRole provides resolution of an <see cref="AppearanceData"/> structure 
        /// based on the parent control plus the specific element within the control that corresponds 
        /// to this Role. Returning UIRoles other than the default one lets UIElements change their appearance 
        /// relative to other elements in the same parent control.
        /// </summary>
        public override AppStyling.UIRole UIRole
        {
            // Using the panel's main role gives the client area the same app-styling resolution as
            // the panel itself.
            get { return this.clientArea.OwnerPanel.MainRole; }
        }

        #endregion UIRole

        #region PositionChildElements
        /// <summary>
        /// Overload of virtual method in <see cref="UIElement"/>.
        /// </summary>
        protected override void PositionChildElements()
        {
            // This element has no child elements, so dispose any that exist.
            //
            if (this.childElementsCollection != null)
		    {
			    // This element never positions any children, so any collection found here is
			    // disposed and dropped.
			    childElementsCollection.DisposeElements();
			    childElementsCollection = null;
		    }
        }
        #endregion PositionChildElements

        #endregion	// Base Class Overrides

        #region Internal Methods

        /// <summary>
        /// Exposes the protected InitAppearance to callers in this assembly.
        /// </summary>
        internal void InitAppearanceInternal( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            this.InitAppearance( ref appearance, ref requestedProps );
        }
        #endregion // Internal Methods
    }

    #endregion UltraPanelClientAreaUIElement Class
}
