/*
 * Keeps a static registry of TaskbarWindow wrappers and turns window messages for them into
 * thumbnail toolbar buttons and tabbed thumbnail previews. Toolbars are registered through
 * AddButtonsByHandle or AddButtonsByElement, and previews through RegisterTabHost. These find or
 * create the wrapper, and RegisterTabHost also registers it as a taskbar tab and enables custom
 * previews. ProcessMessage then receives each message for a wrapper and dispatches by message
 * number to handlers. They raise button clicks, supply thumbnail and peek bitmaps, and unregister
 * or dispose the wrapper when its window goes away. Finding a wrapper by handle or element also
 * sets the feature flag for the requested kind, which ProcessMessage checks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

internal static class TaskbarThumbnails
{
    /// <summary>
    /// Static, so it is shared by all windows. After the first successful AddButtonsToTaskbar,
    /// HandleToolbarMessage adds buttons again only on the taskbar-button-created message.
    /// </summary>
    private static bool s_ButtonsAdded;

    /// <summary>
    /// Every registered wrapper; lookups scan it in order and take the first match.
    /// </summary>
    internal static List<TaskbarWindow> RegisteredTabs = new List<TaskbarWindow>();

    internal static void AddButtonsByHandle(IntPtr windowHandle, ThumbnailButton[] buttons)
    {
        // Looking up an existing wrapper also enables toolbars on it. A wrapper created here is
        // disposed if AddButtons throws, while an existing one is left alone.
        TaskbarWindow existing = FindTabByHandle(windowHandle, TaskbarItemKind.ThumbnailToolbar);
        TaskbarWindow created = null;
        try
        {
            TaskbarWindow window = existing;
            if (existing == null)
            {
                window = new TaskbarWindow(windowHandle, buttons);
                created = window;
            }
            AddButtons(window, existing == null, buttons);
        }
        catch
        {
            if (created != null)
            {
                created.Dispose();
            }
            throw;
        }
    }

    /// <summary>
    /// Same flow as AddButtonsByHandle, but the wrapper is found and created by element.
    /// </summary>
    internal static void AddButtonsByElement(System.Windows.UIElement element, ThumbnailButton[] buttons)
    {
        TaskbarWindow existing = FindTabByElement(element, TaskbarItemKind.ThumbnailToolbar);
        TaskbarWindow created = null;
        try
        {
            TaskbarWindow window = existing;
            if (existing == null)
            {
                window = new TaskbarWindow(element, buttons);
                created = window;
            }
            AddButtons(window, existing == null, buttons);
        }
        catch
        {
            if (created != null)
            {
                created.Dispose();
            }
            throw;
        }
    }

    /// <summary>
    /// A new wrapper already holds the buttons from its constructor and only needs registering. An
    /// existing wrapper takes the buttons only if it has none, and a second set throws
    /// InvalidOperationException.
    /// </summary>
    private static void AddButtons(TaskbarWindow window, bool isNew, ThumbnailButton[] buttons)
    {
        if (isNew)
        {
            RegisteredTabs.Add(window);
            return;
        }

        if (window.GetButtons() == null)
        {
            window.SetButtons(buttons);
            return;
        }

        throw new InvalidOperationException(ResourceStrings.GetToolbarButtonsAlreadyAdded());
    }

    internal static void RegisterTabHost(TabbedThumbnail preview)
    {
        TaskbarWindow window = null;
        // A preview with a zero handle is looked up by its control, otherwise by its handle.
        if (preview.GetWindowHandle() == IntPtr.Zero)
        {
            window = FindTabByElement(preview.GetWindowsControl(), TaskbarItemKind.TabbedThumbnail);
        }
        else
        {
            window = FindTabByHandle(preview.GetWindowHandle(), TaskbarItemKind.TabbedThumbnail);
        }

        // A new wrapper is registered. An existing one gets the preview only if it has none yet,
        // so an earlier preview is kept.
        if (window == null)
        {
            window = new TaskbarWindow(preview);
            RegisteredTabs.Add(window);
        }
        else if (window.GetTabbedThumbnail() == null)
        {
            window.SetTabbedThumbnail(preview);
        }

        preview.AddTitleChanged(new EventHandler(OnTitleChanged));
        preview.AddTooltipChanged(new EventHandler(OnTooltipChanged));

        IntPtr handle = window.GetWindowHandle();
        // The wrapper's own window becomes a tab of the preview's parent window. It is then
        // ordered with a zero insert-before handle and made active.
        TaskbarListProvider.GetInstance().RegisterTab(handle, preview.GetParentWindowHandle());
        TaskbarListProvider.GetInstance().SetTabOrder(handle, IntPtr.Zero);
        TaskbarListProvider.GetInstance().SetTabActive(handle, preview.GetParentWindowHandle(), 0u);

        // Adds the two message numbers that HandleIconicThumbnail and HandleLivePreview answer to
        // the window message filter, then turns on custom previews for the wrapper window.
        DwmHelper.ChangeWindowMessageFilter(803u, 1u);
        DwmHelper.ChangeWindowMessageFilter(806u, 1u);
        DwmHelper.EnableCustomWindowPreview(handle, true);

        // Calling both handlers directly pushes the current title and tooltip once, without
        // waiting for a change event.
        OnTitleChanged(preview, EventArgs.Empty);
        OnTooltipChanged(preview, EventArgs.Empty);

        preview.SetAddedToTaskbar(true);
    }

    /// <summary>
    /// Matches the element against either the preview's control or the proxy window's control. A
    /// null element throws. A match gets the flag for kind set, and no match returns null with no
    /// flag changed.
    /// </summary>
    internal static TaskbarWindow FindTabByElement(System.Windows.UIElement element, TaskbarItemKind kind)
    {
        if (element == null)
        {
            throw new ArgumentNullException(StringDecoder.GetString(-682095174));
        }

        TaskbarWindow window = RegisteredTabs.FirstOrDefault(candidate =>
            (candidate.GetTabbedThumbnail() != null && candidate.GetTabbedThumbnail().GetWindowsControl() == element)
            || (candidate.GetProxyWindow() != null && candidate.GetProxyWindow().GetWindowsControl() == element));

        if (window != null)
        {
            if (kind == TaskbarItemKind.ThumbnailToolbar)
            {
                window.SetEnableThumbnailToolbars(true);
            }
            else if (kind == TaskbarItemKind.TabbedThumbnail)
            {
                window.SetEnableTabbedThumbnails(true);
            }
        }

        return window;
    }

    internal static TaskbarWindow FindTabByHandle(IntPtr windowHandle, TaskbarItemKind kind)
    {
        // A zero handle is rejected with ArgumentException; otherwise the match is on each
        // wrapper's user window handle.
        if (windowHandle == IntPtr.Zero)
        {
            throw new ArgumentException(ResourceStrings.GetWindowHandleInvalid(), StringDecoder.GetString(-682095177));
        }

        TaskbarWindow window = RegisteredTabs.FirstOrDefault(candidate => candidate.GetUserWindowHandle() == windowHandle);

        if (window != null)
        {
            if (kind == TaskbarItemKind.ThumbnailToolbar)
            {
                window.SetEnableThumbnailToolbars(true);
            }
            else if (kind == TaskbarItemKind.TabbedThumbnail)
            {
                window.SetEnableTabbedThumbnails(true);
            }
        }

        return window;
    }

    private static void HandleToolbarMessage(ref Message m, TaskbarWindow window)
    {
        // The taskbar-button-created message always re-adds the buttons and ends handling.
        if (m.Msg == (int)AppIdStore.TaskbarButtonCreatedMessage)
        {
            AddButtonsToTaskbar(window);
            return;
        }

        if (!s_ButtonsAdded)
        {
            AddButtonsToTaskbar(window);
        }

        // For message 273 with the high word equal to 6144, the low word of WParam is taken as a
        // button id, and every button with that id raises Click.
        if (m.Msg == 273)
        {
            if (MessageHelper.GetHiWord(m.WParam.ToInt64(), 16) == 6144)
            {
                int buttonId = MessageHelper.GetLoWord(m.WParam.ToInt64());

                IEnumerable<ThumbnailButton> clicked = window.GetButtons().Where(button => button.GetId() == buttonId);
                foreach (ThumbnailButton button in clicked)
                {
                    button.RaiseClick(window);
                }
            }
        }
    }

    /// <summary>
    /// Notifies the preview first, then makes its tab the active one; the message counts as
    /// handled.
    /// </summary>
    private static bool HandleActivate(ref Message m, TaskbarWindow window)
    {
        if (m.Msg == 6)
        {
            window.GetTabbedThumbnail().OnTabbedThumbnailActivated();
            ActivateTab(window);
            return true;
        }
        return false;
    }

    private static bool HandleIconicThumbnail(ref Message m, TaskbarWindow window)
    {
        if (m.Msg == 803)
        {
            // The requested size is packed into LParam, with the width in the high 16 bits and the
            // height in the low 16; for example, 0x00C80096 gives width 200 and height 150.
            int width = (int)((long)m.LParam >> 16);
            int height = (int)((long)m.LParam & 65535L);
            Size requestedSize = new Size(width, height);

            TabbedThumbnail thumbnail = window.GetTabbedThumbnail();
            thumbnail.OnBitmapRequested();

            IntPtr hBitmap = IntPtr.Zero;
            bool cropped = false;
            // 200 by 200 stays in use when the preview has neither a window handle nor a control.
            Size sourceSize = new Size(200, 200);

            if (thumbnail.GetWindowHandle() != IntPtr.Zero)
            {
                DwmHelper.GetClientSize(thumbnail.GetWindowHandle(), out sourceSize);
            }
            else if (thumbnail.GetWindowsControl() != null)
            {
                System.Windows.Size renderSize = thumbnail.GetWindowsControl().RenderSize;
                sourceSize = new Size(Convert.ToInt32(renderSize.Width), Convert.ToInt32(thumbnail.GetWindowsControl().RenderSize.Height));
            }

            // A -1 by -1 client size is replaced with 199 by 199.
            if (sourceSize.Height == -1 && sourceSize.Width == -1)
            {
                sourceSize.Width = sourceSize.Height = 199;
            }

            // A non-empty clip crops either the supplied bitmap or a freshly grabbed one.
            if (thumbnail.GetClippingRectangle().HasValue && thumbnail.GetClippingRectangle().Value != Rectangle.Empty)
            {
                if (thumbnail.GetCurrentHBitmap() == IntPtr.Zero)
                {
                    hBitmap = GrabBitmap(window, sourceSize);
                }
                else
                {
                    hBitmap = thumbnail.GetCurrentHBitmap();
                }

                Bitmap bitmap = Image.FromHbitmap(hBitmap);
                Rectangle clip = thumbnail.GetClippingRectangle().Value;

                // The clip is shrunk to at most the requested size; for example, a 300 by 100 clip
                // with a 200 by 150 request becomes 200 by 100.
                if (clip.Height > requestedSize.Height)
                {
                    clip.Height = requestedSize.Height;
                }
                if (clip.Width > requestedSize.Width)
                {
                    clip.Width = requestedSize.Width;
                }

                bitmap = bitmap.Clone(clip, bitmap.PixelFormat);

                // The grabbed source is deleted because the cropped copy replaces it; a supplied
                // bitmap is kept.
                if (hBitmap != IntPtr.Zero && thumbnail.GetCurrentHBitmap() == IntPtr.Zero)
                {
                    ShellHResults.DeleteObject(hBitmap);
                }

                hBitmap = bitmap.GetHbitmap();
                cropped = true;
                bitmap.Dispose();
            }
            else
            {
                hBitmap = thumbnail.GetCurrentHBitmap();
                if (hBitmap == IntPtr.Zero)
                {
                    hBitmap = GrabBitmap(window, sourceSize);
                }
            }

            if (hBitmap != IntPtr.Zero)
            {
                // The image is fitted to the requested size keeping its aspect ratio, and the
                // result is set as the iconic thumbnail.
                Bitmap resized = BitmapHelper.ResizeKeepingAspect(hBitmap, requestedSize.Width, requestedSize.Height, true);
                // Only a bitmap made here is deleted; a supplied one stays owned by the preview.
                if (cropped || thumbnail.GetCurrentHBitmap() == IntPtr.Zero)
                {
                    ShellHResults.DeleteObject(hBitmap);
                }
                hBitmap = resized.GetHbitmap();
                DwmHelper.SetIconicThumbnail(window.GetWindowHandle(), hBitmap);
                resized.Dispose();
            }

            if (hBitmap != IntPtr.Zero)
            {
                // Deletes the handle of the resized copy once the thumbnail has been set.
                ShellHResults.DeleteObject(hBitmap);
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// The size comes from the client area or the control's render size, with 200 by 200 as the
    /// default. The bitmap is the supplied one or a grabbed one. Placement depends on whether the
    /// preview has a window handle, a control, or neither.
    /// </summary>
    private static bool HandleLivePreview(ref Message m, TaskbarWindow window)
    {
        if (m.Msg == 806)
        {
            TabbedThumbnail thumbnail = window.GetTabbedThumbnail();
            Size size = new Size(200, 200);

            if (thumbnail.GetWindowHandle() != IntPtr.Zero)
            {
                DwmHelper.GetClientSize(thumbnail.GetWindowHandle(), out size);
            }
            else if (thumbnail.GetWindowsControl() != null)
            {
                System.Windows.Size renderSize = thumbnail.GetWindowsControl().RenderSize;
                size = new Size(Convert.ToInt32(renderSize.Width), Convert.ToInt32(thumbnail.GetWindowsControl().RenderSize.Height));
            }

            thumbnail.OnBitmapRequested();

            IntPtr hBitmap = thumbnail.GetCurrentHBitmap() == IntPtr.Zero ? GrabBitmap(window, size) : thumbnail.GetCurrentHBitmap();

            // For a handle-based preview, the offset is the window's position within its parent
            // unless a peek offset is set.
            if (thumbnail.GetParentWindowHandle() != IntPtr.Zero && thumbnail.GetWindowHandle() != IntPtr.Zero)
            {
                Point offset;
                if (!thumbnail.GetPeekOffset().HasValue)
                {
                    offset = WindowGeometry.GetWindowOffset(thumbnail.GetWindowHandle(), thumbnail.GetParentWindowHandle());
                }
                else
                {
                    System.Windows.Vector peekOffset = thumbnail.GetPeekOffset().Value;
                    offset = new Point(Convert.ToInt32(peekOffset.X), Convert.ToInt32(thumbnail.GetPeekOffset().Value.Y));
                }

                // A negative coordinate means no peek bitmap is set in this branch, unlike the
                // control branch below.
                if (hBitmap != IntPtr.Zero && offset.X >= 0 && offset.Y >= 0)
                {
                    DwmHelper.SetPeekBitmapAt(window.GetWindowHandle(), hBitmap, offset, thumbnail.GetDisplayFrameAroundBitmap());
                }

                // Only a grabbed bitmap is deleted; a supplied one stays with the preview, as in
                // the two branches below.
                if (thumbnail.GetCurrentHBitmap() == IntPtr.Zero)
                {
                    ShellHResults.DeleteObject(hBitmap);
                }
                return true;
            }

            if (thumbnail.GetParentWindowHandle() != IntPtr.Zero && thumbnail.GetWindowsControl() != null)
            {
                System.Windows.Point origin;
                if (!thumbnail.GetPeekOffset().HasValue)
                {
                    // With no peek offset, the origin is the control's top-left corner mapped into
                    // the parent window's coordinates.
                    System.Windows.Media.GeneralTransform transform = thumbnail.GetWindowsControl().TransformToVisual((System.Windows.Media.Visual)thumbnail.GetParentWindow());
                    origin = transform.Transform(new System.Windows.Point(0d, 0d));
                }
                else
                {
                    System.Windows.Vector peekOffset = thumbnail.GetPeekOffset().Value;
                    origin = new System.Windows.Point(peekOffset.X, thumbnail.GetPeekOffset().Value.Y);
                }

                if (hBitmap != IntPtr.Zero)
                {
                    // A negative origin still shows the bitmap, only without a position.
                    if (origin.X >= 0d && origin.Y >= 0d)
                    {
                        DwmHelper.SetPeekBitmapAt(window.GetWindowHandle(), hBitmap, new Point((int)origin.X, (int)origin.Y), thumbnail.GetDisplayFrameAroundBitmap());
                    }
                    else
                    {
                        DwmHelper.SetPeekBitmap(window.GetWindowHandle(), hBitmap, thumbnail.GetDisplayFrameAroundBitmap());
                    }
                }

                if (thumbnail.GetCurrentHBitmap() == IntPtr.Zero)
                {
                    ShellHResults.DeleteObject(hBitmap);
                }
                return true;
            }

            // Neither a handle with a parent nor a control with a parent, so the bitmap is set
            // without a position.
            DwmHelper.SetPeekBitmap(window.GetWindowHandle(), hBitmap, thumbnail.GetDisplayFrameAroundBitmap());
            if (thumbnail.GetCurrentHBitmap() == IntPtr.Zero)
            {
                ShellHResults.DeleteObject(hBitmap);
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Unregisters the tab and marks the preview removed. From then on ProcessMessage ignores every
    /// message for it except 130.
    /// </summary>
    private static bool HandleDestroy(ref Message m, TaskbarWindow window)
    {
        if (m.Msg == 2)
        {
            TaskbarListProvider.GetInstance().UnregisterTab(window.GetWindowHandle());
            window.GetTabbedThumbnail().SetRemovedFromTaskbar(true);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Raises the closed event, drops the wrapper from the registry and disposes it. It still runs
    /// after removal because ProcessMessage lets message 130 through.
    /// </summary>
    private static bool HandleNcDestroy(ref Message m, TaskbarWindow window)
    {
        if (m.Msg == 130)
        {
            window.GetTabbedThumbnail().OnTabbedThumbnailClosed();
            if (RegisteredTabs.Contains(window))
            {
                RegisteredTabs.Remove(window);
            }
            window.Dispose();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Every message 274 counts as handled, whatever its WParam.
    /// </summary>
    private static bool HandleSysCommand(ref Message m, TaskbarWindow window)
    {
        if (m.Msg == 274)
        {
            if ((int)m.WParam == 61536)
            {
                // The wrapper is removed and disposed only when OnTabbedThumbnailClosed returns
                // true.
                if (window.GetTabbedThumbnail().OnTabbedThumbnailClosed())
                {
                    if (RegisteredTabs.Contains(window))
                    {
                        RegisteredTabs.Remove(window);
                    }
                    window.Dispose();
                }
            }
            else if ((int)m.WParam == 61488)
            {
                window.GetTabbedThumbnail().OnTabbedThumbnailMaximized();
            }
            else if ((int)m.WParam == 61472)
            {
                window.GetTabbedThumbnail().OnTabbedThumbnailMinimized();
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// When toolbars are enabled, toolbar handling always runs and never consumes the message. The
    /// tabbed handlers then run in a fixed order, and the first that recognises the message returns
    /// true.
    /// </summary>
    internal static bool ProcessMessage(ref Message m, TaskbarWindow window)
    {
        if (window.GetEnableThumbnailToolbars())
        {
            HandleToolbarMessage(ref m, window);
        }

        if (window.GetEnableTabbedThumbnails())
        {
            // With no preview, or with a removed preview and any message other than 130, the
            // message is left unhandled.
            if (window.GetTabbedThumbnail() == null || (window.GetTabbedThumbnail().GetRemovedFromTaskbar() && m.Msg != 130))
            {
                return false;
            }

            if (HandleActivate(ref m, window))
            {
                return true;
            }
            if (HandleIconicThumbnail(ref m, window))
            {
                return true;
            }
            if (HandleLivePreview(ref m, window))
            {
                return true;
            }
            if (HandleDestroy(ref m, window))
            {
                return true;
            }
            if (HandleNcDestroy(ref m, window))
            {
                return true;
            }
            if (HandleSysCommand(ref m, window))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// For a handle-based preview it captures the window, or scales the supplied bitmap to size.
    /// For a control-based preview it renders the control, or scales the supplied bitmap. It
    /// returns zero when neither exists or rendering yields null. The caller owns any handle
    /// returned.
    /// </summary>
    private static IntPtr GrabBitmap(TaskbarWindow window, Size size)
    {
        IntPtr hBitmap = IntPtr.Zero;
        TabbedThumbnail thumbnail = window.GetTabbedThumbnail();

        if (thumbnail.GetWindowHandle() != IntPtr.Zero)
        {
            if (thumbnail.GetCurrentHBitmap() == IntPtr.Zero)
            {
                using (Bitmap bitmap = BitmapHelper.GrabWindowBitmap(thumbnail.GetWindowHandle(), size))
                {
                    hBitmap = bitmap.GetHbitmap();
                }
            }
            else
            {
                using (Image image = Image.FromHbitmap(thumbnail.GetCurrentHBitmap()))
                {
                    using (Bitmap resized = new Bitmap(image, size))
                    {
                        hBitmap = resized.GetHbitmap();
                    }
                }
            }
        }
        else if (thumbnail.GetWindowsControl() != null)
        {
            if (thumbnail.GetCurrentHBitmap() == IntPtr.Zero)
            {
                Bitmap bitmap = BitmapHelper.GrabElementBitmap(thumbnail.GetWindowsControl(), 96, 96, size.Width, size.Height);
                if (bitmap != null)
                {
                    hBitmap = bitmap.GetHbitmap();
                    bitmap.Dispose();
                }
            }
            else
            {
                using (Image image = Image.FromHbitmap(thumbnail.GetCurrentHBitmap()))
                {
                    using (Bitmap resized = new Bitmap(image, size))
                    {
                        hBitmap = resized.GetHbitmap();
                    }
                }
            }
        }

        return hBitmap;
    }

    /// <summary>
    /// ActivateTab, RemoveTab and RefreshTab do nothing for a null window.
    /// </summary>
    internal static void ActivateTab(TaskbarWindow window)
    {
        if (window != null)
        {
            TaskbarListProvider.GetInstance().SetTabActive(window.GetWindowHandle(), window.GetTabbedThumbnail().GetParentWindowHandle(), 0u);
        }
    }

    internal static void RemoveTab(TaskbarWindow window)
    {
        if (window != null)
        {
            TaskbarListProvider.GetInstance().UnregisterTab(window.GetWindowHandle());
        }
    }

    internal static void RefreshTab(TaskbarWindow window)
    {
        if (window != null)
        {
            DwmHelper.InvalidateIconicBitmaps(window.GetWindowHandle());
        }
    }

    private static void AddButtonsToTaskbar(TaskbarWindow window)
    {
        ThumbnailButton[] buttons = window.GetButtons();
        // Native buttons are built in the same order as the wrapper's buttons.
        FindFileData[] nativeButtons = buttons.Select(button => button.GetNativeButton()).ToArray();

        ComResult hr = TaskbarListProvider.GetInstance().ThumbBarAddButtons(window.GetWindowHandle(), (uint)window.GetButtons().Length, nativeButtons);
        if (!HResultHelper.Succeeded(hr))
        {
            // A failed add throws before the shared flag is set, so the next toolbar message tries
            // again.
            throw new JumpListException(hr);
        }

        s_ButtonsAdded = true;
        foreach (ThumbnailButton button in window.GetButtons())
        {
            button.SetAddedToTaskbar(s_ButtonsAdded);
        }
    }

    /// <summary>
    /// Finds the wrapper the same way RegisterTabHost does, which also sets its tabbed flag; with
    /// no wrapper the change is dropped.
    /// </summary>
    private static void OnTooltipChanged(object sender, EventArgs e)
    {
        TabbedThumbnail preview = sender as TabbedThumbnail;
        TaskbarWindow window = null;
        if (preview.GetWindowHandle() == IntPtr.Zero)
        {
            window = FindTabByElement(preview.GetWindowsControl(), TaskbarItemKind.TabbedThumbnail);
        }
        else
        {
            window = FindTabByHandle(preview.GetWindowHandle(), TaskbarItemKind.TabbedThumbnail);
        }

        if (window != null)
        {
            TaskbarListProvider.GetInstance().SetThumbnailTooltip(window.GetWindowHandle(), preview.GetTooltip());
        }
    }

    /// <summary>
    /// Same lookup as OnTooltipChanged; a found wrapper takes the preview's current title.
    /// </summary>
    private static void OnTitleChanged(object sender, EventArgs e)
    {
        TabbedThumbnail preview = sender as TabbedThumbnail;
        TaskbarWindow window = null;
        if (preview.GetWindowHandle() == IntPtr.Zero)
        {
            window = FindTabByElement(preview.GetWindowsControl(), TaskbarItemKind.TabbedThumbnail);
        }
        else
        {
            window = FindTabByHandle(preview.GetWindowHandle(), TaskbarItemKind.TabbedThumbnail);
        }

        if (window != null)
        {
            window.SetTitle(preview.GetTitle());
        }
    }
}
