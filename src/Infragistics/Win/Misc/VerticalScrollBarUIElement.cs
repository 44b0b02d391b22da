namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Vertical scroll bar ui element.
	/// </summary>
	internal class VerticalScrollBarUIElement : Infragistics.Win.UltraWinScrollBar.ScrollBarUIElement
	{
		#region Private Vars

		private Infragistics.Win.UltraWinScrollBar.ScrollBarInfo scrollInfo;

		#endregion // Private Vars

		#region Constructor

		/// <summary>
		/// Initializes a new vertical scrollbar element.
		/// </summary>
		/// <param name="parent">The parent element.</param>
		/// <param name="scrollInfo">The scroll information the element displays.</param>
		public VerticalScrollBarUIElement( UIElement parent, Infragistics.Win.UltraWinScrollBar.ScrollBarInfo scrollInfo ) 
			: base( parent, scrollInfo )
		{
			this.scrollInfo = scrollInfo;

			// Keep a reference to the scroll info.
			//
			this.PrimaryContext = scrollInfo;
		}

		#endregion // Constructor

		#region Initialize

		// This logic is fairly different from the scrollbar support for the grid
		// so just implement an explicit one.
		//
		internal void Initialize(Infragistics.Win.UltraWinScrollBar.ScrollBarInfo scrollInfo)
		{
			// The same scroll info leaves the element untouched. Only a different one is stored,
			// made the primary context and passed to Reset, so repeated calls with one object
			// never reset the element.
			if (this.scrollInfo == scrollInfo)
				return;

			this.scrollInfo = scrollInfo;
			this.PrimaryContext = scrollInfo;
			this.Reset(scrollInfo);
		}

		#endregion //Initialize
	}
}
