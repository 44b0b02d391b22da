namespace Infragistics.Win.Misc
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.ComponentModel.Design;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Security;
	using System.Security.Permissions;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;
	using System.Drawing.Printing;
	using Infragistics.Shared;
	using Infragistics.Win;
	using Infragistics.Shared.Serialization;
	using Infragistics.Win.UltraWinScrollBar;
	using Infragistics.Win.AppStyling;
	using Infragistics.Win.Misc.CommonControls;
    using Infragistics.Win.IGControls;
	using Infragistics.Win.Touch;
    using System.Runtime.CompilerServices;

    #region UltraPanel Class

	/// <summary>
	/// UltraPanel is an enhancement over the WinForms Panel control, primarily intended to support
	/// appearance formatting features and custom scrollbar support.
	/// </summary>
	/// <remarks>
	/// <para class="body">The <b>UltraPanel</b> is similar to the Winforms Panel control. It allows you to group controls together 
	/// and perform the same operations on all the controls contained in the UltraPanel. It can by 
	/// used as a custom window for viewing portions of a Form or other control.</para>
	/// <para class="body">To create an <b>UltraPanel</b> you can drop a panel on the designer  or create an instance using the 
    /// <c>new</c> operator in code. Click here for an example of: <conceptualLink target="e098e530-56b8-40d6-ac03-b15b2de63ed0#UltraPanelCreate"><b>UltraPanelCreate</b></conceptualLink></para>
	/// </remarks>
	[System.Drawing.ToolboxBitmap(typeof(ControlBase), "ToolboxBitmaps.CLR2.UltraPanel.png")]
	[DefaultEvent("PaintClient")]
	[LicenseProvider(typeof(Infragistics.Shared.UltraLicenseProvider))]
	[Designer("Infragistics.Win.Misc.Design.UltraPanelDesigner, Infragistics4.Win.v25.2.Design, Version=25.2.20252.41, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(IDesigner))]
	[Infragistics.Shared.UltraLicense("UltraPanel")]
	[LocalizedDescription("LD_UltraPanel")]
    public class UltraPanel : UltraControlBase, 
		IUltraLicensedComponent, IAutoScrollControl, IGestureConsumer
	{
        #region constants
        
        internal const string ClientAreaPanelName = "ClientArea";

        #endregion // constants

		#region Private Vars

		private AppearanceHolder appearanceHolder;
		private UIElementBorderStyle borderStyle;
		private UltraPanelClientArea clientArea;
		private Infragistics.Win.IGControls.ContextMenuManager contextMenuManager;
		private UltraPanelControlUIElement controlElement;
		private ScrollProperties horizontalScrollProperties;
		private Point lastMouseUpLocation;
		private UltraLicense license;
		private bool preventDirtyOfControlElement;
		private ScrollBarLook scrollBarLook;
		private SubObjectPropChangeEventHandler subObjectPropChangeHandler;
		private ScrollProperties verticalScrollProperties;
		private bool isInScaleControl;
		private DefaultableBoolean gesturesEnabled;
		/// <summary>
		/// Holds the color set through the obsolete BackColor or by deserialization. Color.Empty
		/// means unset and matches the DefaultValue of "", so an unset value is not serialized.
		/// </summary>
		private Color backColorInternal = Color.Empty;

		#endregion // Private Vars

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="UltraPanel"/>.
		/// </summary>		
		public UltraPanel() : base()
		{
			// Validate license
			//
			this.license = Utilities.ValidateLicense( typeof(UltraPanel), this );

			// The panel itself never takes focus; the controls in its client area do.
			this.SetStyle( ControlStyles.Selectable,						false );
			
			// Set the SupportsTransparentBackColor to true because UltraPanel does support 
			// transparent back color.
			// 
			this.SetStyle( ControlStyles.SupportsTransparentBackColor, true );

			this.SetStyle( ControlStyles.OptimizedDoubleBuffer, true );

			// This sets the ControlStyle.ContainerControl style bit which is used to determine if child controls 
			// can be focused when the OnEnter is called for a child.
			//
			this.SetStyle(ControlStyles.ContainerControl, true);
			
			// To prevent the user from adding controls to the ultra panel at runtime, add a custom control 
			// collection and a panel.
			// 
			if ( null == this.clientArea )
				this.clientArea = this.CreateClientArea( );
			( (UltraPanelControlCollection)this.Controls ).InternalAdd( this.clientArea );			

			// Set the client panel's bounds.
			//
			this.ControlUIElement.Rect = this.ClientRectangle;
			// ControlUIElement.Rect is set first because RectInsideBorders is taken from it; the
			// client area then fills the space inside the border.
			this.clientArea.InternalSetBounds( this.ControlUIElement.RectInsideBorders );
		}
		#endregion //Constructor

		#region Private/Internal Members

		#region GetGestureMessageControl

        /// <summary>
        /// Retrieves the control for which gesture messages (such as WM_GESTURE, WM_TOUCH) should be sent.  
        /// This control must be a part of the parent/ancestor chain of this control.  Whatever control is 
        /// returned will be validated for a handle and a gesture engine 
        /// will be created and attached to it.  This method 
        /// defaults to the result of <see cref="M:GetTouchMessageControl"/> and can be overridden to allow for a different 
        /// message control for gestures vs. Windows Touch messages.
        /// </summary>
        /// <remarks>
        ///  Gesture messages are typically sent to the control that contains the mouse.  This method allows a common parent 
        ///  such as a Form to act as the gesture message control where all gesture messages will be directed to.
        /// </remarks>
        /// <returns>The form return to be used for gesture messages.</returns>
        protected override Control GetGestureMessageControl()
        {
            // The client area may be asked for here before the constructor body has created it, so
            // it is made on demand, and the constructor's null check then keeps this instance.
            // Gestures go to the client area, the child that hosts the panel's content.
            if(null == this.clientArea)
                this.clientArea = this.CreateClientArea();
            return this.ClientArea;
        }

		#endregion  //GetGestureMessageControl

		#region AutoSize property

		/// <summary>
		/// Indicates whether the control will resize itself to fit its contents.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// When the control has been designated as AutoSize, the Resize method modifies the control's size to fit its contents. 
		/// For example, when the control is AutoSize and its font changes, the control is resized to display the larger font.
		/// </p>
		/// </remarks> 
		[ System.ComponentModel.Browsable(true) ]
		[ System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always) ]
		[ System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Visible)]
		public override bool AutoSize
		{ 
			get
			{
				return base.AutoSize;
			}
			set
			{
				// Base first, then the client area mirrors the setting, and only then is the
				// change reported.
				if ( value == AutoSize )
					return;

				base.AutoSize = value;

				this.ClientArea.InternalSetAutoSize( value );                

				this.NotifyPropChange( PanelPropertyIds.AutoSize );
			}
		}
		#endregion AutoSize property

		#region BackColor Property

		/// <summary>
		/// Gets/sets the background color of the control.
		/// </summary>
		/// <remarks>
		/// <seealso cref="ResolveAppearance"/>
		/// <seealso cref="UltraPanel.ScrollBarLook"/>
		/// </remarks> 
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[ System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		[ Obsolete("The BackColor is obsolete for the UltraPanel. Please use the UltraPanel.Appearance's BackColor property instead.") ]
		public override Color BackColor
		{
			get { return base.BackColor; }
			set 
			{ 
				// The raw value passes on to BackColorInternal, whose sync replaces base.BackColor
				// with the resolved color outside design mode.
				base.BackColor = value; 

				this.BackColorInternal = value;
			}
		}
		#endregion //BackColor Property

		#region BackgroundImage Property

		/// <summary>
		/// Gets/sets the background image property.
		/// </summary>
		/// <seealso cref="ResolveAppearance"/>
		/// <seealso cref="UltraPanel.ScrollBarLook"/>
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[ System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		[ Obsolete("The BackColor is obsolete for the UltraPanel. Please use the UltraPanel.Appearance's ImageBackground property instead.") ]
		public override Image BackgroundImage
		{
			get { return base.BackgroundImage; }
			set { base.BackgroundImage = value; }
		}
		#endregion //BackgroundImage Property
	
		#region ContextMenu

		/// <summary>
		/// Gets/sets the context menu property that is assigned to the client area.
		/// </summary>
		public override ContextMenu ContextMenu
		{
			get
			{
				// Menus are forwarded to the client area, which leaves the panel's own
				// base.ContextMenu free for the scroll bar menu built on a right click.
				return this.ClientArea.ContextMenu;
			}
			set
			{
				this.ClientArea.ContextMenu = value;
			}
		}
        #endregion //ContextMenu

        #region ContextMenuStrip
        /// <summary>
        /// Gets or sets the ContextMenuStrip that is assigned to the client area.
        /// </summary>
        /// <seealso cref="System.Windows.Forms.ContextMenu"/>
        /// <seealso cref="System.Windows.Forms.Control.ContextMenu"/>
        [DefaultValue(null)]
        public override ContextMenuStrip ContextMenuStrip
        {
            get
            {
                // Forwarded to the client area, as ContextMenu is.
                return this.ClientArea.ContextMenuStrip;
            }
            set
            {
                this.ClientArea.ContextMenuStrip = value;
            }
        }

        #endregion //ContextMenuStrip

		#region ControlUIElement

		/// <summary>
		/// UI element that represents the control.
		/// </summary>
		/// <remarks>Gets the element that represents the control containing all the child elements that the given control contains.</remarks>
		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				// A disposed element is replaced rather than reused.
				if ( null == this.controlElement || this.controlElement.Disposed )
					this.controlElement = new UltraPanelControlUIElement( this );

				return this.controlElement;
			}
		}

		internal ControlUIElementBase ControlUIElementInternal
		{
			// Lets code in this assembly reach the protected element.
			get { return this.ControlUIElement; }
		}
		#endregion //ControlUIElement
	
		#region CreateAccessibilityInstance

		/// <summary>
		/// CreateAccessibilityInstance override
		/// </summary>
		/// <returns></returns>
		protected override AccessibleObject CreateAccessibilityInstance()
		{
			return new PanelAccessibleObject( this );
		}
		#endregion // CreateAccessibilityInstance

		#region CreateComponentRole

		/// <summary>
		/// Return an instance of a derived <see cref="Infragistics.Win.AppStyling.ComponentRole"/>
		/// </summary>
		protected override ComponentRole CreateComponentRole()
		{
			return new UltraPanelRole( this );
		}
		#endregion //CreateComponentRole
	
		#region CreateControlsInstance

		/// <summary>
		/// Returns custom Control colelction object.
		/// </summary>
		/// <returns></returns>
		protected sealed override ControlCollection CreateControlsInstance()
		{
			// The constructor casts Controls to this type, so the override is sealed; any other
			// collection would make that cast throw.
			return new UltraPanelControlCollection( this );
		}
		#endregion CreateControlsInstance

		#region DefaultSize

		/// <summary>
		/// Gets the default size of the control.
		/// </summary>
		protected override Size DefaultSize
		{
			// 200 by 100 pixels.
			get { return new Size( 200, 100 ); }
		}
		#endregion DefaultSize

		/// <summary>
		/// Gets the client area control that hosts the child controls of the panel.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Content)]
		[System.ComponentModel.Localizable(false)]
        public UltraPanelClientArea ClientArea
		{
			get
			{
				return this.clientArea;
			}
		}

		internal bool ShouldDisplayCustomScrollbars
		{
			get
			{
				// Custom scroll bars follow the client area's full-trust state; the accessible
				// object counts scroll bar children under the same rule.
				return this.ClientArea.IsFullTrust;
			}
		}

		#region Dispose

		/// <summary>
		/// Overriden. Called to dispose of the control.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
                // Each sub-object is detached from the change handler before it is disposed, so
                // the panel hears nothing more from it.
                this.DisposeContextMenu();

				if ( null != this.controlElement )
				{
					this.controlElement.Dispose( );
					this.controlElement = null;
				}

				if ( null != this.appearanceHolder )
				{
					this.appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					// The holder itself is kept; only its appearance is cleared.
					this.appearanceHolder.Appearance = null;
				}

				if ( null != this.horizontalScrollProperties )
				{
					this.horizontalScrollProperties.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.horizontalScrollProperties.Dispose( );
					this.horizontalScrollProperties = null;
				}

				if ( null != this.scrollBarLook )
				{
					this.scrollBarLook.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.scrollBarLook.Dispose( );
					this.scrollBarLook = null;
				}

				if ( null != this.verticalScrollProperties )
				{
					this.verticalScrollProperties.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.verticalScrollProperties.Dispose( );
					this.verticalScrollProperties = null;
				}
			}

			// Base disposal runs last, after the sub-objects are released.
			base.Dispose( disposing );
		}
		#endregion Dispose

		#region GetPreferredSize

		/// <summary>
		/// Determines the size of the control based on the proposed size.
		/// </summary>
		/// <param name="proposedSize">The custom-sized area for a control. </param>
		/// <returns>The Size of a control.</returns>
		public override Size GetPreferredSize(Size proposedSize)
		{
			// The size is measured by the client area, which holds the content.
			return this.ClientArea.InternalGetPreferredSize( proposedSize );
		}
		#endregion // GetPreferredSize

		#region HasAppearance

		/// <summary>
		/// Returns true if the <b>Appearance</b> has been set.
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.Browsable(false)]
		public bool HasAppearance
		{
			get 
			{ 
				// Checked without creating the holder.
				return null != this.appearanceHolder && this.appearanceHolder.HasAppearance;		
			}
		}

		#endregion // HasAppearance

		#region IAutoScrollControl Implementation

		bool IAutoScrollControl.AutoScroll
		{
			get { return this.AutoScroll; }
			set { this.AutoScroll = value; }
		}

		AutoSizeMode IAutoScrollControl.AutoSizeMode
		{
			get { return this.AutoSizeMode; }
			set { this.AutoSizeMode = value; }
		}		

		void IAutoScrollControl.DirtyControlElement( )
		{
			// Goes through the same guards as the internal DirtyControlElement.
			this.DirtyControlElement( );
		}

		Control IAutoScrollControl.Control { get { return this; } }

		ControlUIElementBase IAutoScrollControl.ControlElement
		{
			get { return this.ControlUIElement; }
		}

		/// <summary>
		/// The panel has one client area and so one scroll region.
		/// </summary>
		bool IAutoScrollControl.HasMultipleScrollRegions { get { return false; } }

		bool IAutoScrollControl.HasScrollBarLook { get { return this.HasScrollBarLook; } }

		string IAutoScrollControl.Name { get { return this.Name; } }

		RightToLeft IAutoScrollControl.RightToLeft { get { return this.RightToLeft; } }


		#endregion // IAutoScrollControl Implementation

		#region IUltraLicensedComponent
		
		UltraLicense IUltraLicensedComponent.License
		{
			get { return this.license; }
		}

		#endregion // IUltraLicensedComponent
	
		#region Paint Event

		/// <summary>
		/// This event, which provides drawing functionality that can be customized, is raised when the control is redrawn.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="ControlUIElementBase.DrawFilter"/> can be used to modify the individual operation of the paint
		/// by the <see cref="ControlUIElementBase"/>.
		/// </p>
		/// </remarks>
		[ LocalizedCategory("LC_Appearance") ]
		[ LocalizedDescription("LD_UltraPanel_E_PaintClient") ]
		public new event PaintEventHandler PaintClient
		{
			add
			{
				// Handlers live in EventsOptimized under the static keys near the end of the
				// class.
				this.EventsOptimized.AddHandler( UltraPanel.EVENT_PAINTCLIENT, value );
			}
			remove
			{
				this.EventsOptimized.RemoveHandler( UltraPanel.EVENT_PAINTCLIENT, value );
			}
		}

		#endregion // Paint Event

		#region Scroll Event

		/// <summary>
		/// Occurs when the scroll box has been moved.
		/// </summary>
		[ LocalizedCategory("LC_Action") ]
		[ LocalizedDescription("LD_UltraPanel_E_Scroll") ]
		public new event ScrollEventHandler Scroll
		{
			add
			{
				this.EventsOptimized.AddHandler( UltraPanel.EVENT_SCROLL, value );
			}
			remove
			{
				this.EventsOptimized.RemoveHandler( UltraPanel.EVENT_SCROLL, value );
			}
		}
		#endregion // Scroll Event

		#region ResolveAppearance

		/// <summary>
		/// Resolves an appearance based on the properties that have been set on the <see cref="Appearance"/> property.
		/// </summary>
		/// <param name="appearanceData">A structure that is to be resolved.</param>
		/// <param name="requestedProps">The bit flags of the specific members to resolve.</param>
		/// <seealso cref="HasAppearance"/>
		/// <seealso cref="AppearanceData"/>
		/// <seealso cref="AppearancePropFlags"/>
		public void ResolveAppearance( ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps )
		{
			// Order: app style before, the control's Appearance, app style after, then the
			// defaults.
			ResolutionOrderInfo order = StyleUtils.GetResolutionOrder(this);
			    
			UIRole role = this.MainRole;

			if ( order.UseStyleBefore && null != role )
				role.ResolveAppearance( ref appearanceData, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal );

			if ( order.UseControlInfo && this.HasAppearance)
				this.Appearance.MergeData (ref appearanceData, ref requestedProps);

			if ( order.UseStyleAfter && null != role )
				role.ResolveAppearance( ref appearanceData, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal );

			// Defaults come last and touch only the flags still requested after the earlier
			// stages.
			this.ResolveAppearanceDefaults(ref appearanceData, ref requestedProps);
		}


        private void ResolveAppearanceDefaults(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps)
        {
            if (AppearancePropFlags.BackColor == (AppearancePropFlags.BackColor & requestedProps))
            {
                // This is the resolved color that SyncBackColor keeps in base.BackColor.
                appearanceData.BackColor = this.BackColor;
                // Clearing the flag marks the property as resolved, so nothing after this fills it
                // again.
                requestedProps &= ~AppearancePropFlags.BackColor;
            }
			
			// If the back gradient align isn't
			// resolved, default it to the element.
			//
            if (AppearancePropFlags.BackGradientAlignment == (AppearancePropFlags.BackGradientAlignment & requestedProps))
            {
                appearanceData.BackGradientAlignment = GradientAlignment.Element;
                requestedProps &= ~AppearancePropFlags.BackGradientAlignment;
            }
			
			// If the image background origin isn't
			// resolved, default it to the container.
			//
            if (AppearancePropFlags.ImageBackgroundOrigin == (AppearancePropFlags.ImageBackgroundOrigin & requestedProps))
            {
                appearanceData.ImageBackgroundOrigin = ImageBackgroundOrigin.Container;
                requestedProps &= ~AppearancePropFlags.ImageBackgroundOrigin;
            }
        }

		#endregion // ResolveAppearance

		#region ScaleControl

		/// <summary>
		/// Scales the control.
		/// </summary>
		/// <param name="factor">The Factor by which the height and width of the control will be scaled.</param>
		/// <param name="specified">A BoundsSpecified value that specifies the bounds of the control to use when defining its size and position</param>
		protected override void ScaleControl( System.Drawing.SizeF factor, System.Windows.Forms.BoundsSpecified specified )
		{
			// The previous value is restored rather than false, so a nested call keeps an outer
			// call's flag; finally restores it even when scaling throws.
			bool oldIsInScaleControl = this.isInScaleControl;
			this.isInScaleControl = true;
			try
			{
				base.ScaleControl( factor, specified );
			}
			finally
			{
				this.isInScaleControl = oldIsInScaleControl;
			}
		}
		#endregion // ScaleControl

		#region ScrollToControl

		/// <summary>
		/// This method is called by the framework when a child control gets focus. In response,
		/// it scrolls the panel so the control is visible to the user.
		/// </summary>
		/// <param name="activeControl">Control that has just received focus.</param>
		/// <returns>Null Size if no scrolling was performed. Difference of scroll positions before and after if scrolling was performed.</returns>
		/// <remarks>
		/// <p class="body">
		/// If you override this method, scrolling will not be done automatically and will have to be performed by you in your code.
		/// </p>
		/// </remarks>
		protected internal virtual Point ScrollToControl( Control activeControl )
		{
			return this.ClientArea.InternalScrollToControl( activeControl );
		}

		#endregion // ScrollToControl

		#region Text Property

		/// <summary>
		/// Gets or sets the text associated with this control.
		/// </summary>
		[System.ComponentModel.Bindable(false)]
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		public override string Text
		{ 
			get{ return base.Text; }
			set{ base.Text = value; }
		}
		#endregion	//Text Property
	
		#region DirtyControlElement

		internal void DirtyControlElement( )
		{
			// While PreventDirtyOfControlElement is set, nothing is dirtied.
			if ( this.preventDirtyOfControlElement )
				return;

			// The field is read instead of ControlUIElement, so no element is created only to be
			// dirtied.
			if ( null == this.controlElement || this.controlElement.Disposed )
				return;

			this.controlElement.DirtyChildElements();

			// The client area's elements are dirtied along with the panel's.
			this.ClientArea.DirtyControlElement( );
		}
		#endregion // DirtyControlElement

		#region AddContextMenuItem

		private static void AddContextMenuItem( Infragistics.Win.IGControls.ContextMenuManager contextMenuManager, string caption, System.EventHandler clickHandler )
		{
			ContextMenuItem item = new ContextMenuItem( caption, clickHandler );
			contextMenuManager.MenuItems.Add( item );
		}
		#endregion // AddContextMenuItem

		#region ChangeScrollValue

		private static void ChangeScrollValue( ScrollProperties scrollProperties, int change )
		{
			// Value 90 with a LargeChange of 20 and a Maximum of 100 gives 110, which
			// SetScrollValue clamps to 100.
			SetScrollValue( scrollProperties, scrollProperties.Value + change );
		}
		#endregion // ChangeScrollValue

		#region CreateClientArea

		private UltraPanelClientArea CreateClientArea( )
		{
			try
			{
				// The unsafe client area is built under an UnmanagedCode assert where asserting is
				// allowed; a SecurityException falls back to the plain UltraPanelClientArea.
				SecurityPermission permission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
				if ( Utilities.CanAssert )
					permission.Assert( );

				return this.CreateClientAreaUnsafe( );
			}
			catch ( SecurityException )
			{
				return new UltraPanelClientArea( this );
			}
		}

		/// <summary>
		/// Kept out of line so that a security failure tied to the unsafe type surfaces when this
		/// method is called, inside CreateClientArea's try, and not when the caller is compiled.
		/// </summary>
		[MethodImpl( MethodImplOptions.NoInlining )]
		private UltraPanelClientArea CreateClientAreaUnsafe( )
		{
			return new UltraPanelClientAreaUnsafe( this );
		}
		#endregion // CreateClientArea

		#region DisposeContextMenu

        private void DisposeContextMenu()
        {
            if (null != this.contextMenuManager)
            {
                // The handlers are unhooked before disposal, so the disposed manager keeps no
                // reference to the panel.
                this.contextMenuManager.Collapse -= new EventHandler(this.OnContextMenuCollapse);
                this.contextMenuManager.Popup -= new EventHandler(this.OnContextMenuPopup);
                this.contextMenuManager.Dispose();
                this.contextMenuManager = null;
            }
        }
		#endregion // DisposeContextMenu

		#region GetScrollBarLookIfAllocated

		internal ScrollBarLook GetScrollBarLookIfAllocated( )
		{
			// Returns null when ScrollBarLook was never read or set, without creating one as the
			// property would.
			return this.scrollBarLook;
		}
		#endregion // GetScrollBarLookIfAllocated

		#region InitializeContextMenu

		private void InitializeContextMenu( System.Drawing.Point location )
		{
			// Every right click starts from a fresh menu; the old one is disposed first.
			this.DisposeContextMenu( );

			ScrollBarUIElement scrollBarUIElem = this.ScrollBarElementFromPoint( location );

			// Off the scroll bars no menu is built, so a right click elsewhere behaves as usual.
			if ( null == scrollBarUIElem )
				return;

			this.contextMenuManager = new Infragistics.Win.IGControls.ContextMenuManager();
			this.contextMenuManager.Collapse += new System.EventHandler(this.OnContextMenuCollapse);
			this.contextMenuManager.Popup += new System.EventHandler(this.OnContextMenuPopup);
			this.contextMenuManager.Style = MenuStyle.Office2003; 
			// base.ContextMenu is set, since this.ContextMenu forwards to the client area.
			base.ContextMenu = contextMenuManager.ContextMenu;

			// Any scroll bar that is not vertical gets the horizontal items.
			if ( scrollBarUIElem is VerticalScrollBarUIElement )
			{
				AddContextMenuItem( this.contextMenuManager,
					SR.GetString("UltraPanel_ContextMenuItem_V_ScrollHere"), 
					new System.EventHandler( this.OnContextMenuItemScrollHereVClick ) );
				
				this.contextMenuManager.MenuItems.AddSeparator();
				AddContextMenuItem( this.contextMenuManager,
					SR.GetString("UltraPanel_ContextMenuItem_V_Top"),
					new System.EventHandler( this.OnContextMenuItemTopClick ) );

				AddContextMenuItem( this.contextMenuManager,
					SR.GetString("UltraPanel_ContextMenuItem_V_Bottom"),
					new System.EventHandler( this.OnContextMenuItemBottomClick ) );
				
				this.contextMenuManager.MenuItems.AddSeparator();
				AddContextMenuItem( this.contextMenuManager,
					SR.GetString("UltraPanel_ContextMenuItem_V_PageUp"),
					new System.EventHandler( this.OnContextMenuItemPageUpClick ) );
				
				AddContextMenuItem( this.contextMenuManager,
					SR.GetString("UltraPanel_ContextMenuItem_V_PageDown"),
					new System.EventHandler( this.OnContextMenuItemPageDownClick ) );
				
				this.contextMenuManager.MenuItems.AddSeparator();
				AddContextMenuItem( this.contextMenuManager,
					SR.GetString("UltraPanel_ContextMenuItem_V_ScrollUp"),
					new System.EventHandler( this.OnContextMenuItemScrollUpClick ) );
				
				AddContextMenuItem( this.contextMenuManager,
					SR.GetString("UltraPanel_ContextMenuItem_V_ScrollDown"),
					new System.EventHandler( this.OnContextMenuItemScrollDownClick ) );
			}
			else
			{
				AddContextMenuItem( this.contextMenuManager,
					SR.GetString("UltraPanel_ContextMenuItem_H_ScrollHere"), 
					new System.EventHandler( this.OnContextMenuItemScrollHereHClick ) );
				
				this.contextMenuManager.MenuItems.AddSeparator();
				AddContextMenuItem( this.contextMenuManager,
					SR.GetString("UltraPanel_ContextMenuItem_H_LeftEdge"),
					new System.EventHandler( this.OnContextMenuItemLeftEdgeClick ) );

				AddContextMenuItem( this.contextMenuManager,
					SR.GetString("UltraPanel_ContextMenuItem_H_RightEdge"),
					new System.EventHandler( this.OnContextMenuItemRightEdgeClick ) );
				
				this.contextMenuManager.MenuItems.AddSeparator();
				AddContextMenuItem( this.contextMenuManager,
					SR.GetString("UltraPanel_ContextMenuItem_H_PageLeft"),
					new System.EventHandler( this.OnContextMenuItemPageLeftClick ) );
				
				AddContextMenuItem( this.contextMenuManager,
					SR.GetString("UltraPanel_ContextMenuItem_H_PageRight"),
					new System.EventHandler( this.OnContextMenuItemPageRightClick ) );
				
				this.contextMenuManager.MenuItems.AddSeparator();
				AddContextMenuItem( this.contextMenuManager,
					SR.GetString("UltraPanel_ContextMenuItem_H_ScrollLeft"),
					new System.EventHandler( this.OnContextMenuItemScrollLeftClick ) );
				
				AddContextMenuItem( this.contextMenuManager,
					SR.GetString("UltraPanel_ContextMenuItem_H_ScrollRight"),
					new System.EventHandler( this.OnContextMenuItemScrollRightClick ) );
			}
		}
		#endregion // InitializeContextMenu

		#region OnAppStyleChanged

		internal void OnAppStyleChanged()
		{
			// Cached style values are cleared first, so the back color sync and the dirtied
			// elements see the new style.
			StyleUtils.DirtyCachedPropertyVals( this );

			this.SyncBackColor( );

			this.DirtyControlElement( );
		}
		#endregion // OnAppStyleChanged

		#region OnCausesValidationChanged

		/// <summary>
		/// Overriden. Called when the CausesValidation property changes.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnCausesValidationChanged( EventArgs e )
		{
			// The client area is kept in step before the event is raised.
			this.ClientArea.CausesValidation = this.CausesValidation;

			base.OnCausesValidationChanged( e );
		}
		#endregion OnCausesValidationChanged

		#region OnClickClient

		/// <summary>
		/// Invokes the delegates registered with the ClickClient event.
		/// </summary>
		/// <param name="e">The event data.</param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected internal virtual void OnClickClient( System.EventArgs e )
		{
			EventHandler handler = (EventHandler)this.EventsOptimized[UltraPanel.EVENT_CLICKCLIENT];
			if( handler != null )
				handler( this, e );
		}
		#endregion OnClickClient

		#region OnClick
		/// <summary>
		/// Raises the Click event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> containing event data.</param>
		protected override void OnClick( EventArgs e )
		{
			base.OnClick (e);
		}
		#endregion OnClick

		#region OnContextMenuCollapse

		private void OnContextMenuCollapse( object sender, EventArgs e )
		{
			// The menu is detached once it closes, so the panel carries no menu until the next
			// right click over a scroll bar builds one.
			base.ContextMenu = null;
		}
		#endregion // OnContextMenuCollapse

		#region OnContextMenuPopup

		private void OnContextMenuPopup( object sender, EventArgs e )
		{
			Point location = this.PointToClient( System.Windows.Forms.Control.MousePosition );
			// Kept for the Scroll Here items, which scroll to where the menu opened.
			this.lastMouseUpLocation = location;

			ScrollBarUIElement scrollBarUIElem = this.ScrollBarElementFromPoint( location );

			// If the mouse pointer is not inside a scroll bar, then cancel the popup. Otherwise
			// we might create a context menu in the OnMouseDown even though the mouse is nowhere
			// near the scroll bar but because either the control or the client area has a custom
			// context menu, the context menu appears and we don't want that.
			//
			if ( null == scrollBarUIElem )
			{
				base.ContextMenu = null;
				// The menu is also disposed, so the next right click builds a fresh one.
				this.DisposeContextMenu( );
			}
		}
		#endregion // OnContextMenuPopup

		#region Context Menu Item Handlers

		private void OnContextMenuItemBottomClick( object sender, EventArgs e )
		{
			// The edge items set Value directly with an in-range bound; the page and line items go
			// through ChangeScrollValue, which clamps.
			this.VerticalScrollProperties.Value = this.VerticalScrollProperties.Maximum;
		}

		private void OnContextMenuItemLeftEdgeClick( object sender, EventArgs e )
		{
			this.HorizontalScrollProperties.Value = this.HorizontalScrollProperties.Minimum;
		}

		private void OnContextMenuItemPageDownClick( object sender, EventArgs e )
		{
			// A page is LargeChange; the page up and page left items pass it negated.
			ChangeScrollValue( this.VerticalScrollProperties, this.VerticalScrollProperties.LargeChange );
		}

		private void OnContextMenuItemPageLeftClick( object sender, EventArgs e )
		{
			ChangeScrollValue( this.HorizontalScrollProperties, -this.HorizontalScrollProperties.LargeChange );
		}

		private void OnContextMenuItemPageRightClick( object sender, EventArgs e )
		{
			ChangeScrollValue( this.HorizontalScrollProperties, this.HorizontalScrollProperties.LargeChange );
		}

		private void OnContextMenuItemPageUpClick( object sender, EventArgs e )
		{
			ChangeScrollValue( this.VerticalScrollProperties, -this.VerticalScrollProperties.LargeChange );
		}

		private void OnContextMenuItemRightEdgeClick( object sender, EventArgs e )
		{
			this.HorizontalScrollProperties.Value = this.HorizontalScrollProperties.Maximum;
		}

		private void OnContextMenuItemScrollDownClick( object sender, EventArgs e )
		{
			ChangeScrollValue( this.VerticalScrollProperties, this.VerticalScrollProperties.SmallChange );
		}

		private void OnContextMenuItemScrollLeftClick( object sender, EventArgs e )
		{
			ChangeScrollValue( this.HorizontalScrollProperties, -this.HorizontalScrollProperties.SmallChange );
		}

		private void OnContextMenuItemScrollHereHClick( object sender, EventArgs e )
		{
			// Both the track and the thumb are needed; without either the item does nothing.
			UIElement scrollBarElement = this.ControlUIElement.GetDescendant( typeof( HorizontalScrollBarUIElement ) );
			if ( null == scrollBarElement )
				return;

			UIElement trackElement = scrollBarElement.GetDescendant( typeof( ScrollTrackUIElement ) );
			UIElement thumbElement = scrollBarElement.GetDescendant( typeof( ScrollThumbUIElement ) );
			if ( null == trackElement || null == thumbElement )
				return;

			Rectangle trackRect = trackElement.Rect;
			// Mouse position measured from the start of the track, in the panel's client
			// coordinates.
			int relativePosition = this.lastMouseUpLocation.X - trackRect.X;
			this.ScrollToRelativePosition( this.HorizontalScrollProperties, relativePosition, trackRect.Width, thumbElement.Rect.Width );
		}

		private void OnContextMenuItemScrollHereVClick( object sender, EventArgs e )
		{
			// Same as the horizontal item, with Y and heights.
			UIElement scrollBarElement = this.ControlUIElement.GetDescendant( typeof( VerticalScrollBarUIElement ) );
			if ( null == scrollBarElement )
				return;

			UIElement trackElement = scrollBarElement.GetDescendant( typeof( ScrollTrackUIElement ) );
			UIElement thumbElement = scrollBarElement.GetDescendant( typeof( ScrollThumbUIElement ) );
			if ( null == trackElement || null == thumbElement )
				return;

			Rectangle trackRect = trackElement.Rect;
			int relativePosition = this.lastMouseUpLocation.Y - trackRect.Y;
			this.ScrollToRelativePosition( this.VerticalScrollProperties, relativePosition, trackRect.Height, thumbElement.Rect.Height );
		}

		private void OnContextMenuItemScrollRightClick( object sender, EventArgs e )
		{
			ChangeScrollValue( this.HorizontalScrollProperties, this.HorizontalScrollProperties.SmallChange );
		}

		private void OnContextMenuItemScrollUpClick( object sender, EventArgs e )
		{
			ChangeScrollValue( this.VerticalScrollProperties, -this.VerticalScrollProperties.SmallChange );
		}

		private void OnContextMenuItemTopClick( object sender, EventArgs e )
		{
			this.VerticalScrollProperties.Value = this.VerticalScrollProperties.Minimum;
		}

		#endregion // Context Menu Item Handlers

		#region OnCreateControl

		/// <summary>
		/// Called when the control is created.
		/// </summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl();

			// The element rectangle is set again once the control exists, since the size may have
			// changed after the constructor.
			this.ControlUIElement.Rect = this.ClientRectangle;
		}
		#endregion OnCreateControl
	
		#region OnEnabledChanged
		
		/// <summary>
		/// Overridden. Called when the Enabled property changes.
		/// </summary>
		/// <param name="e">The event data.</param>
		protected override void OnEnabledChanged( EventArgs e )
		{
			// The resolved back color depends on Enabled.
			SyncBackColor( );

			base.OnEnabledChanged( e );
		}
		#endregion // OnEnabledChanged

		#region OnDoubleClickClient
	
		/// <summary>
		/// Invokes the delegates registered with the DoubleClickClient event.
		/// </summary>
		/// <param name="e">The event data.</param>
		protected internal virtual void OnDoubleClickClient( System.EventArgs e )
		{
			EventHandler handler = (EventHandler)this.EventsOptimized[UltraPanel.EVENT_DOUBLECLICKCLIENT];
			if( handler != null )
				handler( this, e );
		}
		#endregion OnDoubleClickClient

		#region OnMouseClick

		/// <summary>
		/// Raises the MouseClick event.
		/// </summary>
		/// <param name="e">A MouseEventArgs that contains the event data.</param>
		protected override void OnMouseClick( System.Windows.Forms.MouseEventArgs e )
		{
			base.OnMouseClick (e);
		}
		#endregion OnMouseClick

		#region OnMouseClickClient

		/// <summary>
		/// Raises the <see cref="MouseClickClient"/> event.
		/// </summary>
		/// <param name="e">A MouseEventArgs that contains the event data.</param>
		protected internal virtual void OnMouseClickClient (System.Windows.Forms.MouseEventArgs e)
		{
			System.Windows.Forms.MouseEventHandler handler = (System.Windows.Forms.MouseEventHandler)this.EventsOptimized[UltraPanel.EVENT_MOUSECLICKCLIENT];
			if( handler != null )
				handler( this, e );
		}
		#endregion OnMouseClickClient
	
		#region OnMouseDoubleClickClient

		/// <summary>
		/// Raises the MouseDoubleClickClient event.
		/// </summary>
		/// <param name="e">A MouseEventArgs that contains the event data.</param>
		protected internal virtual void OnMouseDoubleClickClient (System.Windows.Forms.MouseEventArgs e)
		{
			System.Windows.Forms.MouseEventHandler handler = (System.Windows.Forms.MouseEventHandler)this.EventsOptimized[UltraPanel.EVENT_MOUSEDOUBLECLICKCLIENT];
			if( handler != null )
				handler( this, e );
		}
		#endregion OnMouseDoubleClickClient

		#region OnMouseDown

		/// <summary>
		/// Raises the MouseDown event.
		/// </summary>
		/// <param name="e">A MouseEventArgs that contains the event data.</param>
		/// <remarks>
		/// <p class="body">When the mouse pointer is over the control and a mouse button is pressed, the MouseDown event occurs.
		/// The MouseDown event handler receives an argument of type MouseEventArgs containing data related to this event.
		/// The following MouseEventArgs properties provide information specific to this event.
		/// </p>
		/// <p class="body"><b>Button Property</b></p>
		/// <p class="body">Gets which mouse button was pressed.</p>
		/// <p class="body"><b>X Property</b></p>
		/// <p class="body">Gets the x-coordinate of a mouse click.</p>
		/// <p class="body"><b>Y Property</b></p>
		/// <p class="body">Gets the y-coordinate of a mouse click.</p>
		/// <p class="body"><b>Clicks property.</b></p>
		/// <p class="body">Gets the number of times the mouse button was pressed and released.</p>
		/// </remarks>
		protected override void OnMouseDown( System.Windows.Forms.MouseEventArgs e )
		{
			// Only a right click builds the scroll bar menu; the base handler still runs for every
			// button.
			if ( e.Button == MouseButtons.Right )
				this.InitializeContextMenu( e.Location );

			base.OnMouseDown (e);
		}
		#endregion // OnMouseDown

		#region OnMouseDownClient
		
		/// <summary>
		/// Raises the MouseDownClient event.
		/// </summary>
		/// <param name="e">A MouseEventArgs that contains the event data.</param>
		protected internal virtual void OnMouseDownClient (System.Windows.Forms.MouseEventArgs e)
		{
			System.Windows.Forms.MouseEventHandler handler = (System.Windows.Forms.MouseEventHandler)this.EventsOptimized[UltraPanel.EVENT_MOUSEDOWNCLIENT];
			if( handler != null )
				handler( this, e );
		}
		#endregion OnMouseDownClient

		#region OnMouseEnterClient
		
		/// <summary>
		/// Raises the MouseEnterClient event.
		/// </summary>
		/// <param name="e">An EventArgs containing event data.</param>
		protected internal virtual void OnMouseEnterClient ( System.EventArgs e )
		{
			EventHandler handler = (EventHandler)this.EventsOptimized[UltraPanel.EVENT_MOUSEENTERCLIENT];
			if( handler != null )
				handler( this, e );
		}
		#endregion OnMouseEnterClient

		#region OnMouseHoverClient
		
		/// <summary>
		/// Raises the MouseHoverClient event.
		/// </summary>
		/// <param name="e">An EventArgs containing event data.</param>
		protected internal virtual void OnMouseHoverClient ( System.EventArgs e )
		{
			EventHandler handler = (EventHandler)this.EventsOptimized[UltraPanel.EVENT_MOUSEHOVERCLIENT];
			if( handler != null )
				handler( this, e );
		}
		#endregion OnMouseHoverClient

		#region OnMouseLeaveClient
		
		/// <summary>
		/// Raises the MouseLeaveClient event.
		/// </summary>
		/// <param name="e">An EventArgs containing event data.</param>
		protected internal virtual void OnMouseLeaveClient ( System.EventArgs e )
		{
			EventHandler handler = (EventHandler)this.EventsOptimized[UltraPanel.EVENT_MOUSELEAVECLIENT];
			if( handler != null )
				handler( this, e );
		}
		#endregion OnMouseLeaveClient

		#region OnMouseMoveClient
		
		/// <summary>
		/// Raises the MouseMoveClient event.
		/// </summary>
		/// <param name="e">A MouseEventArgs that contains the event data.</param>
		protected internal virtual void OnMouseMoveClient (System.Windows.Forms.MouseEventArgs e)
		{
			System.Windows.Forms.MouseEventHandler handler = (System.Windows.Forms.MouseEventHandler)this.EventsOptimized[UltraPanel.EVENT_MOUSEMOVECLIENT];
			if( handler != null )
				handler( this, e );
		}
		#endregion OnMouseMoveClient

		#region OnMouseUpClient
		
		/// <summary>
		/// Raises the MouseUpClient event.
		/// </summary>
		/// <param name="e">A MouseEventArgs that contains the event data.</param>
		protected internal virtual void OnMouseUpClient (System.Windows.Forms.MouseEventArgs e)
		{
			System.Windows.Forms.MouseEventHandler handler = (System.Windows.Forms.MouseEventHandler)this.EventsOptimized[UltraPanel.EVENT_MOUSEUPCLIENT];
			if( handler != null )
				handler( this, e );
		}
		#endregion OnMouseUpClient

		#region OnMouseWheelClient
		
		/// <summary>
		/// Raises the MouseWheelClient event.
		/// </summary>
		/// <param name="e">A MouseEventArgs that contains the event data.</param>
		protected internal virtual void OnMouseWheelClient (System.Windows.Forms.MouseEventArgs e)
		{
			System.Windows.Forms.MouseEventHandler handler = (System.Windows.Forms.MouseEventHandler)this.EventsOptimized[UltraPanel.EVENT_MOUSEWHEELCLIENT];
			if( handler != null )
				handler( this, e );
		}
		#endregion OnMouseWheelClient

		#region OnPaintClient
		
		/// <summary>
		/// Raises the PaintClient event.
		/// </summary>
		/// <param name="e">A PaintEventActs that contains the event data.</param>
		protected internal virtual void OnPaintClient (System.Windows.Forms.PaintEventArgs e)
		{
			System.Windows.Forms.PaintEventHandler handler = (System.Windows.Forms.PaintEventHandler)this.EventsOptimized[UltraPanel.EVENT_PAINTCLIENT];
			if( handler != null )
				handler( this, e);
		}
		#endregion OnPaintClient

		#region OnPropertyChanged

		/// <summary>
		/// Processes property changed notification from the constituent objects (refer to<see cref="PropertyChangedEventArgs"/> for list of constituent objects).
		/// This notification is processed after the property has been changed and the object is accessible.
		/// </summary>
		/// <param name="e">Object that contains "source" information about the property change.</param>
		/// <seealso cref="OnSubObjectPropChange"/>
		protected override void OnPropertyChanged(Win.PropertyChangedEventArgs e)
		{
			if ( e.ChangeInfo.PropId is PanelPropertyIds )
			{
				PanelPropertyIds id = (PanelPropertyIds)e.ChangeInfo.PropId;

				switch ( id )
				{
					case PanelPropertyIds.Appearance:
					case PanelPropertyIds.BackColor:

						// The resolved back color depends on the Appearance and on BackColor.
						// Invalidate(true) also repaints the child controls, the client area among
						// them.
						this.SyncBackColor( );

						// force a redraw
						this.Invalidate( true );
						break;
				}
			}

			// whenever a notification is received, dirty the control
			//
			this.DirtyControlElement( );

			base.OnPropertyChanged(e);
		}
		#endregion OnPropertyChanged
   
		#region OnRightToLeftChanged

        /// <summary>
        /// Called when the Right-to-left changes for the control.
        /// </summary>
        /// <param name="e">Empty event data.</param>
        protected override void OnRightToLeftChanged(System.EventArgs e)
        {
			this.DirtyControlElement();

			base.OnRightToLeftChanged(e);
        }
        #endregion RightToLeftChanged 
	
		#region OnScroll

		/// <summary>
		/// Raises the Scroll event.
		/// </summary>
		/// <param name="e">A ScrollEventArgs that contains the event data.</param>
		protected internal virtual void OnScroll( System.Windows.Forms.ScrollEventArgs e )
		{
			System.Windows.Forms.ScrollEventHandler handler = (System.Windows.Forms.ScrollEventHandler)this.EventsOptimized[UltraPanel.EVENT_SCROLL];
			if( handler != null )
				handler( this, e );
		}
		#endregion OnScroll

		#region OnMouseWheel

		/// <summary>
		/// Called when the mouse wheel is rotated while the control has focus.
		/// </summary>
        /// <param name="e">A event args data object with event data</param>
		protected override void OnMouseWheel( System.Windows.Forms.MouseEventArgs e )
		{
			// Base handling runs first; the panel's own scroll bar then scrolls only when the
			// wheel is over it.
			base.OnMouseWheel( e );

			// When the mouse is over one of the panel's scroll bars, scroll that scroll bar.
			// 
			if ( null != this.clientArea && null != this.controlElement )
			{
				// The fields are read directly, so no element is created here.
				UIElement element = this.controlElement.ElementFromPoint( e.Location );

				if ( null != element )
				{
					ScrollBarUIElement scrollBarElement = element.GetAncestor( typeof( ScrollBarUIElement ) ) as ScrollBarUIElement;

					if ( null != scrollBarElement )
					{
						ScrollBarInfo scrollBarInfo = scrollBarElement.Orientation == Orientation.Horizontal
							? this.clientArea.GetHorizontalScrollbarInfo( )
							: this.clientArea.GetVerticalScrollbarInfo( );

						// A negative Delta, the wheel turned toward the user, scrolls forward.
						// Each event moves one small step whatever its size: a Delta of -240 still
						// gives one SmallIncrement.
						if ( null != scrollBarInfo )
							scrollBarInfo.PerformAction( e.Delta < 0 ? ScrollBarAction.SmallIncrement : ScrollBarAction.SmallDecrement );
					}
				}
			}
		}
		
		#endregion OnMouseWheel

		#region OnSubObjectPropChange

		/// <summary>
		/// Processes property change notifications from sub objects such as <see cref="Appearance"/>
		/// </summary>
		/// <param name="propChangeInfo">Object that has information about the change notification.</param> 
		protected virtual void OnSubObjectPropChange(PropChangeInfo propChangeInfo)
		{
			// Sources are matched by reference. HasAppearance is checked first, since
			// appearanceHolder may be null.
			if( this.HasAppearance && propChangeInfo.Source == this.appearanceHolder.RootAppearance )
			{
				this.NotifyPropChange( PanelPropertyIds.Appearance );
			}
			else if( propChangeInfo.Source == this.horizontalScrollProperties )
			{
				// The scroll properties and ScrollBarLook pass the inner change on, so listeners
				// can see which of their properties changed.
				this.NotifyPropChange( PanelPropertyIds.HorizontalScrollProperties, propChangeInfo );
			}
			else if ( propChangeInfo.Source == this.scrollBarLook )
			{
				this.NotifyPropChange( PanelPropertyIds.ScrollBarLook, propChangeInfo );
			}
			else if( propChangeInfo.Source == this.verticalScrollProperties )
			{
				this.NotifyPropChange( PanelPropertyIds.VerticalScrollProperties, propChangeInfo );
			}
		}

		#endregion OnSubObjectPropChange

		#region ScrollBarElementFromPoint

		private ScrollBarUIElement ScrollBarElementFromPoint( Point location )
		{
			UIElement element = this.ControlUIElement.ElementFromPoint( location );

			if ( null == element )
				return null;

			// A null ancestor casts to null, so the result is null off the scroll bars.
			return (ScrollBarUIElement)element.GetAncestor( typeof( ScrollBarUIElement ) );
		}
		#endregion // ScrollBarElementFromPoint

		#region ScrollToRelativePosition

		private void ScrollToRelativePosition( ScrollProperties scrollProperties, int newRelativePosition, int trackRelativeExtent, int thumbRelativeExtent )
		{
			// Minimum 0, Maximum 100, a 200-pixel track, a 20-pixel thumb and a click 110 pixels
			// in give offset 100, ratio 0.5 and value 50. Half the thumb is subtracted so the
			// thumb centers on the click; a click nearer the start than half a thumb gives a
			// negative value, which SetScrollValue clamps.
			int range = scrollProperties.Maximum - scrollProperties.Minimum;
			float ratio = (float)range / trackRelativeExtent;
			int offset = newRelativePosition - thumbRelativeExtent / 2;
			int newValue = (int)( ratio * offset );

			SetScrollValue( scrollProperties, newValue );
		}
		#endregion // ScrollToRelativePosition

		#region SetScrollValue

		private static void SetScrollValue( ScrollProperties scrollProperties, int value )
		{
			// Clamps to Minimum..Maximum; if Minimum exceeds Maximum, Math.Max makes the result
			// Minimum.
			value = Math.Max( scrollProperties.Minimum, Math.Min( value, scrollProperties.Maximum ) );
			scrollProperties.Value = value;
		}
		#endregion // SetScrollValue

		#region SyncBackColor

		private void SyncBackColor( )
		{
			// In design mode the BackColor stays as it was set.
			if ( this.DesignMode )
				return;

			Color backColor = Infragistics.Win.Utilities.ResolveControlBackColor( this.MainRole, StyleUtils.GetResolutionOrder( this ), 
				this.HasAppearance ? this.Appearance : null, this.backColorInternal, this.Enabled );

			// base.BackColor is written, not BackColor, whose override would store the resolved
			// color into BackColorInternal and lose the value that was set.
			base.BackColor = backColor;

			// The client area gets the same color, so the content area matches the panel.
			this.ClientArea.InternalSetBackColor( backColor );
		}
		#endregion // SyncBackColor

		#region ScrollBarLook

		/// <summary>
		/// A class used to define the look of the scroll bars.
		/// </summary>        
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraPanel_P_ScrollBarLook")]
		public ScrollBarLook ScrollBarLook
		{
			get 
			{
				// Created on first read; the client area is told, but no change is reported.
				if ( null == this.scrollBarLook )
				{
					this.scrollBarLook = new ScrollBarLook();
					this.scrollBarLook.SubObjectPropChanged += this.SubObjectPropChangeHandler;

					this.ClientArea.OnScrollBarLookChanged();
				}

				return this.scrollBarLook; 
			}
			set
			{
				// The same instance is ignored; otherwise the handler moves from the old look to
				// the new one.
				if ( this.scrollBarLook == value )
					return;

				if ( null != this.scrollBarLook )
					this.scrollBarLook.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

				this.scrollBarLook = value;

				if ( null != this.scrollBarLook )
					this.scrollBarLook.SubObjectPropChanged += this.SubObjectPropChangeHandler;

				this.ClientArea.OnScrollBarLookChanged();

				this.NotifyPropChange( PanelPropertyIds.ScrollBarLook );
			}
		}
		/// <summary>
		/// Checks without creating the look.
		/// </summary>
		internal bool HasScrollBarLook { get { return null != this.scrollBarLook; } }
		/// <summary>
		/// Returns true if the <b>ScrollBarLook</b> should be serialized.
		/// </summary>
		/// <seealso cref="ScrollBarLook"/>
		protected bool ShouldSerializeScrollBarLook()
		{
			// Nothing to serialize when the look was never created.
			return null != this.scrollBarLook && this.scrollBarLook.ShouldSerialize();
		}
		/// <summary>
		/// Resets the <b>ScrollBarLook</b> to its default state.
		/// </summary>
		/// <seealso cref="ScrollBarLook"/>
		public void ResetScrollBarLook()
		{
			// Setting null drops the look; the next read creates a default one.
			this.ScrollBarLook = null;
		}
		#endregion // ScrollBarLook
	
		#region HorizontalScrollProperties

        /// <summary>
        /// Gets an object the defines how the horizontal scroll bar looks and behaves.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ScrollProperties HorizontalScrollProperties
        {
            get
            {
                if (null == this.horizontalScrollProperties)
                {
                    // Wraps the client area's HorizontalScroll, so this instance is horizontal.
                    // Made once and kept until Dispose.
                    this.horizontalScrollProperties = new ScrollProperties(this, this.ClientArea.HorizontalScroll);
                    this.horizontalScrollProperties.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                return this.horizontalScrollProperties;
            }
        }
		#endregion HorizontalScrollProperties

		#region VerticalScrollProperties

        /// <summary>
        /// Gets an object the defines how the vertical scroll bar looks and behaves.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ScrollProperties VerticalScrollProperties
        {
            get
            {
                if (null == this.verticalScrollProperties)
                {
                    // Wraps the client area's VerticalScroll, so this instance is vertical. Made
                    // once and kept until Dispose.
                    this.verticalScrollProperties = new ScrollProperties(this, this.ClientArea.VerticalScroll);
                    this.verticalScrollProperties.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                } 
				
                return this.verticalScrollProperties;
            }
        }
		#endregion VerticalScrollProperties

        #region SubObjectPropChangeHandler

		/// <summary>
		/// Handler is called when a sub object notification is received.
		/// </summary>
        protected SubObjectPropChangeEventHandler SubObjectPropChangeHandler             
		{
			get 
			{
				// One delegate instance is cached and used for every subscription and removal.
				if ( null == this.subObjectPropChangeHandler )				
					this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler( this.OnSubObjectPropChange );

				return this.subObjectPropChangeHandler;
			}
		}
        #endregion SubObjectPropChangeHandler

		#region MainRole

		internal UIRole MainRole
		{
			// Looked up on every access, not cached here.
			get { return StyleUtils.GetRole(this, StyleUtils.Role.UltraPanel);	}
		}

		#endregion MainRole

		#region About

		/// <summary>
		/// Displays the About dialog at design time.
		/// </summary>
		[DesignOnly(true)]
		[LocalizedDescription("LD_UltraPanel_P_About")]
		[LocalizedCategory("LC_Design")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ParenthesizePropertyName(true)]
		[Editor(typeof(Infragistics.Shared.AboutDialogEditor), typeof(UITypeEditor))]
		[MergableProperty(false)]
		public object About
		{
			// Always null; the property exists only for the designer's About editor.
			get { return null; }
		}
		#endregion // About
	
        #region ShouldSerializeAppearance


		/// <summary>
		/// Returns true if the <b>Appearance</b> should be serialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeAppearance()
		{
			// Nothing to serialize without an appearance.
			return this.HasAppearance && this.appearanceHolder.ShouldSerialize();
		}
		#endregion // ShouldSerializeAppearance

        #region Appearance

		/// <summary>
		/// An object that contains formatting properties for the control's UI elements.
		/// </summary>
        [ LocalizedCategory("LC_Appearance") ]
		[ LocalizedDescription("LD_UltraPanel_P_Appearance") ]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase Appearance
        {
            get
            {
                this.VerifyAppearanceHolder();
                return this.appearanceHolder.Appearance;
            }
            set
            {
				// Returns early only when the same appearance is already held; otherwise the
				// holder is created if needed and the change is reported.
				if ( null != this.appearanceHolder && this.appearanceHolder.HasAppearance && this.appearanceHolder.Appearance == value )
					return;

                VerifyAppearanceHolder();
                this.appearanceHolder.Appearance = value;

				this.NotifyPropChange( PanelPropertyIds.Appearance );
            }
        }
        #endregion Appearance

		#region ResetAppearance

		/// <summary>
		/// Resets the appearance to the default state.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetAppearance()
		{
			// Without an appearance there is nothing to reset and nothing is reported.
			if ( !this.HasAppearance )
				return;

			this.appearanceHolder.Reset();

			this.NotifyPropChange( PanelPropertyIds.Appearance );
		}
		#endregion // ResetAppearance

		#region VerifyAppearanceHolder

		private void VerifyAppearanceHolder()
		{
            if (null != this.appearanceHolder)
                return;

			// The handler is attached once, when the holder is created.
			this.appearanceHolder = new AppearanceHolder();
			this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
        }
		#endregion VerifyAppearanceHolder

		#region AutoScroll
		
		/// <summary>
		/// Determines whether the contents of the control can be scrolled.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// When a control's <b>AutoScroll</b> property is set to True, a control scrolls to make 
		/// any of its child controls visible. The scrolling behavior is different
		/// when a control or its parent have a AutoScaleMode property set to Font. 
		/// In these cases, the control can scroll only horizontally, not vertically. 
		/// Vertical scrolling is disabled because the control is automatically 
		/// resized vertically to accommodate its children.
		/// </p>
		/// </remarks> 
		[ DefaultValue( false ) ]
		[ LocalizedCategory("LC_Behavior") ]
		[ LocalizedDescription("LD_UltraPanel_P_AutoScroll") ]

		public bool AutoScroll
		{
			get
			{
				// Scrolling happens in the client area; the panel reads and sets its scroll
				// settings there.
				return this.ClientArea.AutoScroll;
			}
			set
			{
				if ( value == this.AutoScroll )
					return;
				
				this.ClientArea.InternalSetAutoScroll( value );

				this.NotifyPropChange( PanelPropertyIds.AutoScroll );
			}
		}
		#endregion //AutoScroll

		#region AutoScrollMargin

		/// <summary>
		/// Indicates the control's auto-scroll margin.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// If the AutoScrollMargin property is not set to the default value of (0,0), the AutoScrollMargin represents	
		/// The minimal area in pixels that shows when scrolling to a control. For example, if you set AutoScrollMargin 
		/// to 10 x 12, and auto scroll to a control at location (30,40), the control will be positioned 10 pixels
		/// from the left of the window, and 12 pixels above the bottom of the window, instead of being positioned at the top left.
		/// </p>
		/// </remarks>
		[ DefaultValue(typeof(Size), "0,0") ]
		[ LocalizedCategory("LC_Behavior") ]
		[ LocalizedDescription("LD_UltraPanel_P_AutoScrollMargin") ]
		public Size AutoScrollMargin
		{
			get
			{
				// Kept on the client area, as AutoScroll is.
				return this.ClientArea.AutoScrollMargin;
			}
			set
			{
				if ( value == this.AutoScrollMargin )
					return;

				this.clientArea.InternalSetAutoScrollMargin( value );

				this.NotifyPropChange( PanelPropertyIds.AutoScrollMargin );
			}
		}
		#endregion //AutoScrollMargin

		#region AutoScrollMinSize

		/// <summary>
		/// Indicates the minimum size of the auto-scroll.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// When the minimum size of an auto-scroll window contained within a normal window is set, its scroll bars appear according to the minimum size. 
		/// Therefore, the user can scroll through a hidden area. For example, when the minimum size is 40x50, and the size of the client window is 100x100, 
		/// and the actual display area is 300x300, scroll bars appear so that you can scroll 200 pixels to the right and up and down. 
		/// </p>
		/// </remarks>
		[ DefaultValue(typeof(Size), "0,0") ]
		[ LocalizedCategory("LC_Behavior") ]
		[ LocalizedDescription("LD_UltraPanel_P_AutoScrollMinSize") ]
		public Size AutoScrollMinSize
		{
			get
			{
				// Kept on the client area, as AutoScroll is.
				return this.ClientArea.AutoScrollMinSize;
			}
			set
			{
				if ( value == this.AutoScrollMinSize )
					return;

				this.clientArea.InternalSetAutoScrollMinSize( value );

				this.NotifyPropChange( PanelPropertyIds.AutoScrollMinSize );
			}
		}
		#endregion // AutoScrollMinSize

		#region AutoSizeMode property

		/// <summary>
		/// Indicates how bounds of the control are allowed to expand.
		/// </summary>
		/// <remarks>
		/// <p>The <b>AutoSizeMode</b> determines a whether a control's bounds are permitted to extend beyond
		/// the initial specified size.</p>
		/// </remarks>
		[ DefaultValue( AutoSizeMode.GrowOnly ) ]
		[ LocalizedCategory("LC_Behavior") ]
		[ LocalizedDescription("LD_UltraPanel_P_AutoSizeMode") ]
		public new AutoSizeMode AutoSizeMode
		{
			get
			{
				return base.GetAutoSizeMode( );
			}
			set
			{
				if ( value == this.AutoSizeMode )
					return;

				// Base first, then the client area; the parent, if there is one, lays out again
				// for the new sizing rule.
				base.SetAutoSizeMode( value );

				this.ClientArea.InternalSetAutoSizeMode( value );
                Control parent = Utilities.GetParent(this);
                if (null != parent)
                    parent.PerformLayout();

				this.NotifyPropChange( PanelPropertyIds.AutoSizeMode );
			}
		}
		#endregion //AutoSizeMode property

		#region BackColorInternal

		/// <summary>
		/// This property is used internally for deserialization/serialization purposes,
		/// it is not recommended for public use.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note:</b> Since <see cref="Appearance"/> can be used to
		/// format every aspect of the control, including the background color, it is 
		/// recommended that this member be used instead of the <see cref="UltraPanel.BackColor"/>.</p>
		/// </remarks>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(typeof(Color), "")]
		public Color BackColorInternal
		{
			get
			{
				return this.backColorInternal;
			}
			set
			{
				// An equal value skips the sync.
				if (this.backColorInternal == value)
					return;
				this.backColorInternal = value;

				this.SyncBackColor( );
			}
		}
		#endregion // BackColorInternal

		#region BorderStyle

        /// <summary>
        /// Indicates the type of border that appears around the control.
        /// </summary>
		/// <seealso cref="UIElementBorderStyle"/>
		/// <seealso cref="BorderStyleResolved"/>
		/// <seealso cref="ResolveAppearance"/>
		/// <seealso cref="UltraPanel.ScrollBarLook"/>
        [ DefaultValue( UIElementBorderStyle.Default ) ]
		[ LocalizedCategory("LC_Appearance") ]
		[ LocalizedDescription("LD_UltraPanel_P_BorderStyle") ]
		public UIElementBorderStyle BorderStyle
		{
			get 
			{ 
				return this.borderStyle;  
			}
			set 
			{
				if ( this.borderStyle == value )
					return;

				// An undefined value throws before anything is stored.
				if ( !System.Enum.IsDefined(typeof(UIElementBorderStyle), value) )
					throw new System.ComponentModel.InvalidEnumArgumentException( "value", (int)value, typeof(UIElementBorderStyle) );				

				this.borderStyle = value;

				// need to clear out the cached BorderStyle value so it settles
				// to the new appropriate value
				//
				StyleUtils.DirtyCachedPropertyVals( this );

				// The client area is refitted inside the border after the cached values are
				// cleared.
				this.ClientArea.InternalSetBounds( this.ControlUIElement.RectInsideBorders );

				this.NotifyPropChange( PanelPropertyIds.BorderStyle );
			}
		}
		#endregion //BorderStyle

		#region BorderStyleResolved

		/// <summary>
		/// Retreives the resovled <see cref="BorderStyle"/> property.
		/// </summary>
		/// <seealso cref="BorderStyle"/>
		/// <seealso cref="UIElementBorderStyle"/>
		/// <seealso cref="ResolveAppearance"/>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public UIElementBorderStyle BorderStyleResolved
		{
			get
			{
				object val;

				// Cached until DirtyCachedPropertyVals clears it, which BorderStyle and app style
				// changes do.
				if ( !StyleUtils.GetCachedPropertyVal( this, StyleUtils.CachedProperty.BorderStyle, out val ) )
					 val = StyleUtils.CacheBorderStylePropertyValue( this, 
						 StyleUtils.CachedProperty.BorderStyle, 
						 this.MainRole, this.BorderStyle, 
						 UIElementBorderStyle.None );

				return (UIElementBorderStyle)val;
			}
		}
		#endregion //BorderStyleResolved

		#region ShouldProvideHiddenControl

		/// <summary>
		/// Returns whether a hidden control should be provided.
		/// </summary>
		protected internal virtual bool ShouldProvideHiddenControl { get { return false; } }

		#endregion ShouldProvideHiddenControl

		#region InternalPreventDirtyOfControlElement

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal bool PreventDirtyOfControlElement 
		{ 
			get { return this.preventDirtyOfControlElement; }
			// While true, DirtyControlElement returns at once.
			set { this.preventDirtyOfControlElement = value; }
		}
		#endregion // InternalPreventDirtyOfControlElement

		#region PreventScrollingWithMouseWheel

		internal protected virtual bool PreventScrollingWithMouseWheel { get{ return false; }}
		#endregion // PreventScrollingWithMouseWheel

		#region Protected Member
		/// <summary>
		/// Accessible object for <see cref="UltraPanel"/>.
		/// </summary>
		protected class PanelAccessibleObject : UltraControlAccessibleObject
		{
			#region Private Vars

			private UltraPanel panel;

			#endregion Private Vars

			#region Constructor
			/// <summary>
			/// Constructor
			/// </summary>
			/// <param name="panel">Parent panel.</param>
			public PanelAccessibleObject( UltraPanel panel ) : base( panel )
			{
				this.panel = panel;
			}
			#endregion Constructor

			#region GetChild
			/// <summary>
			/// Gets the child at index.
			/// </summary>
			/// <param name="index">The zero-based index of the owner control’s child control.</param>
			/// <returns>[Supported by the .NET Compact Framework] The owner control’s child control.</returns>
			public override AccessibleObject GetChild(int index)
			{
				// Children in order: 0 is the client area, then the horizontal scroll bar if
				// visible, then the vertical one. With both visible, 1 is horizontal and 2
				// vertical; with only the vertical, 1 is vertical.
				if ( index < 0 || index >= this.GetChildCount() )
					return null;

				if ( index == 0 )
					return panel.ClientArea.AccessibilityObject;

				index--;
				if ( index == 0 && panel.ClientArea.IsHorizontalScrollbarVisible )
				{
					UIElement horizontalScrollBarElement = panel.ControlUIElement.GetDescendant( typeof( HorizontalScrollBarUIElement ) );

					// The element may not exist; null is returned then.
					if ( null == horizontalScrollBarElement )
						return null;

					return horizontalScrollBarElement.AccessibilityInstance;
				}

				if ( panel.ClientArea.IsHorizontalScrollbarVisible ) index--;
				if ( index == 0 && panel.ClientArea.IsVerticalScrollbarVisible )
				{
					UIElement verticalScrollBarElement = panel.ControlUIElement.GetDescendant( typeof( VerticalScrollBarUIElement ) );

					if ( null == verticalScrollBarElement )
						return null;

					return verticalScrollBarElement.AccessibilityInstance;
				}

				index--;

				return null;
			}
			#endregion GetChild

			#region GetChildCount
			/// <summary>
			/// Gets the number of children owned or parented to the accessible object.
			/// </summary>
			/// <returns>The number of children. In the base <see cref="AccessibleObject"/>, this value is always zero.</returns>
			public override int GetChildCount()
			{
				// The client area always counts; a scroll bar counts only under full trust and
				// while visible. Full trust with both bars visible gives 3.
				int result = 1;

				if ( panel.ClientArea.IsFullTrust )
				{
					if ( panel.ClientArea.IsHorizontalScrollbarVisible )
						result ++;

					if ( panel.ClientArea.IsVerticalScrollbarVisible )
						result ++;
				}

				return result;
			}
			#endregion GetChildCount

			#region GetFocused
			/// <summary>
			/// If a child object has the keyboard focus, this method returns that child object.
			/// </summary>
			/// <returns>An <see cref="AccessibleObject"/> that represents the focused object, or the object itself, 
			/// if it has the focus. Otherwise, null if no object has focus.</returns>
			public override AccessibleObject GetFocused()
			{
				// Focus and selection come from the client area, which holds the focusable
				// controls.
				return panel.ClientArea.AccessibilityObject.GetFocused();
			}
			#endregion GetFocused

			#region GetSelected
			/// <summary>
			/// If a child object is selected, this method returns the selected 
			/// <see cref="AccessibleObject"/>, otherwise, returns null.
			/// </summary>
			/// <returns>The selected child accessible object, otherwise, null.</returns>
			public override AccessibleObject GetSelected()
			{
				return panel.ClientArea.AccessibilityObject.GetSelected();
			}
			#endregion GetSelected

			#region HitTest
			/// <summary>
			/// Returns the child object at the specified screen coordinates.
			/// </summary>
			/// <param name="x">The horizontal coordinate to test.</param>
			/// <param name="y">The vertical coordinate to test.</param>
			/// <returns>[Supported by the .NET Compact Framework] An <see cref="AccessibleObject"/> that represents the child object at the specified screen coordinates.</returns>
			public override AccessibleObject HitTest(int x, int y)
			{
				Rectangle clientAreaRect = panel.ClientArea.Bounds;

				// Coordinates are in screen space, so the client area bounds are converted before
				// testing; other points go to the element tree, where the scroll bars are.
				if ( panel.RectangleToScreen( clientAreaRect ).Contains( x, y ) )
					return panel.ClientArea.AccessibilityObject;
				else
				{
					UIElement mainElement = panel.ControlUIElement;

					if ( null == mainElement )
						return null;

					return mainElement.HitTest( x, y );
				}
			}
			#endregion HitTest

			#region AccessibleRole
			/// <summary>
			/// Gets the accessible role of the control.
			/// </summary>
			public override AccessibleRole Role
			{
				get
				{
					// A Default role reports Client.
					if ( panel.AccessibleRole == AccessibleRole.Default )
						return AccessibleRole.Client;

					return base.Role;
				}
			}
			#endregion AccessibleRole

			#region State
			/// <summary>
			/// Gets the state of the control.
			/// </summary>
			public override AccessibleStates State
			{
				get
				{
					AccessibleStates states;

					// A disabled panel reports Unavailable and an invisible one Invisible; only a
					// visible, enabled panel is Focusable.
					if ( !panel.Enabled )
						states = AccessibleStates.Unavailable;
					else if ( panel.Visible )
					{
						states = AccessibleStates.Focusable;

						if ( panel.ContainsFocus )
							states |= AccessibleStates.Focused;
					}
					else
						states = AccessibleStates.Invisible;

					// Empty bounds add Offscreen to whichever state was chosen.
					if ( this.Bounds.IsEmpty )
						states |= AccessibleStates.Offscreen;

					return states;
				}
			} 
			#endregion State

			#region Panel property
			/// <summary>
			/// Gets the parent <see cref="UltraPanel"/>.
			/// </summary>
			public UltraPanel Panel { get { return this.panel; } }

			#endregion Panel property
		}
		#endregion Protected Member

		#region Private Members
		/// <summary>
		/// Custom Control Collection object that does not allow adding or removing controls.
		/// </summary>
		private class UltraPanelControlCollection : ControlCollection
		{
			#region Private Members

			private UltraPanel owner;

			#endregion // Private Members	
		
			#region Constructor

			internal UltraPanelControlCollection( UltraPanel owner ) : base( owner )
			{
				this.owner = owner;
			}

			#endregion // Constructor

			#region Basic

			internal void InternalAdd( Control control )
			{
				// The constructor adds the client area through here, past the Add override that
				// throws.
				base.Add( control );
			}

			#endregion // Basic

			#region Unsupported Methods

			/// <summary>
			/// Overriden. Adding new controls is not supported and will thrown an exception.
			/// </summary>
			/// <param name="value">Control to add.</param>
			public override void Add( Control value )
			{
				// Controls belong in ClientArea; every public change to this collection throws.
				throw new System.InvalidOperationException( SR.GetString("UltraPanel_InvalidOperationException_CannotModifyControls") );
			}

			/// <summary>
			/// Overriden. Adding new controls is not supported and will thrown an exception.
			/// </summary>
			/// <param name="controls">Controls to add.</param>
			public override void AddRange( Control[] controls )
			{
				throw new System.InvalidOperationException( SR.GetString("UltraPanel_InvalidOperationException_CannotModifyControls") );
			}

			/// <summary>
			/// Overriden. Clearing controls is not supported and will thrown an exception.
			/// </summary>
			public override void Clear()
			{
				throw new System.InvalidOperationException( SR.GetString("UltraPanel_InvalidOperationException_CannotModifyControls") );
			}

			/// <summary>
			/// Overriden. Removing individual controls is not supported and will thrown an exception.
			/// </summary>
			/// <param name="value">Control to remove.</param>
			public override void Remove( Control value )
			{
				throw new System.InvalidOperationException( SR.GetString("UltraPanel_InvalidOperationException_CannotModifyControls") );
			}

			/// <summary>
			/// Overriden. Removing individual controls by key is not supported and will thrown an exception.
			/// </summary>
			/// <param name="key">Control key.</param>
			public override void RemoveByKey( string key )
			{
				throw new System.InvalidOperationException( SR.GetString("UltraPanel_InvalidOperationException_CannotModifyControls") );
			}

			/// <summary>
			/// Overriden. Changing the index of child controls is not supported and will thrown an exception.
			/// </summary>
			/// <param name="child">Child control.</param>
			/// <param name="newIndex">New index..</param>
			public override void SetChildIndex( Control child, int newIndex )
			{
				throw new System.InvalidOperationException( SR.GetString("UltraPanel_InvalidOperationException_CannotModifyControls") );
			}

			/// <summary>
			/// Returns true.
			/// </summary>
			public override bool IsReadOnly
			{
				get { return true; }
			}

			#endregion // Unsupported Methods	
		}
		#endregion // Private Members	

        #region UltraPanelRole
        /// <summary>
		/// A class derived from <b>UltraControlRole</b> that exposes the panel-specific roles in addition to the standard ones.
		/// </summary>
        protected internal class UltraPanelRole : UltraControlRole
		{
			private string[] cachedRoleNames;

			/// <summary>
			/// Initializes a new instance of the <see cref="UltraPanelRole"/> class.
			/// </summary>
			/// <param name="control">The parent <see cref="T:UltraPanel"></see> instance constructing the role.</param>
            public UltraPanelRole(UltraPanel control)
                : base(control, StyleUtils.GetComponentName( StyleUtils.ComponentType.UltraPanel ) )

			{
                this.PropertiesCacheCount = 26;
			}

			/// <summary>
			/// returns the an array of the role names that are supported by this element
			/// </summary>
			/// <returns></returns>
			protected override string[] GetRoleNames()
			{
				// The role names are fetched once per role and reused.
				if (null == this.cachedRoleNames)
					this.cachedRoleNames = StyleUtils.GetSortedRoleNamesForCaching();

				return this.cachedRoleNames;
			}

			/// <summary>
			/// called when a style property is changed
			/// </summary>		
			protected override void OnStyleChanged()
			{
                UltraPanel control = this.Component as UltraPanel;

                // A role whose component isn't an UltraPanel ignores style changes.
                if ( null == control )
					return;

				control.OnAppStyleChanged();
			}
		}
		#endregion UltraPanelRole

		#endregion Private Members	
        #region Events
        
        #region ClickClient

		/// <summary>
		/// Occurs when the control is clicked.
		/// </summary>
		[LocalizedCategory("LC_Action")]
		[LocalizedDescription("LD_UltraPanel_E_ClickClient")]
		public event System.EventHandler ClickClient
		{
			add
			{
				this.EventsOptimized.AddHandler( UltraPanel.EVENT_CLICKCLIENT, value );
			}
			remove
			{
				this.EventsOptimized.RemoveHandler( UltraPanel.EVENT_CLICKCLIENT, value );
			}
		}
		#endregion ClickClient

		#region DoubleClickClient

		/// <summary>
		/// Occurs when the control is double-clicked.
		/// </summary>
		[LocalizedCategory("LC_Action")]
		[LocalizedDescription("LD_UltraPanel_E_DoubleClickClient")]
		public event System.EventHandler DoubleClickClient
		{
			add
			{
				this.EventsOptimized.AddHandler( UltraPanel.EVENT_DOUBLECLICKCLIENT, value );
			}
			remove
			{
				this.EventsOptimized.RemoveHandler( UltraPanel.EVENT_DOUBLECLICKCLIENT, value );
			}
		}
		#endregion DoubleClickClient

		#region MouseClickClient
		
		/// <summary>
		/// Occurs when the control is clicked with a mouse.
		/// </summary>
		[LocalizedCategory("LC_Action")]
		[LocalizedDescription("LD_UltraPanel_E_MouseClickClient")]
		public event System.Windows.Forms.MouseEventHandler MouseClickClient
		{
			add
			{
				this.EventsOptimized.AddHandler( UltraPanel.EVENT_MOUSECLICKCLIENT, value );
			}
			remove
			{
				this.EventsOptimized.RemoveHandler( UltraPanel.EVENT_MOUSECLICKCLIENT, value );
			}
		}
		#endregion MouseClickClient
	
		#region MouseDoubleClickClient
		
		/// <summary>
		/// Occurs when the control is double-clicked.
		/// </summary>
		[LocalizedCategory("LC_Action")]
		[LocalizedDescription("LD_UltraPanel_E_MouseDoubleClickClient")]
		public event System.Windows.Forms.MouseEventHandler MouseDoubleClickClient
		{
			add
			{
				this.EventsOptimized.AddHandler( UltraPanel.EVENT_MOUSEDOUBLECLICKCLIENT, value );
			}
			remove
			{
				this.EventsOptimized.RemoveHandler( UltraPanel.EVENT_MOUSEDOUBLECLICKCLIENT, value );
			}
		}
		#endregion MouseDoubleClickClient

		#region MouseDownClient
		
		/// <summary>
		/// Occurs when the mouse pointer is over the control and a mouse button is pressed.
		/// </summary>
		[LocalizedCategory("LC_Mouse")]
		[LocalizedDescription("LD_UltraPanel_E_MouseDownClient")]
		public event System.Windows.Forms.MouseEventHandler MouseDownClient
		{
			add
			{
				this.EventsOptimized.AddHandler( UltraPanel.EVENT_MOUSEDOWNCLIENT, value );
			}
			remove
			{
				this.EventsOptimized.RemoveHandler( UltraPanel.EVENT_MOUSEDOWNCLIENT, value );
			}
		}
		#endregion MouseDownClient

		#region MouseEnterClient
		
		/// <summary>
		/// Occurs when the mouse pointer enters the control.
		/// </summary>
		[LocalizedCategory("LC_Mouse")]
		[LocalizedDescription("LD_UltraPanel_E_MouseEnterClient")]
		public event System.EventHandler MouseEnterClient
		{
			add
			{
				this.EventsOptimized.AddHandler( UltraPanel.EVENT_MOUSEENTERCLIENT, value );
			}
			remove
			{
				this.EventsOptimized.RemoveHandler( UltraPanel.EVENT_MOUSEENTERCLIENT, value );
			}
		}
		#endregion MouseEnterClient
    
		#region MouseHoverClient
		
		/// <summary>
		/// Occurs when the mouse pointer hovers over the control.
		/// </summary>
		[LocalizedCategory("LC_Mouse")]
		[LocalizedDescription("LD_UltraPanel_E_MouseHoverClient")]
		public event System.EventHandler MouseHoverClient
		{
			add
			{
				this.EventsOptimized.AddHandler( UltraPanel.EVENT_MOUSEHOVERCLIENT, value );
			}
			remove
			{
				this.EventsOptimized.RemoveHandler( UltraPanel.EVENT_MOUSEHOVERCLIENT, value );
			}
		}
		#endregion MouseHoverClient
    
		#region MouseLeaveClient
		
		/// <summary>
		/// Occurs when the mouse pointer leaves the control.
		/// </summary>
		[LocalizedCategory("LC_Mouse")]
		[LocalizedDescription("LD_UltraPanel_E_MouseLeaveClient")]
		public event System.EventHandler MouseLeaveClient
		{
			add
			{
				this.EventsOptimized.AddHandler( UltraPanel.EVENT_MOUSELEAVECLIENT, value );
			}
			remove
			{
				this.EventsOptimized.RemoveHandler( UltraPanel.EVENT_MOUSELEAVECLIENT, value );
			}
		}
		#endregion MouseLeaveClient
	
		#region MouseMoveClient
		
		/// <summary>
		/// Occurs when the mouse pointer is moved over the control.
		/// </summary>
		[LocalizedCategory("LC_Mouse")]
		[LocalizedDescription("LD_UltraPanel_E_MouseMoveClient")]
		public event System.Windows.Forms.MouseEventHandler MouseMoveClient
		{
			add
			{
				this.EventsOptimized.AddHandler( UltraPanel.EVENT_MOUSEMOVECLIENT, value );
			}
			remove
			{
				this.EventsOptimized.RemoveHandler( UltraPanel.EVENT_MOUSEMOVECLIENT, value );
			}
		}
		#endregion MouseMoveClient
    
		#region MouseUpClient
		
		/// <summary>
		/// Occurs when the mouse pointer is over the control and a mouse button is released.
		/// </summary>
		[LocalizedCategory("LC_Mouse")]
		[LocalizedDescription("LD_UltraPanel_E_MouseUpClient")]
		public event System.Windows.Forms.MouseEventHandler MouseUpClient
		{
			add
			{
				this.EventsOptimized.AddHandler( UltraPanel.EVENT_MOUSEUPCLIENT, value );
			}
			remove
			{
				this.EventsOptimized.RemoveHandler( UltraPanel.EVENT_MOUSEUPCLIENT, value );
			}
        }
        #endregion MouseUpClient
        
		#region MouseWheelClient

		/// <summary>
		/// Occurs when the mouse wheel is rotated.
		/// </summary>
		[LocalizedCategory("LC_Mouse")]
		[LocalizedDescription("LD_UltraPanel_E_MouseWheelClient")]
		public event System.Windows.Forms.MouseEventHandler MouseWheelClient
		{
			add
			{
				this.EventsOptimized.AddHandler( UltraPanel.EVENT_MOUSEWHEELCLIENT, value );
			}
			remove
			{
				this.EventsOptimized.RemoveHandler( UltraPanel.EVENT_MOUSEWHEELCLIENT, value );
			}
        }
        #endregion MouseWheelClient

		#region Events Members

		/// <summary>
		/// Keys for EventsOptimized; each is a distinct object, so no two events share handlers.
		/// </summary>
		private static readonly object EVENT_CLICKCLIENT			= new object();
		private static readonly object EVENT_DOUBLECLICKCLIENT		= new object();
		private static readonly object EVENT_MOUSECLICKCLIENT		= new object();
		private static readonly object EVENT_MOUSEDOUBLECLICKCLIENT	= new object();
		private static readonly object EVENT_MOUSEDOWNCLIENT		= new object();
		private static readonly object EVENT_MOUSEENTERCLIENT		= new object();
		private static readonly object EVENT_MOUSEHOVERCLIENT		= new object();
		private static readonly object EVENT_MOUSELEAVECLIENT		= new object();
		private static readonly object EVENT_MOUSEMOVECLIENT		= new object();
		private static readonly object EVENT_MOUSEUPCLIENT			= new object();
		private static readonly object EVENT_PAINTCLIENT			= new object();
		private static readonly object EVENT_SCROLL					= new object();
		private static readonly object EVENT_MOUSEWHEELCLIENT		= new object();
        #endregion  Events Members
        #endregion Events

		#region IGestureConsumer Implementation

		/// <summary>
		/// The interface members are explicit and forward to virtual helpers, which subclasses can
		/// override.
		/// </summary>
		int IGestureConsumer.ConvertItemsToScrollUnits( UIElement containerElement, Orientation orientation, int items )
		{
			return this.ConvertItemsToScrollUnitsHelper( containerElement, orientation, items );
		}

		int IGestureConsumer.ConvertPixelsToScrollUnits( UIElement containerElement, Orientation orientation, int pixels )
		{
			return this.ConvertPixelsToScrollUnitsHelper( containerElement, orientation, pixels );
		}

		GestureInfo IGestureConsumer.GetGestureInfo( Point clientPos )
		{
			return this.GetGestureInfoHelper( clientPos );
		}

		bool IGestureConsumer.StartDragSelection( UIElement containerElement, Keys modifierKeys, out System.Collections.Generic.IEnumerable<ISelectableItem> initialSelection, out Type selectableItemType )
		{
			return this.StartDragSelectionHelper( containerElement, modifierKeys, out initialSelection, out selectableItemType );
		}

		bool IGestureConsumer.GesturesEnabled
		{
			get { return this.GesturesEnabledHelper( ); }
		}

		bool IGestureConsumer.SupportsPressAndHold( Point clientPos )
		{
			return this.SupportsPressAndHoldHelper( clientPos );
		}

		SupportedPanningActions IGestureConsumer.GetSupportedPanningActions( UIElement containerElement, Point clientPos )
		{
			return this.GetSupportedPanningActionsHelper( containerElement, clientPos );
		}

		#region GesturesEnabled

		/// <summary>
		/// Specifies whether the control should receive notifications of gestures and translate them into member functions and provide events.
		/// </summary>
		[ LocalizedDescription("LD_UltraPanel_P_GesturesEnabled") ]
		[ LocalizedCategory("LC_Touch") ]
		public DefaultableBoolean GesturesEnabled
		{
			get{ return this.gesturesEnabled; }
			set
			{
				if ( value != this.gesturesEnabled )
				{
					// Validated only when the value changes; an undefined value throws and leaves
					// the old one.
					if ( !Enum.IsDefined( typeof(DefaultableBoolean), value ) )
						throw new System.ComponentModel.InvalidEnumArgumentException( "value", (int)value, typeof(DefaultableBoolean) );					

					this.gesturesEnabled = value;

					this.NotifyPropChange( PanelPropertyIds.GesturesEnabled );
				}
			}
		}

		/// <summary>
		/// Returns if GesturesEnabled has been set.
		/// </summary>
		/// <returns>True if GesturesEnabled has been set.</returns>
		protected bool ShouldSerializeGesturesEnabled() { return this.gesturesEnabled != DefaultableBoolean.Default; }

		/// <summary>
		/// Resets GesturesEnabled back to it's default.
		/// </summary>
		public void ResetGesturesEnabled() { this.GesturesEnabled = DefaultableBoolean.Default; }

		/// <summary>
		/// Returns the resolved value of the <see cref="GesturesEnabled"/> property.
		/// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public bool GesturesEnabledResolved
		{
			get
			{
				DefaultableBoolean isEnabled = this.gesturesEnabled;

				// An explicit True or False wins; Default defers to the shared
				// UltraControlBase.GesturesEnabled.
				if ( DefaultableBoolean.Default != isEnabled ) 
					return DefaultableBoolean.True == this.gesturesEnabled;

				return UltraControlBase.GesturesEnabled;
			}
		}

		#endregion //GesturesEnabled

		/// <summary>
		/// Raises a gesture event of the specified type.  Events are always raised asynchronously.
		/// </summary>
		/// <param name="eventId">The <see cref="Gesture"/> event id.</param>
		/// <param name="eventArgs">The arguments of the event.  Nulls are not allowed</param>
		protected virtual void RaiseEventHelper( GestureEventIds eventId, System.EventArgs eventArgs )
		{
			UltraControlBase.RaiseGestureEvent( this, eventId, eventArgs );
		}

		#region Virtual Overrides

		/// <summary>
		/// Called to convert item to scroll units.
		/// </summary>
		/// <param name="containerElement">Container element.</param>
		/// <param name="orientation">Orientation.</param>
		/// <param name="items">Items.</param>
		/// <returns>Scroll units.</returns>
		protected virtual int ConvertItemsToScrollUnitsHelper( UIElement containerElement, Orientation orientation, int items )
		{
			// One item is one scroll unit.
			return items;
		}

		/// <summary>
		/// Called to convert pixels to scroll units.
		/// </summary>
		/// <param name="containerElement">Container element.</param>
		/// <param name="orientation">Orientation.</param>
		/// <param name="pixels">Pixels.</param>
		/// <returns>Scroll units.</returns>
		protected virtual int ConvertPixelsToScrollUnitsHelper( UIElement containerElement, Orientation orientation, int pixels )
		{
			// One pixel is one scroll unit.
			return pixels;
		}

		/// <summary>
		/// Called to get the gesture info given the specified mouse location.
		/// </summary>
		/// <param name="clientPos">Mouse location to get the gesture info for.</param>
		/// <returns>Gesture info for the specified mouse location.</returns>
		protected virtual GestureInfo GetGestureInfoHelper( Point clientPos )
		{
            // No gesture modes anywhere.
            return new GestureInfo( null, null, GestureModes.None, null );
        }

		/// <summary>
		/// Called to start drag selection.
		/// </summary>
		/// <param name="containerElement">Container element.</param>
		/// <param name="modifierKeys">Modifier keys.</param>
		/// <param name="initialSelection">Initial selection.</param>
		/// <param name="selectableItemType">Selectable item type.</param>
		/// <returns>True if drag selection was started successfully.</returns>
		protected virtual bool StartDragSelectionHelper( UIElement containerElement, Keys modifierKeys, out System.Collections.Generic.IEnumerable<ISelectableItem> initialSelection, out Type selectableItemType )
		{
			initialSelection = null;
			selectableItemType = null;
			// No drag selection; the out parameters are set to null.
			return false;
		}

		/// <summary>
		/// Called to check if gestures are enabled.
		/// </summary>
		/// <returns>True if gestures are enabled; otherwise false.</returns>
		protected virtual bool GesturesEnabledHelper( )
		{
			// A disabled panel never handles gestures, whatever GesturesEnabled says.
			return this.Enabled && this.GesturesEnabledResolved;
		}

		/// <summary>
		/// Called to check if gesture supports press and hold.
		/// </summary>
		/// <param name="clientPos">Client position.</param>
		/// <returns>True if press and hold is supported over the specified location.</returns>
		protected virtual bool SupportsPressAndHoldHelper( Point clientPos )
		{
			// Press and hold is allowed everywhere.
			return true;
		}

		/// <summary>
		/// Called to get the supported panning actions at hte specified location.
		/// </summary>
		/// <param name="containerElement">Container element.</param>
		/// <param name="clientPos">Client position.</param>
		/// <returns>Supported panning actions.</returns>
		protected virtual SupportedPanningActions GetSupportedPanningActionsHelper( UIElement containerElement, Point clientPos )
		{
			// No panning anywhere.
			return SupportedPanningActions.None;
		}

		/// <summary>
		/// Performs the default click action, i.e. selecting the element.
		/// </summary>
		/// <param name="eventArgs">Event args.</param>
		/// <returns>True if default action was performed.</returns>
		protected virtual bool PerformDefaultActionHelper( GestureEventArgs eventArgs )
		{
			return false;
		}

		/// <summary>
		/// Starts the gesture. Typically called when a press and hold gesture starts.
		/// </summary>
		/// <param name="gesture">The gesture that's starting.</param>
		protected virtual void StartGestureHelper( Gesture gesture )
		{
		}

		#endregion //Virtual Overrides

		// Methods called from the I-Interface (interface methods can not be overriden hence these methods).
		#region Methods called from the Interface
		void IGestureConsumer.StartGesture( Gesture gesture )
		{
			this.StartGestureHelper( gesture );
		}

		void IGestureConsumer.RaiseEvent( GestureEventIds eventId, System.EventArgs eventArgs )
		{
			this.RaiseEventHelper( eventId, eventArgs );
		}

		bool IGestureConsumer.PerformDefaultAction( GestureEventArgs eventArgs )
		{
			return this.PerformDefaultActionHelper( eventArgs );
		}
		#endregion //Methods called from the Interface

		#endregion //IGestureConsumer Implementation
    }
	#endregion // UltraPanel Class
}
