using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.Misc.CommonControls
{
	/// <summary>
	/// Implemented by an <see cref="AutoScrollContainerPanel"/> that runs with full trust, so that the
	/// <see cref="AutoScrollContainerPanelUnsafeHelper"/> can call its base implementations.
	/// </summary>
	internal interface IAutoScrollContainerPanelUnsafe
	{
		void InternalAdjustFormScrollbars( bool enable );

		Point InternalScrollToControl( Control activeControl );

		void InternalWndProc( ref Message m );
	}

	/// <summary>
	/// Does the unmanaged work of a full-trust <see cref="AutoScrollContainerPanel"/>: it keeps the native
	/// scroll bars hidden, so that the owner's scroll-bar elements stand in their place.
	/// </summary>
	internal class AutoScrollContainerPanelUnsafeHelper
	{
		private const int WS_HSCROLL = 0x00100000;
		private const int WS_VSCROLL = 0x00200000;
		private const int WM_SIZE = 0x0005;

		private AutoScrollContainerPanel panel;
		private IAutoScrollContainerPanelUnsafe unsafePanel;

		internal AutoScrollContainerPanelUnsafeHelper( AutoScrollContainerPanel panel, IAutoScrollContainerPanelUnsafe unsafePanel )
		{
			this.panel = panel;
			this.unsafePanel = unsafePanel;
		}

		internal void AdjustFormScrollbars( bool enable )
		{
			// The native bars are hidden after the base call, which may display them again.
			this.unsafePanel.InternalAdjustFormScrollbars( enable );
			this.HideNativeScrollBars();
		}

		internal void UpdateCreateParams( CreateParams createParams )
		{
			// The window is created without the native scroll bar styles, so the bars do not show
			// at creation.
			createParams.Style &= ~( WS_HSCROLL | WS_VSCROLL );
		}

		internal void InitializeScrollInfo( bool vertical, ScrollBarInfo scrollBarInfo )
		{
			this.panel.SyncScrollInfo( vertical, scrollBarInfo );
		}

		internal Point ScrollToControl( Control activeControl )
		{
			return this.unsafePanel.InternalScrollToControl( activeControl );
		}

		internal void UpdateScrollInfo( ScrollEventArgs e, bool vertical, ScrollBarInfo scrollBarInfo )
		{
			// Setting the scroll position shows the native scroll bar again.
			//
			this.panel.ApplyScroll( e, vertical, scrollBarInfo );
			this.HideNativeScrollBars();
		}

		internal void WndProc( ref Message m )
		{
			// The base handles the message first, so hiding after WM_SIZE undoes any native bar
			// that the resize brought back.
			this.unsafePanel.InternalWndProc( ref m );

			if ( m.Msg == WM_SIZE )
				this.HideNativeScrollBars();
		}

		private void HideNativeScrollBars()
		{
			// Without a handle there is nothing to hide, and reading Handle would create one.
			if ( this.panel.IsHandleCreated )
				NativeWindowMethods.ShowScrollBarApi( new HandleRef( this.panel, this.panel.Handle ), NativeWindowMethods.SB_BOTH, false );
		}
	}

	/// <summary>
	/// The Win32 functions the panels call. Where Windows Forms runs on another system, such as under Mono,
	/// there are no native windows to call them on: they do nothing and return false.
	/// </summary>
	internal static class NativeWindowMethods
	{
		internal const int SB_BOTH = 3;

		/// <summary>
		/// This is evaluated once per type, and any platform other than Win32NT skips every native
		/// call.
		/// </summary>
		private static readonly bool isWin32 = Environment.OSVersion.Platform == PlatformID.Win32NT;

		[DllImport( "user32.dll", EntryPoint = "PostMessage", CharSet = CharSet.Auto )]
		[return: MarshalAs( UnmanagedType.Bool )]
		private static extern bool PostMessage( HandleRef hWnd, int msg, IntPtr wParam, IntPtr lParam );

		[DllImport( "user32.dll", EntryPoint = "ShowScrollBar" )]
		[return: MarshalAs( UnmanagedType.Bool )]
		private static extern bool ShowScrollBar( HandleRef hWnd, int bar, [MarshalAs( UnmanagedType.Bool )] bool show );

		internal static bool PostMessageApi( HandleRef hWnd, int msg, IntPtr wParam, IntPtr lParam )
		{
			// The && short-circuits, so user32.dll is never called off Win32NT.
			return isWin32 && PostMessage( hWnd, msg, wParam, lParam );
		}

		internal static bool ShowScrollBarApi( HandleRef hWnd, int bar, bool show )
		{
			return isWin32 && ShowScrollBar( hWnd, bar, show );
		}
	}
}
