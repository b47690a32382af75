/*
 * Keeps multicast delegates keyed by shell change type and invokes them when a change is raised.
 * AddHandler and RemoveHandler combine or strip delegates per key. Raise walks a fixed list of
 * types and calls each stored delegate whose key shares a bit with the change. GetCombinedMask ORs
 * together the keys that still hold handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class EventDispatcher {
    /// <summary>
    /// Raise checks keys in this order. The list includes the composite masks, so handlers stored
    /// under them are found as well.
    /// </summary>
    private static readonly ShellObjectChangeTypes[] supportedTypes = new ShellObjectChangeTypes[] {
        ShellObjectChangeTypes.ItemCreate,
        ShellObjectChangeTypes.ItemRename,
        ShellObjectChangeTypes.ItemDelete,
        ShellObjectChangeTypes.AttributesChange,
        ShellObjectChangeTypes.DirectoryCreate,
        ShellObjectChangeTypes.DirectoryDelete,
        ShellObjectChangeTypes.DirectoryContentsUpdate,
        ShellObjectChangeTypes.DirectoryRename,
        ShellObjectChangeTypes.Update,
        ShellObjectChangeTypes.MediaInsert,
        ShellObjectChangeTypes.MediaRemove,
        ShellObjectChangeTypes.DriveAdd,
        ShellObjectChangeTypes.DriveRemove,
        ShellObjectChangeTypes.NetShare,
        ShellObjectChangeTypes.NetUnshare,
        ShellObjectChangeTypes.ServerDisconnect,
        ShellObjectChangeTypes.SystemImageUpdate,
        ShellObjectChangeTypes.AssociationChange,
        ShellObjectChangeTypes.FreeSpace,
        ShellObjectChangeTypes.DiskEventsMask,
        ShellObjectChangeTypes.GlobalEventsMask,
        ShellObjectChangeTypes.AllEventsMask
    };
    private Dictionary<ShellObjectChangeTypes, Delegate> delegates = new Dictionary<ShellObjectChangeTypes, Delegate>();
    public EventDispatcher() {
    }
    /// <summary>
    /// Delegate.Combine appends, so adding the same handler twice makes it run twice.
    /// </summary>
    public void AddHandler(ShellObjectChangeTypes changeType, Delegate handler) {
        Delegate existing;
        if (!delegates.TryGetValue(changeType, out existing)) {
            delegates.Add(changeType, handler);
            return;
        }
        existing = Delegate.Combine(existing, handler);
        delegates[changeType] = existing;
    }
    /// <summary>
    /// Delegate.Remove strips the last matching entry. When none remain, the key is removed, so
    /// GetCombinedMask stops including it.
    /// </summary>
    public void RemoveHandler(ShellObjectChangeTypes changeType, Delegate handler) {
        Delegate existing;
        if (delegates.TryGetValue(changeType, out existing)) {
            existing = Delegate.Remove(existing, handler);
            if (existing == null) {
                delegates.Remove(changeType);
                return;
            }
            delegates[changeType] = existing;
        }
    }
    public void ClearHandlers() {
        delegates.Clear();
    }
    /// <summary>
    /// Bits outside AllEventsMask are dropped first. As a result, a handler under AllEventsMask
    /// runs for any change with a bit inside that mask, after the single-type handlers that precede
    /// it in the array. DynamicInvoke passes (sender, args) at run time, so each delegate's
    /// parameter types must accept them.
    /// </summary>
    public void Raise(object sender, ShellObjectChangeTypes changeType, EventArgs args) {
        ShellObjectChangeTypes mask = changeType & ShellObjectChangeTypes.AllEventsMask;
        foreach (ShellObjectChangeTypes type in supportedTypes.Where(candidate => (candidate & mask) != 0)) {
            Delegate handler;
            if (delegates.TryGetValue(type, out handler)) {
                handler.DynamicInvoke(new object[] { sender, args });
            }
        }
    }
    public ShellObjectChangeTypes GetCombinedMask() {
        return delegates.Keys.Aggregate(default(ShellObjectChangeTypes), CombineMasks);
    }
    private static ShellObjectChangeTypes CombineMasks(ShellObjectChangeTypes accumulated, ShellObjectChangeTypes type) {
        return type | accumulated;
    }
}
