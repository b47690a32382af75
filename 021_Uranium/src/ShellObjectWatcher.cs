/*
 * Watches one shell object for Windows shell change notifications and routes them to typed
 * handlers. The constructor registers OnWindowMessage with MessageListenerManager, which supplies
 * the window handle and message number the shell will use. StartWatching calls
 * SHChangeNotifyRegister with the OR of every change type that has a handler in the
 * EventDispatcher. Matching messages are marshalled through the captured SynchronizationContext
 * and turned into typed event args by RaiseNotification. Handlers can change only while not
 * watching, because the mask passed to the shell is computed only in StartWatching.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.WindowsAPICodePack.Shell;

[ComVisible(false)]
public sealed class ShellObjectWatcher : IDisposable {
    private ShellObject shellObject;
    private bool monitorChildEvents;
    /// <summary>
    /// The window handle and message number come from MessageListenerManager. They are needed both
    /// to register with the shell and to unregister the listener.
    /// </summary>
    private IntPtr listenerWindow;
    private uint message;
    /// <summary>
    /// Zero means there is no active shell registration: SHChangeNotifyRegister returns zero on
    /// failure, and StopWatching resets the field to zero.
    /// </summary>
    private uint registrationId;
    /// <summary>
    /// Read by RaiseNotification and the Add and Remove guards, possibly on a different thread from
    /// the one that set it. Volatile makes each read see the latest write.
    /// </summary>
    private volatile bool isMonitoring;
    private EventDispatcher eventAggregator = new EventDispatcher();
    /// <summary>
    /// Captured from the constructing thread when the field initializer runs, which happens before
    /// the constructor body.
    /// </summary>
    private SynchronizationContext syncContext = SynchronizationContext.Current;
    /// <summary>
    /// A null shellObject throws before anything is registered. If the creating thread had no
    /// SynchronizationContext, a plain one is created and installed on that thread, so syncContext
    /// is never null when OnWindowMessage uses it.
    /// </summary>
    public ShellObjectWatcher(ShellObject shellObject, bool monitorChildEvents) {
        if (shellObject == null) {
            throw new ArgumentNullException(StringDecoder.GetString(-682069189));
        }
        if (syncContext == null) {
            syncContext = new SynchronizationContext();
            SynchronizationContext.SetSynchronizationContext(syncContext);
        }
        this.shellObject = shellObject;
        this.monitorChildEvents = monitorChildEvents;
        MessageListenerRegistration registration = MessageListenerManager.Register(new Action<WindowMessageEventArgs>(OnWindowMessage));
        listenerWindow = registration.GetWindowHandle();
        message = registration.GetMessageNumber();
    }
    public bool IsWatching() {
        return isMonitoring;
    }
    private void SetWatching(bool value) {
        isMonitoring = value;
    }
    /// <summary>
    /// Returns at once if already watching. Otherwise it registers a single entry (count 1) for
    /// this object's PIDL, recursive when monitorChildEvents is set. The event mask comes from the
    /// handlers added so far and is zero if there are none. A zero id raises Win32Exception and
    /// leaves the watcher not watching.
    /// </summary>
    public void StartWatching() {
        if (IsWatching()) {
            return;
        }
        ShellHResults.SHChangeNotifyEntry entry = default(ShellHResults.SHChangeNotifyEntry);
        entry.IsRecursive = monitorChildEvents;
        entry.PIdl = shellObject.GetPidl();
        registrationId = ShellHResults.SHChangeNotifyRegister(
            listenerWindow,
            ShellHResults.ShellChangeNotifyEventSource.InterruptLevel | ShellHResults.ShellChangeNotifyEventSource.ShellLevel | ShellHResults.ShellChangeNotifyEventSource.NewDelivery,
            eventAggregator.GetCombinedMask(),
            message,
            1,
            ref entry);
        if (registrationId == 0u) {
            throw new Win32Exception(ResourceStrings.RegisterFailedMessage());
        }
        SetWatching(true);
    }
    /// <summary>
    /// Deregisters only a nonzero id and resets it, so the same id is never deregistered twice.
    /// Afterwards, handlers can be changed and StartWatching can register a new mask.
    /// </summary>
    public void StopWatching() {
        if (!IsWatching()) {
            return;
        }
        if (registrationId > 0u) {
            ShellHResults.SHChangeNotifyDeregister(registrationId);
            registrationId = 0u;
        }
        SetWatching(false);
    }
    /// <summary>
    /// The listener may deliver other messages, so only those with the number assigned at
    /// construction are handled. With a plain SynchronizationContext, Send runs the delegate
    /// synchronously on the calling thread.
    /// </summary>
    private void OnWindowMessage(WindowMessageEventArgs args) {
        if (args.GetMessage().GetMessageNumber() == message) {
            syncContext.Send(state => RaiseNotification(args), null);
        }
    }
    /// <summary>
    /// Makes every Add and Remove method throw InvalidOperationException while watching.
    /// </summary>
    private void EnsureNotWatching() {
        if (IsWatching()) {
            throw new InvalidOperationException(ResourceStrings.EventsLockedMessage());
        }
    }
    /// <summary>
    /// Notifications arriving after StopWatching are dropped because the flag is checked first,
    /// which also means a null argument is ignored in that state. Rename types get
    /// ShellObjectRenamedEventArgs and SystemImageUpdate gets SystemImageUpdatedEventArgs, matching
    /// the handler types the corresponding Add methods accept. Every other type gets
    /// ShellObjectChangedEventArgs.
    /// </summary>
    protected void RaiseNotification(WindowMessageEventArgs e) {
        if (!IsWatching()) {
            return;
        }
        if (e == null) {
            throw new ArgumentNullException(StringDecoder.GetString(-682069200));
        }
        ChangeNotification notification = new ChangeNotification(e.GetMessage());
        ShellObjectNotificationEventArgs eventArgs;
        ShellObjectChangeTypes changeType = notification.GetChangeType();
        switch (changeType) {
        case ShellObjectChangeTypes.ItemRename:
        case ShellObjectChangeTypes.DirectoryRename:
            eventArgs = new ShellObjectRenamedEventArgs(notification);
            break;
        case ShellObjectChangeTypes.SystemImageUpdate:
            eventArgs = new SystemImageUpdatedEventArgs(notification);
            break;
        default:
            eventArgs = new ShellObjectChangedEventArgs(notification);
            break;
        }
        eventAggregator.Raise(this, notification.GetChangeType(), eventArgs);
    }
    /// <summary>
    /// Each Add and Remove pair keys the handler by one change type or composite mask. A handler
    /// under AllEventsMask runs for every change that has any bit in that mask.
    /// </summary>
    public void AddAllEventsHandler(EventHandler<ShellObjectNotificationEventArgs> handler) {
        EnsureNotWatching();
        eventAggregator.AddHandler(ShellObjectChangeTypes.AllEventsMask, handler);
    }
    public void RemoveAllEventsHandler(EventHandler<ShellObjectNotificationEventArgs> handler) {
        EnsureNotWatching();
        eventAggregator.RemoveHandler(ShellObjectChangeTypes.AllEventsMask, handler);
    }
    public void AddGlobalEventsHandler(EventHandler<ShellObjectNotificationEventArgs> handler) {
        EnsureNotWatching();
        eventAggregator.AddHandler(ShellObjectChangeTypes.GlobalEventsMask, handler);
    }
    public void RemoveGlobalEventsHandler(EventHandler<ShellObjectNotificationEventArgs> handler) {
        EnsureNotWatching();
        eventAggregator.RemoveHandler(ShellObjectChangeTypes.GlobalEventsMask, handler);
    }
    public void AddDiskEventsHandler(EventHandler<ShellObjectNotificationEventArgs> handler) {
        EnsureNotWatching();
        eventAggregator.AddHandler(ShellObjectChangeTypes.DiskEventsMask, handler);
    }
    public void RemoveDiskEventsHandler(EventHandler<ShellObjectNotificationEventArgs> handler) {
        EnsureNotWatching();
        eventAggregator.RemoveHandler(ShellObjectChangeTypes.DiskEventsMask, handler);
    }
    /// <summary>
    /// The rename keys take ShellObjectRenamedEventArgs handlers because RaiseNotification builds
    /// that args type for ItemRename and DirectoryRename. DynamicInvoke throws if the types do not
    /// line up.
    /// </summary>
    public void AddItemRenameHandler(EventHandler<ShellObjectRenamedEventArgs> handler) {
        EnsureNotWatching();
        eventAggregator.AddHandler(ShellObjectChangeTypes.ItemRename, handler);
    }
    public void RemoveItemRenameHandler(EventHandler<ShellObjectRenamedEventArgs> handler) {
        EnsureNotWatching();
        eventAggregator.RemoveHandler(ShellObjectChangeTypes.ItemRename, handler);
    }
    public void AddItemCreateHandler(EventHandler<ShellObjectChangedEventArgs> handler) {
        EnsureNotWatching();
        eventAggregator.AddHandler(ShellObjectChangeTypes.ItemCreate, handler);
    }
    public void RemoveItemCreateHandler(EventHandler<ShellObjectChangedEventArgs> handler) {
        EnsureNotWatching();
        eventAggregator.RemoveHandler(ShellObjectChangeTypes.ItemCreate, handler);
    }
    public void AddItemDeleteHandler(EventHandler<ShellObjectChangedEventArgs> handler) {
        EnsureNotWatching();
        eventAggregator.AddHandler(ShellObjectChangeTypes.ItemDelete, handler);
    }
    public void RemoveItemDeleteHandler(EventHandler<ShellObjectChangedEventArgs> handler) {
        EnsureNotWatching();
        eventAggregator.RemoveHandler(ShellObjectChangeTypes.ItemDelete, handler);
    }
    public void AddUpdateHandler(EventHandler<ShellObjectChangedEventArgs> handler) {
        EnsureNotWatching();
        eventAggregator.AddHandler(ShellObjectChangeTypes.Update, handler);
    }
    public void RemoveUpdateHandler(EventHandler<ShellObjectChangedEventArgs> handler) {
        EnsureNotWatching();
        eventAggregator.RemoveHandler(ShellObjectChangeTypes.Update, handler);
    }
    public void AddDirectoryContentsUpdateHandler(EventHandler<ShellObjectChangedEventArgs> handler) {
        EnsureNotWatching();
        eventAggregator.AddHandler(ShellObjectChangeTypes.DirectoryContentsUpdate, handler);
    }
    public void RemoveDirectoryContentsUpdateHandler(EventHandler<ShellObjectChangedEventArgs> handler) {
        EnsureNotWatching();
        eventAggregator.RemoveHandler(ShellObjectChangeTypes.DirectoryContentsUpdate, handler);
    }
    public void AddDirectoryRenameHandler(EventHandler<ShellObjectRenamedEventArgs> handler) {
        EnsureNotWatching();
        eventAggregator.AddHandler(ShellObjectChangeTypes.DirectoryRename, handler);
    }
    public void RemoveDirectoryRenameHandler(EventHandler<ShellObjectRenamedEventArgs> handler) {
        EnsureNotWatching();
        eventAggregator.RemoveHandler(ShellObjectChangeTypes.DirectoryRename, handler);
    }
    public void AddDirectoryCreateHandler(EventHandler<ShellObjectChangedEventArgs> handler) {
        EnsureNotWatching();
        eventAggregator.AddHandler(ShellObjectChangeTypes.DirectoryCreate, handler);
    }
    public void RemoveDirectoryCreateHandler(EventHandler<ShellObjectChangedEventArgs> handler) {
        EnsureNotWatching();
        eventAggregator.RemoveHandler(ShellObjectChangeTypes.DirectoryCreate, handler);
    }
    public void AddDirectoryDeleteHandler(EventHandler<ShellObjectChangedEventArgs> handler) {
        EnsureNotWatching();
        eventAggregator.AddHandler(ShellObjectChangeTypes.DirectoryDelete, handler);
    }
    public void RemoveDirectoryDeleteHandler(EventHandler<ShellObjectChangedEventArgs> handler) {
        EnsureNotWatching();
        eventAggregator.RemoveHandler(ShellObjectChangeTypes.DirectoryDelete, handler);
    }
    public void AddMediaInsertHandler(EventHandler<ShellObjectChangedEventArgs> handler) {
        EnsureNotWatching();
        eventAggregator.AddHandler(ShellObjectChangeTypes.MediaInsert, handler);
    }
    public void RemoveMediaInsertHandler(EventHandler<ShellObjectChangedEventArgs> handler) {
        EnsureNotWatching();
        eventAggregator.RemoveHandler(ShellObjectChangeTypes.MediaInsert, handler);
    }
    public void AddMediaRemoveHandler(EventHandler<ShellObjectChangedEventArgs> handler) {
        EnsureNotWatching();
        eventAggregator.AddHandler(ShellObjectChangeTypes.MediaRemove, handler);
    }
    public void RemoveMediaRemoveHandler(EventHandler<ShellObjectChangedEventArgs> handler) {
        EnsureNotWatching();
        eventAggregator.RemoveHandler(ShellObjectChangeTypes.MediaRemove, handler);
    }
    public void AddDriveAddHandler(EventHandler<ShellObjectChangedEventArgs> handler) {
        EnsureNotWatching();
        eventAggregator.AddHandler(ShellObjectChangeTypes.DriveAdd, handler);
    }
    public void RemoveDriveAddHandler(EventHandler<ShellObjectChangedEventArgs> handler) {
        EnsureNotWatching();
        eventAggregator.RemoveHandler(ShellObjectChangeTypes.DriveAdd, handler);
    }
    public void AddDriveRemoveHandler(EventHandler<ShellObjectChangedEventArgs> handler) {
        EnsureNotWatching();
        eventAggregator.AddHandler(ShellObjectChangeTypes.DriveRemove, handler);
    }
    public void RemoveDriveRemoveHandler(EventHandler<ShellObjectChangedEventArgs> handler) {
        EnsureNotWatching();
        eventAggregator.RemoveHandler(ShellObjectChangeTypes.DriveRemove, handler);
    }
    public void AddNetShareHandler(EventHandler<ShellObjectChangedEventArgs> handler) {
        EnsureNotWatching();
        eventAggregator.AddHandler(ShellObjectChangeTypes.NetShare, handler);
    }
    public void RemoveNetShareHandler(EventHandler<ShellObjectChangedEventArgs> handler) {
        EnsureNotWatching();
        eventAggregator.RemoveHandler(ShellObjectChangeTypes.NetShare, handler);
    }
    public void AddNetUnshareHandler(EventHandler<ShellObjectChangedEventArgs> handler) {
        EnsureNotWatching();
        eventAggregator.AddHandler(ShellObjectChangeTypes.NetUnshare, handler);
    }
    public void RemoveNetUnshareHandler(EventHandler<ShellObjectChangedEventArgs> handler) {
        EnsureNotWatching();
        eventAggregator.RemoveHandler(ShellObjectChangeTypes.NetUnshare, handler);
    }
    public void AddServerDisconnectHandler(EventHandler<ShellObjectChangedEventArgs> handler) {
        EnsureNotWatching();
        eventAggregator.AddHandler(ShellObjectChangeTypes.ServerDisconnect, handler);
    }
    public void RemoveServerDisconnectHandler(EventHandler<ShellObjectChangedEventArgs> handler) {
        EnsureNotWatching();
        eventAggregator.RemoveHandler(ShellObjectChangeTypes.ServerDisconnect, handler);
    }
    public void AddSystemImageUpdateHandler(EventHandler<SystemImageUpdatedEventArgs> handler) {
        EnsureNotWatching();
        eventAggregator.AddHandler(ShellObjectChangeTypes.SystemImageUpdate, handler);
    }
    public void RemoveSystemImageUpdateHandler(EventHandler<SystemImageUpdatedEventArgs> handler) {
        EnsureNotWatching();
        eventAggregator.RemoveHandler(ShellObjectChangeTypes.SystemImageUpdate, handler);
    }
    public void AddFreeSpaceHandler(EventHandler<ShellObjectChangedEventArgs> handler) {
        EnsureNotWatching();
        eventAggregator.AddHandler(ShellObjectChangeTypes.FreeSpace, handler);
    }
    public void RemoveFreeSpaceHandler(EventHandler<ShellObjectChangedEventArgs> handler) {
        EnsureNotWatching();
        eventAggregator.RemoveHandler(ShellObjectChangeTypes.FreeSpace, handler);
    }
    public void AddAssociationChangeHandler(EventHandler<ShellObjectChangedEventArgs> handler) {
        EnsureNotWatching();
        eventAggregator.AddHandler(ShellObjectChangeTypes.AssociationChange, handler);
    }
    public void RemoveAssociationChangeHandler(EventHandler<ShellObjectChangedEventArgs> handler) {
        EnsureNotWatching();
        eventAggregator.RemoveHandler(ShellObjectChangeTypes.AssociationChange, handler);
    }
    /// <summary>
    /// The shell registration is dropped first, so RaiseNotification ignores later messages before
    /// the handlers are cleared. The listener is unregistered only if construction obtained a
    /// nonzero window handle.
    /// </summary>
    protected void ReleaseResources(bool disposing) {
        StopWatching();
        eventAggregator.ClearHandlers();
        if (listenerWindow != IntPtr.Zero) {
            MessageListenerManager.Unregister(listenerWindow, message);
        }
    }
    /// <summary>
    /// SuppressFinalize stops the finalizer from repeating this cleanup after Dispose.
    /// </summary>
    public void Dispose() {
        ReleaseResources(true);
        GC.SuppressFinalize(this);
    }
    /// <summary>
    /// Runs the same cleanup when Dispose was never called.
    /// </summary>
    ~ShellObjectWatcher() {
        ReleaseResources(false);
    }
}
