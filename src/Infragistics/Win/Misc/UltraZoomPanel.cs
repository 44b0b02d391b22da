using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.Misc
{
    /// <summary>
    /// UltraZoomPanel is modified UltraPanel that allows zooming and panning.
    /// </summary>
    [ToolboxItem(true)]
    [DefaultProperty("ZoomProperties")]
    [DefaultEvent("ZoomFactorChanged")]
    [LicenseProvider(typeof(UltraLicenseProvider))]
    [LocalizedDescription("LD_UltraZoomPanel")]
    public class UltraZoomPanel : UltraPanel, IZoomProvider, ISupportInitialize
    {
        #region Constants

        private const double PAN_THRESHOLD = 0.001;
        private const float MOUSEWHEEL_ZOOM_DIVIDER = 10;
        private const string HIDDEN_CONTROL_NAME = "Infragistics.UltraZoomPanel.Hidden.Internal.ScrollControl";

        #endregion //Constants

        #region Private Vars

        private static readonly object EVENT_ZOOMFACTORCHANGED = new object();

        private ZoomProperties zoomProperties;
        private ZoomManager manager;

        private Point lastMouseDownPoint = Point.Empty;

        private bool mousePanningInProcess;

        private float? pendingZoomFactorToApply;

        private bool isInitializing;

        private Size? assignedAutoScrollMinSize;

        #endregion //Private Vars

        #region Constructor

        /// <summary>
        /// Initializes a new <see cref="UltraZoomPanel"/> instance.
        /// </summary>
        public UltraZoomPanel()
        {
            this.manager = new ZoomManager(this);
            this.ClientArea.InternalSetAutoScroll(true);
        }

        #endregion //Constructor

        #region Properties

        #region Public Properties

        #region AutoScrollMinSize
        /// <summary>
        /// Determines the size of the auto scrolled area of the underlying client area.
        /// </summary>
        [DefaultValue(typeof(Size),"0,0")]
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_UltraPanel_P_AutoScrollMinSize")]
        public new Size AutoScrollMinSize
        {
            get
            {
                // Returns Size.Empty when nothing was assigned, not the base value.
                if (this.assignedAutoScrollMinSize.HasValue)
                    return this.assignedAutoScrollMinSize.Value;

                return Size.Empty;
            }
            set
            {
                // Assigning Size.Empty while nothing is assigned returns here. The client size
                // then keeps driving the scrollable area.
                if (this.AutoScrollMinSize == value)
                    return;

                this.assignedAutoScrollMinSize = value;
                base.AutoScrollMinSize = value;
                this.VerifyScrollableArea(this.ZoomProperties.ZoomFactor);
            }
        }
        #endregion //AutoScrollMinSize

        #region ZoomProperties

        /// <summary>
        /// Configures and controls the runtime behavior and appearance of the zooming functionality of <see cref="UltraZoomPanel"/>
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("UltraZoomPanel_P_ZoomProperties")]
        public ZoomProperties ZoomProperties
        {
            get
            {
                // Created lazily and subscribed once, so property changes reach
                // OnSubObjectPropChange.
                if(this.zoomProperties == null)
                {
                    this.zoomProperties = new ZoomProperties();
                    this.zoomProperties.SubObjectPropChanged += this.SubObjectPropChangeHandler;                    
                }
                return this.zoomProperties;
            }
        }

        /// <summary>
        /// Indicates if the <see cref="ZoomProperties"/> should be serialized at design time.
        /// Returns false if all <see cref="ZoomProperties"/>' properties are set to their default values; otherwise it returns true.
        /// </summary>
        /// <value><b>true</b> if this <see cref="ZoomProperties"/> has been modified from their default values, <b>false</b> otherwise.</value>        
        protected bool ShouldSerializeZoomProperties()
        {
            // Checks the field so that asking whether to serialize never creates the properties.
            return this.zoomProperties != null && this.zoomProperties.ShouldSerialize();                        
        }

        /// <summary>
        /// Resets all <see cref="ZoomProperties"/> to their default values.
        /// </summary>       
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetZoomProperties()
        {
            if(this.ShouldSerializeZoomProperties())
                this.zoomProperties.Reset();    
        }

        #endregion //ZoomProperties

        #endregion //Public Properties

        #region Private Properties

        private ZoomPanelMessageFilter Filter { get { return ZoomPanelMessageFilter.Instance; } }

        #endregion //Private Properties

        #endregion //Properties

        #region Methods

        #region Private Methods

        internal void OnZoomFactorChanged(float newZoomFactor)
        {
            // While initializing, the factor is kept so EndInit can apply it again once all
            // children exist. The zoom is still applied now as well.
            if (this.isInitializing)
                this.pendingZoomFactorToApply = newZoomFactor;
            else
                this.pendingZoomFactorToApply = null;

            Dictionary<Control, AnchorStyles> dict = null;
            try
            {
                this.BeginUpdate();
                // Anchors are set to Left|Top while the scrollable area changes, so anchored
                // children are not moved or stretched by that resize. Only controls that were not
                // already Left|Top are recorded, and only those are restored.
                dict = this.StoreAnchors(this.ClientArea.Controls);

                this.VerifyScrollableArea(newZoomFactor);
                foreach (Control child in this.ClientArea.Controls)
                {
                    this.manager.ZoomControl(child);
                }
            }
            finally
            {
                // dict is null when StoreAnchors threw, and then there is nothing to restore.
                // EndUpdate always runs so it stays paired with BeginUpdate.
                if (dict != null)
                    this.RestoreAnchors(dict);

                this.EndUpdate();
            }
            // Raised after EndUpdate and outside the try block, so it is not raised when zooming
            // threw.
            this.RaiseZoomFactorChangedEvent();
        }

        /// <summary>
        /// Returns a true if the passed ZoomGestureEventArgs points either to zoom in, false is it is a zoom out gesture.
        /// </summary>
        /// <param name="eventArgs">ZoomGestureEventArgs.</param>
        private bool IsZoomInMovement(Infragistics.Win.Touch.ZoomGestureEventArgs eventArgs)
        {
            int currentDistance = eventArgs.Distance;
            Point origin = eventArgs.Origin;
            Point center = eventArgs.Center;
            double currentDistFromOrigin = Utilities.GetDistance(center, origin);

            // Distance is integer-divided before comparing. For example, Distance 100 with the
            // center 40 px from the origin gives 50 > 40, which counts as zoom in. A center 60 px
            // away counts as zoom out.
            return currentDistance / 2 > currentDistFromOrigin;
        }

        private int GetScrollUnitsFromPixels(Orientation orientation, int pixels)
        {
            if (pixels == 0)
                return 0;

            ScrollBarInfo si = orientation == Orientation.Horizontal ? ClientArea.GetHorizontalScrollbarInfo() : ClientArea.GetVerticalScrollbarInfo();

            // range is the scrollbar's Maximum minus its MaximumDragValue, less the thickness of
            // the opposite scrollbar.
            int range = si.Maximum - si.MaximumDragValue;
            ScrollBarLook scrollBarLook = this.HasScrollBarLook ? this.ScrollBarLook : null;
            range -= (Orientation.Horizontal == orientation
                ? 
                (scrollBarLook != null
                ? scrollBarLook.GetVerticalScrollBarWidthResolved(this, this)
                : ScaledSystemInformation.GetVerticalScrollBarWidth(this)
                )
                : (scrollBarLook != null
                ? scrollBarLook.GetHorizontalScrollBarHeightResolved(this, this)
                : ScaledSystemInformation.GetHorizontalScrollBarHeight(this)
                  )
                );

            // Ratios below PAN_THRESHOLD yield no scrolling. For example, with range 283 and
            // pixels 50 the ratio is about 0.177. With MaximumDragValue 700 and Minimum 0 that
            // gives Round(700 * 0.177) = 124 units.
            double scrollUnitToPixelRatio = pixels / (double)range;
            if (Math.Abs(scrollUnitToPixelRatio) < PAN_THRESHOLD)
                return 0;

            int scrollableRange = si.MaximumDragValue - si.Minimum;
            return (int)Math.Round(scrollableRange * scrollUnitToPixelRatio);
        }

        private void PerformMousePan(Point currentLocation)
        {
            #region Horizontal
            int panOffset = this.lastMouseDownPoint.X - currentLocation.X;
            int panOffsetInScrollUnits = this.GetScrollUnitsFromPixels(Orientation.Horizontal, panOffset);

            // lastMouseDownPoint advances only when the move produced scroll units. Small moves
            // therefore add up until they cross the threshold instead of being lost.
            if (panOffsetInScrollUnits != 0)
            {
                ScrollBarInfo scrollBarInfo = this.ClientArea.GetHorizontalScrollbarInfo();
                this.ClientArea.UpdateScrollInfo(new ScrollEventArgs(ScrollEventType.ThumbPosition, scrollBarInfo.Value + panOffsetInScrollUnits), false, scrollBarInfo);
                this.lastMouseDownPoint.X = currentLocation.X;
            }
            #endregion //Horizontal            

            #region Vertical
            int panOffsetY = this.lastMouseDownPoint.Y - currentLocation.Y;
            int panOffsetYInScrollUnits = this.GetScrollUnitsFromPixels(Orientation.Vertical, panOffsetY);

            if (panOffsetYInScrollUnits != 0)
            {
                ScrollBarInfo scrollBarInfo = this.ClientArea.GetVerticalScrollbarInfo();
                this.ClientArea.UpdateScrollInfo(new ScrollEventArgs(ScrollEventType.ThumbPosition, scrollBarInfo.Value + panOffsetYInScrollUnits), true, scrollBarInfo);
                this.lastMouseDownPoint.Y = currentLocation.Y;
            }
            #endregion //Vertical
        }        

        private void RestoreAnchors(Dictionary<Control, AnchorStyles> anchors)
        {
            foreach (Control control in anchors.Keys)
                control.Anchor = anchors[control];
        }

        private Dictionary<Control, AnchorStyles> StoreAnchors(Control.ControlCollection controls)
        {
            Dictionary<Control, AnchorStyles> anchors = new Dictionary<Control, AnchorStyles>();

            foreach (Control control in controls)
            {
                AnchorStyles anchorStyle = control.Anchor;

                if (anchorStyle != (AnchorStyles.Left | AnchorStyles.Top))
                {
                    anchors[control] = control.Anchor;
                    control.Anchor = AnchorStyles.Left | AnchorStyles.Top;
                }
            }

            return anchors;
        }

        private void StopMousePan()
        {
            this.mousePanningInProcess = false;
            this.lastMouseDownPoint = Point.Empty;
        }

        private void RaiseZoomFactorChangedEvent()
        {
            EventHandler eh = (EventHandler)this.EventsOptimized[EVENT_ZOOMFACTORCHANGED];
            if (eh != null)
            {
                eh(this, EventArgs.Empty);
            }
        }

        private void PerformMouseWheelZoom (MouseEventArgs e)
        {
            ZoomProperties zoomProps = this.ZoomProperties;
            if (zoomProps.MouseInteractionIsAllowed(true))
            {
                // One notch, a Delta of 120 with MouseWheelScrollDelta 120, changes the factor by
                // 120 / 120 / 10 = 0.1. A negative Delta zooms out.
                zoomProps.ZoomFactor += (float)e.Delta / SystemInformation.MouseWheelScrollDelta / MOUSEWHEEL_ZOOM_DIVIDER;
                HandledMouseEventArgs handledArgs = e as HandledMouseEventArgs;
                // Marks the wheel event as handled so it is not processed further as a scroll.
                if (handledArgs != null)
                    handledArgs.Handled = true;
            }
        }

        private void VerifyScrollableArea(float zoomFactor)
        {
            // An assigned AutoScrollMinSize takes precedence over the client size as the unzoomed
            // base of the scrollable area.
            Size size = this.assignedAutoScrollMinSize.HasValue ? this.assignedAutoScrollMinSize.Value : this.ClientSize;

            int scaledPanelWidth = Utilities.GetZoomedValue(size.Width, zoomFactor, false);
            int scaledPanelHeight = Utilities.GetZoomedValue(size.Height, zoomFactor, false);

            this.ClientArea.InternalSetAutoScrollMinSize(new Size(scaledPanelWidth, scaledPanelHeight));
        }        

        #endregion //Private Methods

        #endregion //Methods

        #region Events
        /// <summary>
        /// Occurs when the UltraZoomPanel's Zoom factor has been changed
        /// </summary>
        [LocalizedCategory("LC_PropertyChanged")]
        [LocalizedDescription("LD_UltraZoomPanel_E_ZoomFactorChanged")]
        public event EventHandler ZoomFactorChanged
        {
            add { this.EventsOptimized.AddHandler(EVENT_ZOOMFACTORCHANGED, value); }
            remove { this.EventsOptimized.RemoveHandler(EVENT_ZOOMFACTORCHANGED, value); }
        }
        #endregion //Events

        #region Base class Overrides

        #region OnSubObjectPropChange
        /// <summary>
        /// Called when a sub-object has a property that has been changed and needs to notify its owner.
        /// </summary>
        /// <param name="propChangeInfo">Property change notification information</param>
        /// <exception cref="System.ArgumentNullException">propChangeInfo is null</exception>
        /// <exception cref="System.InvalidOperationException">This exception will be thrown if the Source of the propChangeInfo differs from the sub-object this owner listens to for notifications.</exception>
        /// <remarks><p class="body">The method is typically implemented to listen for property changes in one or more sub-objects. It checks the Source of the <b>PropChangeInfo</b> and determines the type of this property by examining the FirstChangeObject's PropId and takes some action in response to the change. This implementation may choose to pass the notification along (by calling NotifyPropChange with the sams PropChangeInfo) to other sub-objects and/or other listeners (typically the control that this object is a subobject of).</p>
        /// </remarks>
        protected override void OnSubObjectPropChange(PropChangeInfo propChangeInfo)
        {
            if (propChangeInfo.Source == this.zoomProperties)
            {
                switch ((ZoomPropertyIds)propChangeInfo.PropId)
                {
                    case ZoomPropertyIds.ZoomFactor:
                        this.OnZoomFactorChanged(this.zoomProperties.ZoomFactor);
                        break;
                }
            }
            else
                base.OnSubObjectPropChange(propChangeInfo);
        }
        #endregion //OnSubObjectPropChange

        #region Dispose

        /// <summary>
        /// Disposes of the object.
        /// </summary>
        /// <param name="disposing">True if Dispose was called by another object</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.zoomProperties != null)
                {
                    // Unsubscribes before disposing so the properties no longer hold a handler
                    // into this panel.
                    this.zoomProperties.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

                    this.zoomProperties.Dispose();
                    this.zoomProperties = null;
                }

                if (this.manager != null)
                    this.manager.Dispose();
                this.manager = null;
            }

            base.Dispose(disposing);
            GC.SuppressFinalize(this);
        }
        #endregion //Dispose

        #endregion //Base class Overrides

        #region IZoomProvider

        #region Implementation        

        float IZoomProvider.ZoomFactor
        {
            get { return this.ZoomProperties.ZoomFactor; }
        }

        Point IZoomProvider.Offsets
        {
            // A hidden scrollbar contributes an offset of 0 in its direction.
            get { return new Point(this.HorizontalScrollProperties.Visible ? this.HorizontalScrollProperties.Value : 0, this.VerticalScrollProperties.Visible ? this.VerticalScrollProperties.Value : 0); }
        }

        #endregion //Implementation

        #endregion //IZoomProvider

        #region Base overrides- no need for these to be serialized

        #region ShouldProvideHiddenControl

        /// <summary>
        /// Indicates whether to construct the hidden control. Overriden by IZoomProvider
        /// </summary>
        protected internal override bool ShouldProvideHiddenControl
        {
            get
            {
                // any value > 1 ensures the hidden control will be provided, which will ensure
                // the panel can scroll
                return this.zoomProperties != null && this.zoomProperties.ZoomFactor > 1;
            }
        }
        #endregion //ShouldProvideHiddenControl

        #region SupportsZooming
        /// <summary>
        /// Always returns false.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable( false )]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override bool SupportsZooming { get { return false; } }
        #endregion //SupportsZooming

        #region ZoomFactor
        /// <summary>
        /// Zoom factor of 1.0- no scaling. 
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new float ZoomFactor { get { return 1f; } }
        #endregion //ZoomFactor

        #region AutoScroll
        /// <summary>
        /// Always returns true
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new bool AutoScroll 
        { 
            get { return true; }
            // Assignments are ignored; the client area's auto-scroll is switched on in the
            // constructor.
            set { }
        }
        #endregion //AutoScroll

        #region PreventScrollingWithMouseWheel

        /// <summary>
        /// Overriden by subclasses for determining if scrolling with mouse wheel should be disabled.
        /// </summary>
        protected internal override bool PreventScrollingWithMouseWheel
        {
            get
            {
                // While mouse interaction is allowed, the wheel zooms instead of scrolling.
                return this.ZoomProperties.MouseInteractionIsAllowed(true);
            }
        }

        #endregion //PreventScrollingWithMouseWheel		

		#region GetGestureInfoHelper

		/// <summary>
		/// Overriden by subclasses for providing gesture info.
		/// </summary>
		protected override Win.Touch.GestureInfo GetGestureInfoHelper(Point clientPos)
		{
            if (!this.ZoomProperties.AllowPanningWithGestures)
                return base.GetGestureInfoHelper(clientPos);
                
			UIElement containerElement = ControlUIElement;

			UIElement targetUIElement = containerElement != null ? containerElement.ElementFromPoint(clientPos) : null;
			Win.Touch.GestureModes gestureMode = Win.Touch.GestureModes.AllowHorizontalGestureDuringiViewAxisPan | Win.Touch.GestureModes.AllowVerticalGestureDuringiViewAxisPan | Win.Touch.GestureModes.AllowRailsZControl | Win.Touch.GestureModes.AllowPanZControl | Win.Touch.GestureModes.AllowZoomZControl;

			UltraPanelClientArea ultraPanelClientArea = this.ClientArea;
			UIElement containerAreaElement = null;

			while (targetUIElement != null)
			{
				// A touch on a scrollbar gets no gestures so the scrollbar handles it itself. The
				// walk stops at the panel's control element.
				if (targetUIElement is ScrollBarUIElement)
				{
					gestureMode = Win.Touch.GestureModes.None;
					break;
				}

				containerAreaElement = targetUIElement as UltraPanelControlUIElement;
				if (containerAreaElement != null)
					break;
				targetUIElement = targetUIElement.Parent;
			}

			ScrollBarInfo vScrollBarInfo = ultraPanelClientArea.IsVerticalScrollbarVisible ? ultraPanelClientArea.GetVerticalScrollbarInfo() : null;
			// A visible but disabled scrollbar is passed as null, so gestures cannot scroll it.
			if (vScrollBarInfo != null && !vScrollBarInfo.EnabledResolved) vScrollBarInfo = null;
			ScrollBarInfo hScrollBarInfo = ultraPanelClientArea.IsHorizontalScrollbarVisible ? ultraPanelClientArea.GetHorizontalScrollbarInfo() : null;
			if (hScrollBarInfo != null && !hScrollBarInfo.EnabledResolved) hScrollBarInfo = null;

			return new Win.Touch.GestureInfo(hScrollBarInfo, vScrollBarInfo, gestureMode, containerAreaElement);
		}
		#endregion //GetGestureInfoHelper        

		#region GetSupportedPanningActionsHelper

		/// <summary>
		/// Overriden by subclasses for providing supported panning actions.
		/// </summary>
		protected override Win.Touch.SupportedPanningActions GetSupportedPanningActionsHelper(UIElement containerElement, Point clientPos)
		{
            if (this.ZoomProperties.AllowPanningWithGestures)
	            return Win.Touch.SupportedPanningActions.Horizontal | Win.Touch.SupportedPanningActions.Vertical;

			return Win.Touch.SupportedPanningActions.None;            
        }
		#endregion //GetSupportedPanningActionsHelper

		#region ConvertItemsToScrollUnitsHelper

		/// <summary>
		/// Converts items to scroll units.
		/// </summary>
		protected override int ConvertItemsToScrollUnitsHelper(UIElement containerElement, Orientation orientation, int items)
		{
            return Utilities.GetZoomedValue(items, this.ZoomProperties.ZoomFactor, false);            
        }

        #endregion //ConvertItemsToScrollUnitsHelper

        #region ConvertPixelsToScrollUnitsHelper

        /// <summary>
        /// Converts the passed 'pixels' to scroll units based on the info in <paramref name="orientation"/>.
        /// </summary>
        /// <param name="containerElement">Element for which the action is being performed.</param>
        /// <param name="orientation">Specifies the direction in which one needs to convert the scrollable pixels.</param>
        /// <param name="pixels">Specifies the pixels to be converted to scroll units.</param>
        protected override int ConvertPixelsToScrollUnitsHelper(UIElement containerElement, Orientation orientation, int pixels)
		{
            return this.GetScrollUnitsFromPixels(orientation, pixels);
        }

        #endregion //ConvertPixelsToScrollUnitsHelper

        #region PerformDefaultActionHelper

        /// <summary>
        /// Overriden by subclasses for performing default action.
        /// </summary>
        protected override bool PerformDefaultActionHelper(Win.Touch.GestureEventArgs eventArgs)
		{
            if (eventArgs.Gesture == Win.Touch.Gesture.Zoom && this.ZoomProperties.AllowZoomingWithGestures)
            {
                //The assumption here is that distance will always be the width of the scrollable area. In other words as 
                //long as the two fingers are in a parallel orientation, the distance will equal the scrollable area width.
                Win.Touch.ZoomGestureEventArgs zoomEventArgs = (Win.Touch.ZoomGestureEventArgs)eventArgs;
                float zoomFactor = this.ZoomProperties.ZoomFactor;

                int distance = zoomEventArgs.Distance;
                if (!this.IsZoomInMovement(zoomEventArgs))
                    distance *= -1;

                // The change is distance divided by the client width. For example, a distance of
                // 200 on an 800 px wide panel adds 0.25. The result is then clamped to the min and
                // max factors.
                zoomFactor += (float)distance / this.ClientSize.Width;
                zoomFactor = Math.Max(zoomFactor, this.ZoomProperties.MinZoomFactor);
                zoomFactor = Math.Min(zoomFactor, this.ZoomProperties.MaxZoomFactor);

                this.ZoomProperties.ZoomFactor = zoomFactor;
                return true;
            }

            return base.PerformDefaultActionHelper(eventArgs);
		}
		#endregion //PerformDefaultActionHelper

		#region OnMouseDownClient

		/// <summary>
        /// Called when the mouse is pressed down on the underlying client area.
		/// </summary>
        /// <param name="e">Inforamtion about the mouse event</param>
        protected internal override void OnMouseDownClient(MouseEventArgs e)
        {
            this.ClientArea.Focus();

            // Panning starts only for the left button and only when interaction is allowed.
            if (e.Button == MouseButtons.Left && this.ZoomProperties.MouseInteractionIsAllowed(false))
            {
                this.lastMouseDownPoint = e.Location;
                this.mousePanningInProcess = true;
            }

            base.OnMouseDownClient(e);
        }

        #endregion //OnMouseDownClient

        #region OnMouseUpClient

        /// <summary>
        /// Handles the control's handling of the mouse up message.
        /// </summary>
        /// <param name="e">Event information</param>
        protected internal override void OnMouseUpClient(MouseEventArgs e)
        {
            if (this.mousePanningInProcess)
                this.StopMousePan();

            base.OnMouseUpClient(e);
        }
        #endregion //OnMouseUpClient

        #region OnMouseWheelClient
        /// <summary>
        /// Called when the mouse wheel is rotated.
        /// </summary>
        /// <param name="e">Event information</param>
        protected internal override void OnMouseWheelClient(MouseEventArgs e)
        {
            this.PerformMouseWheelZoom(e);

            base.OnMouseWheelClient(e);
        }
        #endregion //OnMouseWheelClient   

        #region OnMouseWheel
        /// <summary>
        /// Raises the MouseWheel event.
        /// </summary>
        /// <param name="e">Event information</param>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            this.PerformMouseWheelZoom(e);
            base.OnMouseWheel(e);
        }
        #endregion //OnMouseWheel

        #region OnMouseMoveClient

        /// <summary>
        /// Called when the mouse is moved over the underlying client area.
        /// </summary>
        /// <param name="e">Information about the mouse event.</param>
        protected internal override void OnMouseMoveClient(System.Windows.Forms.MouseEventArgs e)
        {
            // Interaction is checked again on every move, so a setting change during a drag stops
            // panning.
            if (this.mousePanningInProcess && this.ZoomProperties.MouseInteractionIsAllowed(false))
            {
                this.PerformMousePan(e.Location);
            }

            base.OnMouseMoveClient(e);
        }
        #endregion //OnMouseMoveClient

        #region OnHandleCreated

        /// <summary>
        /// Installs the zoom panels' message filter when the handle is created.
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // The filter is installed after the handle exists and removed before it is destroyed,
            // keeping the shared count paired with handle lifetime.
            this.Filter.Install();
        }
        #endregion //OnHandleCreated

        #region OnHandleDestroyed

        /// <summary>
        /// Removes the zoom panels' message filter when the handle is destroyed.
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            this.Filter.Remove();
            base.OnHandleDestroyed(e);
        }
        #endregion //OnHandleDestroyed

        #region OnClientSizeChanged
        /// <summary>
        /// Raises the ClientSizeChanged event.
        /// </summary>
        /// <param name="e">Event information</param>
        protected override void OnClientSizeChanged( EventArgs e )
        {
            base.OnClientSizeChanged( e );
            this.VerifyScrollableArea(this.ZoomProperties.ZoomFactor);
        }
        #endregion //OnClientSizeChanged

        #region ISupportInitialize Implementation

        void ISupportInitialize.BeginInit()
        {
            this.isInitializing = true;
        }

        void ISupportInitialize.EndInit()
        {
            // Cleared first, so the call below applies the zoom instead of storing it as pending
            // again.
            this.isInitializing = false;
            if (this.pendingZoomFactorToApply.HasValue)
                this.OnZoomFactorChanged(this.pendingZoomFactorToApply.Value);
        }

        #endregion //ISupportInitialize Implementation

        #endregion Base overrides
    }

    internal class ZoomPanelMessageFilter : IMessageFilter
    {
        #region Members

        private static volatile ZoomPanelMessageFilter instance = null;
        private static object syncRoot = new object();
        private int numberOfPanels;
        private const int modkeys = 12;
        private bool isFullTrust = true;

        #endregion //Members

        #region Constructor (private)

        private ZoomPanelMessageFilter() { }

        #endregion //Constructor (private)

        #region Properties

        public static ZoomPanelMessageFilter Instance
        {
            get
            {
                // Double-checked locking; the field is volatile so the second reader sees the
                // fully built instance.
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                            instance = new ZoomPanelMessageFilter();
                    }
                }

                return instance;
            }
        }

        #endregion //Properties

        #region Methods

        #region Private

        private bool HandleMessage ( ref Message m )
        {
            const int WM_MOUSEWHEEL = 0x20A;
            const int WM_LBUTTONDOWN = 0x201;
            const int WM_LBUTTONUP = 0x202;
            const int WM_MOUSEMOVE = 0x200;
            const int MK_CONTROL = 0x0008;

            bool messageIsTypicalMouseMessage = m.Msg == WM_MOUSEWHEEL || m.Msg == WM_LBUTTONDOWN || m.Msg == WM_LBUTTONUP || m.Msg == WM_MOUSEMOVE;
            // Masking wParam with modkeys and comparing to MK_CONTROL requires Control to be held
            // and every other modkeys bit to be clear. With only Control down, the masked value is
            // 0x0008.
            bool ctrlIsDown = ((int)m.WParam.ToInt64() & modkeys) == MK_CONTROL;

            // Returning true from a message filter removes the message from the queue. So a
            // message is swallowed only when it was actually re-posted to a zoom panel.
            return messageIsTypicalMouseMessage && ctrlIsDown && PostMessageIfNeeded(ref m);            
        }

        private bool PostMessageIfNeeded(ref Message m)
        {
            IntPtr hwndchild = m.HWnd;

            // Find the Control that was interested in the keystroke...
            Control targetControl = Control.FromHandle(hwndchild);

            if (targetControl == null)
                return false;

            // if the hwnd belongs to the zoom panel itself amd not the underlying scroll control, we won't need to do any further processing
            if (targetControl is UltraZoomPanel)
                return false;

            // if the hwnd belongs to UltraPanelClientArea we are most likley outside of the scroll control and are placed within the ultra zoom panel's underlying client area
            // if so we exit since our zoom/mouse interaction logic will catch it later
            if (Utilities.GetParent(targetControl as UltraPanelClientArea) is UltraZoomPanel)
                return false;

            short x, y;
            // The low word of lParam is x and the high word is y, relative to the target's client
            // area. For example, 0x0014000A gives x = 10 and y = 20.
            SplitInt32((int)m.LParam.ToInt64(), out y, out x);

            // Adding the target's Location moves the point into its parent's coordinates.
            // GetParentUltraZoomPanel then adds each further ancestor's Location until it reaches
            // the panel.
            System.Drawing.Point newPoint = new System.Drawing.Point(targetControl.Location.X + x, targetControl.Location.Y + y);

            UltraZoomPanel ultraZoomPanel = this.GetParentUltraZoomPanel(Utilities.GetParent(targetControl), ref newPoint);

            if (ultraZoomPanel != null && this.ZoomPanelIsInterestedInMessage(ultraZoomPanel, ref m))
            {                
                IntPtr oldLParam = m.LParam;
                // Packs the translated point back with y in the high word and x in the low word,
                // the same order SplitInt32 reads. For example, x = 10 and y = 20 give 0x0014000A.
                m.LParam = new IntPtr((newPoint.Y << 16) | newPoint.X);

                // need to set lParam with new values for the ver/hor scroll properties
                bool success = CommonControls.NativeWindowMethods.PostMessageApi(
                                                                    new HandleRef(ultraZoomPanel.ClientArea, ultraZoomPanel.ClientArea.Handle),
                                                                    m.Msg, m.WParam, m.LParam);

                // post message could fail- if so, set LParam back to its old value
                if (!success)
                    m.LParam = oldLParam;

                return success;
            }

            return false;
        }

        private UltraZoomPanel GetParentUltraZoomPanel(Control targetControl, ref System.Drawing.Point offset)
        {
            if (targetControl == null)
                return null;

            UltraZoomPanel ultraZoomPanel = targetControl as UltraZoomPanel;

            if (ultraZoomPanel != null)
                return ultraZoomPanel;

            // Every control between the target and the panel adds its Location. The panel's own
            // Location is never added because the search returns before reaching this line.
            offset.Offset(targetControl.Location);

            return this.GetParentUltraZoomPanel(Utilities.GetParent(targetControl), ref offset);
        }

        private bool ZoomPanelIsInterestedInMessage(UltraZoomPanel zoomPanel, ref Message m)
        {
            const int WM_MOUSEWHEEL = 0x20A;

            // WM_MOUSEWHEEL is checked against the MouseWheelZoom flag. The button-down, button-up
            // and move messages are all checked against MousePan.
            ZoomPanelMessages interceptedMessages = zoomPanel.ZoomProperties.InterceptedMessages;
            bool isMouseWheel = m.Msg == WM_MOUSEWHEEL;

            if (isMouseWheel)
                return (interceptedMessages & ZoomPanelMessages.MouseWheelZoom) != 0;
            
            return (interceptedMessages & ZoomPanelMessages.MousePan) != 0;            
        }

        private static void SplitInt32(int value, out short hiWord, out short loWord)
        {
            // The casts to short keep the sign, so 0xFFFF in a word reads as -1.
            loWord = (short)(value & 0x0000ffff);
            hiWord = (short)((value >> 16) & 0x0000ffff);
        }

        #endregion //Private

        #region Internal

        /// <summary>
        /// The filter is shared by all panels and is counted per created handle. It is added for
        /// the first panel only and removed when the count returns to zero.
        /// </summary>
        internal void Install()
        {
            if (!this.isFullTrust)
                return;

            if (this.numberOfPanels == 0)
            {
                try
                {
                    Utilities.AddMessageFilter(this);
                    ++this.numberOfPanels;
                }
                catch (System.Security.SecurityException)
                {
                    // After a SecurityException the filter is never added and the count is not
                    // raised. Install and Remove both return early from then on, so the count
                    // stays balanced.
                    this.isFullTrust = false;
                }                
            }
            else
                ++this.numberOfPanels;
        }

        internal void Remove()
        {
            // Returns early for the same reason as Install, so the count is not lowered for panels
            // that were never counted.
            if (!this.isFullTrust)
                return;

            --this.numberOfPanels;
            if (this.numberOfPanels == 0)
                Utilities.RemoveMessageFilter(this);
        }        

        #endregion //Internal

        #region IMessageFilter Impl

        bool IMessageFilter.PreFilterMessage(ref Message m)
        {            
                return this.HandleMessage(ref m);            
        }

        #endregion //IMessageFilter Impl

        #endregion //Methods
    }
}
