/*
 * Derives window placement from native window rectangles. It gives one window's top-left offset
 * from another's, and a window's outer width and height, both read through
 * NativeMethods.GetWindowRect.
 */
using System;
using System.Drawing;

internal static class WindowGeometry {
    /// <summary>
    /// Subtracts the reference window's left and top from this window's. A window at (300, 150)
    /// relative to one at (100, 50) gives Point(200, 100), and values go negative when the window
    /// lies left of or above the reference.
    /// </summary>
    internal static Point GetWindowOffset(IntPtr window, IntPtr relativeTo) {
        NativeRect windowRect;
        windowRect = default(NativeRect);
        NativeMethods.GetWindowRect(window, ref windowRect);
        NativeRect relativeRect;
        relativeRect = default(NativeRect);
        NativeMethods.GetWindowRect(relativeTo, ref relativeRect);
        Point point = new Point(windowRect.GetLeft() - relativeRect.GetLeft(), windowRect.GetTop() - relativeRect.GetTop());
        return point;
    }
    internal static Size GetWindowSize(IntPtr window) {
        NativeRect windowRect;
        windowRect = default(NativeRect);
        NativeMethods.GetWindowRect(window, ref windowRect);
        ClientRect clientRect;
        clientRect = default(ClientRect);
        NativeMethods.GetClientRect(window, ref clientRect);
        // Right minus left and bottom minus top of the window rect. For example, a window from
        // (150, 200) to (270, 280) gives Size(120, 80).
        return new Size(windowRect.Right - windowRect.GetLeft(), windowRect.Bottom - windowRect.GetTop());
    }
}
