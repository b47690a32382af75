/*
 * Implements the IAsyncResult pattern for an operation that is finished by calling Complete.
 * Complete marks the operation done, signals any wait handle that already exists, then invokes the
 * callback given at construction. The ManualResetEvent is created only when a caller reads
 * AsyncWaitHandle, so operations nobody waits on never allocate one, and Dispose closes it.
 * Completion counts as synchronous unless SetCompletedSynchronously(false) was called earlier.
 */
using System;
using System.Diagnostics;
using System.Threading;

internal class AsyncResultBase : OperationBase, System.IAsyncResult, System.IDisposable, ICompletionSignal
{
    private AsyncCallback callback;
    private object asyncState;
    private bool isCompleted;
    private System.Threading.ManualResetEvent waitHandle;
    /// <summary>
    /// Starts true and can only be lowered; CompletedSynchronously also requires isCompleted.
    /// </summary>
    private bool completedSynchronously = true;

    [DebuggerNonUserCode]
    protected AsyncResultBase()
    {
    }

    [DebuggerNonUserCode]
    protected AsyncResultBase(AsyncCallback callback, object state)
    {
        this.callback = callback;
        asyncState = state;
    }

    [DebuggerNonUserCode]
    public object AsyncState
    {
        get { return asyncState; }
    }

    [DebuggerNonUserCode]
    public System.Threading.WaitHandle AsyncWaitHandle
    {
        get { return GetWaitHandle(); }
    }

    [DebuggerNonUserCode]
    public bool CompletedSynchronously
    {
        get { return completedSynchronously && isCompleted; }
    }

    [DebuggerNonUserCode]
    public bool IsCompleted
    {
        get { return isCompleted; }
    }


    public void Dispose()
    {
        Release(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Release(bool disposing)
    {
        if (disposing && waitHandle != null)
        {
            waitHandle.Close();
            waitHandle = null;
        }
    }

    private System.Threading.WaitHandle GetWaitHandle()
    {
        if (waitHandle != null)
        {
            return waitHandle;
        }
        var handle = new ManualResetEvent(false);
        // Two threads may race to create the handle; the loser closes its own event, and both
        // return the one stored first.
        if (Interlocked.CompareExchange(ref waitHandle, handle, null) != null)
        {
            handle.Close();
        }
        // Covers completion that happened before the handle existed, so a waiter on a late handle
        // is not left blocked.
        if (isCompleted)
        {
            waitHandle.Set();
        }
        return waitHandle;
    }

    [DebuggerNonUserCode]
    internal void Complete()
    {
        if (isCompleted)
        {
            return;
        }
        isCompleted = true;
        // Orders the isCompleted write before the waitHandle read below.
        System.Threading.Thread.MemoryBarrier();
        if (waitHandle != null)
        {
            waitHandle.Set();
        }
        if (callback != null)
        {
            callback(this);
        }
    }

    [DebuggerNonUserCode]
    internal virtual void WaitAndDispose()
    {
        if (!isCompleted)
        {
            AsyncWaitHandle.WaitOne();
        }
        Dispose();
    }

    [DebuggerNonUserCode]
    internal void SetCompletedSynchronously(bool value)
    {
        // Once false, the flag stays false: calling with false and then true leaves it false.
        completedSynchronously = !completedSynchronously ? false : value;
    }
}
