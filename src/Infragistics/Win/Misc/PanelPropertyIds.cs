namespace Infragistics.Win.Misc
{
	/// <summary>
	/// The ids of the <see cref="UltraPanel"/> properties and of its <see cref="ScrollProperties"/>,
	/// with which they report their changes.
	/// </summary>
	public enum PanelPropertyIds
	{
		/// <summary>UltraPanel.Appearance</summary>
		Appearance,
		/// <summary>UltraPanel.AutoScroll</summary>
		AutoScroll,
		/// <summary>UltraPanel.AutoScrollMargin</summary>
		AutoScrollMargin,
		/// <summary>UltraPanel.AutoScrollMinSize</summary>
		AutoScrollMinSize,
		/// <summary>UltraPanel.AutoSize</summary>
		AutoSize,
		/// <summary>UltraPanel.AutoSizeMode</summary>
		AutoSizeMode,
		/// <summary>UltraPanel.BackColor</summary>
		BackColor,
		/// <summary>UltraPanel.BorderStyle</summary>
		BorderStyle,
		/// <summary>UltraPanel.GesturesEnabled</summary>
		GesturesEnabled,
		/// <summary>UltraPanel.HorizontalScrollProperties</summary>
		HorizontalScrollProperties,
		/// <summary>UltraPanel.ScrollBarLook</summary>
		ScrollBarLook,
		/// <summary>UltraPanel.VerticalScrollProperties</summary>
		VerticalScrollProperties,
		/// <summary>ScrollProperties.LargeChange</summary>
		LargeChange,
		/// <summary>ScrollProperties.Maximum</summary>
		Maximum,
		/// <summary>ScrollProperties.Minimum</summary>
		Minimum,
		/// <summary>ScrollProperties.SmallChange</summary>
		SmallChange,
		/// <summary>ScrollProperties.Value</summary>
		Value,
		/// <summary>ScrollProperties.Visible</summary>
		Visible,
	}
}
