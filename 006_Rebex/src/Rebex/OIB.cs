using System;
using System.Globalization;
using System.Reflection;
using System.Threading;

namespace Rebex
{
  /// <summary>
  /// Implements IAsyncResult for a method run on a pooled worker thread; the result or exception
  /// can be collected only once through W().
  /// </summary>
  internal class OIB : IAsyncResult, IDisposable
  {
    private ManualResetEvent m_wait_event = new ManualResetEvent (false);

    private readonly Object m_target;
    private readonly String m_method_name;
    private readonly MethodInfo m_method_info;
    private readonly Object[] m_params;

    private readonly AsyncCallback m_callback;
    private readonly Object m_state;

    private Thread m_thread;

    private Object m_result;
    private Exception m_exception;

    private int m_is_completed;
    private int m_is_finished;

    /// <summary>
    /// Delegate overload: the delegate itself is the invocation target and its Invoke method is
    /// called, so argument count is not checked here.
    /// </summary>
    public OIB (String methodName, Delegate method, AsyncCallback callback, Object state,
                 params Object[] args)
    {
      m_method_name = methodName;
      m_method_info = method.GetType().GetMethod("Invoke");
      m_target = method;
      m_callback = callback;
      m_state = state;
      m_params = args;
    }

    /// <summary>
    /// Throws NotSupportedException when the argument count differs from the method's parameter
    /// count.
    /// </summary>
    public OIB (Object target, MethodInfo method, AsyncCallback callback, Object state,
                 params Object[] args)
    {
      m_method_name = method.Name;
      m_method_info = method;
      m_target = target;
      m_callback = callback;
      m_state = state;
      m_params = args;

      // check that the argument count matches the method
      if (m_method_info.GetParameters().Length != m_params.Length)
      {
        String message = String.Format (CultureInfo.InvariantCulture,
                   "Unable to asynchronously call non-existent method {0}.",
                   m_method_name);

        throw new NotSupportedException (message);
      }
    }

    public Object AsyncState
    {
      get { return m_state; }
    }

    public WaitHandle AsyncWaitHandle
    {
      get { return m_wait_event; }
    }

    public Boolean CompletedSynchronously
    {
      // Work always runs on a worker thread, never on the caller's thread.
      get { return false; }
    }

    public Boolean IsCompleted
    {
      // CompareExchange with equal values is an atomic read of the flag set by Run.
      get { return (Interlocked.CompareExchange (ref m_is_completed, 0, 0) != 0); }
    }

    public Thread R
    {
      get { return m_thread; }
    }

    public Boolean T
    {
      get { return (m_wait_event == null); }
    }

    internal String U
    {
      get { return m_method_name; }
    }

    public void V()
    {
      // Must be called once to start the operation; the returned thread may be reused later by
      // other operations.
      m_thread = WorkerPool.Start (Run);
    }

    /// <summary>
    /// Rejects a result whose method name, return type or target differs from the caller's, so End
    /// pairs with its own Begin.
    /// </summary>
    public Object W (Object target, MethodInfo method)
    {
      if (m_method_info.Name != method.Name ||
          m_method_info.ReturnType != method.ReturnType ||
          m_target != target)
      {
        String message = String.Format (CultureInfo.InvariantCulture,
                 "The IAsyncResult object supplied to End{0} was not " +
                 "returned from the corresponding Begin{0} method on " +
                 "this class.", method.Name);

        throw new ArgumentException (message);
      }

      return W();
    }

    public Object W (Object target)
    {
      return W();
    }

    /// <summary>
    /// Waits for async operation to complete and returns its result.
    /// If the async operation threw an exception, the exception is returned as the result.
    /// </summary>
    /// <returns>Result of asynchronous operation</returns>
    public Object W()
    {
      // the result may only be collected once
      if (Interlocked.Exchange (ref m_is_finished, 1) != 0)
      {
        String message = String.Format (CultureInfo.InvariantCulture,
                   "End{0} can only be called once for each " +
                   "asynchronous operation.", m_method_name);

        throw new InvalidOperationException (message);
      }

      // A disposed instance has a null event, so waiting is skipped and whatever result is stored
      // is returned.
      if ((m_wait_event != null))
      {
        m_wait_event.WaitOne();
        // The event is closed after one wait, which is safe only because the once-only check above
        // stops a second call.
        m_wait_event.Close();
      }

      // The exception is returned, not thrown; callers must test the returned object's type.
      if ((m_exception != null))
        return m_exception;

      // result may be null
      return m_result;
    }

    protected virtual void Q (Boolean disposing)
    {
      if (disposing)
      {
        if (!T)
        {
          m_wait_event.Close();
          m_wait_event = null;
        }
      }
    }

    /// <summary>
    /// The completion flag and event are set in finally, so waiters wake even when the method
    /// throws.
    /// </summary>
    private void Run()
    {
      // try to run the async operation
      try
      {
        m_result = m_method_info.Invoke (m_target, m_params);
      }
      catch (Exception exception)
      {
        // get the exception thrown by the invoked method
        if (exception is TargetInvocationException && exception.InnerException != null)
          m_exception = exception.InnerException;
        else
          m_exception = exception;
      }
      // set the async operation as finished and return control to a waiting thread
      finally
      {
        Interlocked.Exchange (ref m_is_completed, 1);
        m_wait_event.Set();

        // invoke callback
        if (m_callback != null)
          m_callback (this);
      }
    }

    public void Dispose()
    {
      Q (true);
      GC.SuppressFinalize (this);
    }

    /// <summary>
    /// Threads are reused: a thread is free when its m_start is null, and new threads are created
    /// only when none is free.
    /// </summary>
    private static class WorkerPool
    {
      private static readonly Object sync_root = new Object();

      // list of worker threads - a new one is only created if none is free
      private static readonly System.Collections.Generic.List<WorkerItem> worker_threads = new System.Collections.Generic.List<WorkerItem>();

      public static Thread Start (ThreadStart start)
      {
        lock (sync_root)
        {
          // try retrieving a worker thread already sitting in the pool
          WorkerItem worker_item = GetSleepingThread();

          // if there is no free thread, create a new thread
          if (worker_item == null)
          {
            worker_item = new WorkerItem();
            worker_threads.Add (worker_item);

            // start the thread
            worker_item.m_thread.Start();
          }

          // set the thread's starting delegate to the async operation delegate
          worker_item.m_start = start;

          // signal the thread to execute the delegate
          worker_item.m_execute_event.Set();

          // return thread for Join()
          return worker_item.m_thread;
        }
      }

      private static WorkerItem GetWorkerItemByThread (Thread t)
      {
        WorkerItem worker_item = null;

        // synchronized on the worker thread list
        lock (sync_root)
        {
          for (int i = 0; i < worker_threads.Count; i++)
          {
            WorkerItem item = worker_threads[i];
            if (ReferenceEquals (item.m_thread, Thread.CurrentThread))
            {
              worker_item = item;
              break;
            }
          }
        }

        return worker_item;
      }

      private static WorkerItem GetSleepingThread()
      {
        WorkerItem worker_item = null;

        lock (sync_root)
        {
          // walk through all worker threads to see which is free
          for (int i = 0; i < worker_threads.Count; ++i)
          {
            WorkerItem item = worker_threads[i];
            if ((item.m_start == null))
            {
              worker_item = item;
              break;
            }
          }
        }

        return worker_item;
      }

      private static void Run()
      {
        // retrieve the worker item that corresponds to the current thread
        WorkerItem current_worker = GetWorkerItemByThread (Thread.CurrentThread);

        // there is no worker item assigned to this thread
        if (current_worker == null)
          return;

        while (true)
        {
          // wait for a signal to start; an idle thread ends after the timeout
          current_worker.m_execute_event.WaitOne (30000, false);

          ThreadStart start_it;

          lock (sync_root)
          {
            start_it = current_worker.m_start;

            if (start_it == null)
            {
              // end the thread and remove it from the pool
              current_worker.m_execute_event.Close();
              // Removal happens under the lock, so Start cannot hand work to a thread that is
              // exiting.
              worker_threads.Remove (current_worker);

              break;
            }
          }

          // Runs outside the lock so that long operations do not block Start or other workers.
          start_it();

          // mark the worker as free again
          lock (sync_root)
          {
            // Clearing m_start and resetting the event together under the lock makes the worker
            // free again.
            current_worker.m_start = null;
            current_worker.m_execute_event.Reset();
          }
        }
      }

      private class WorkerItem : IDisposable
      {
        public readonly Thread m_thread;
        public ThreadStart m_start;
        public readonly ManualResetEvent m_execute_event;

        public WorkerItem()
        {
          // create a thread
          m_thread = new Thread (new ThreadStart (Run));

          m_execute_event = new ManualResetEvent (false);

          m_thread.IsBackground = true;
          m_thread.Name = "Asynchronous method runner";
        }

        public void Dispose()
        {
          if ((m_execute_event != null))
          {
            m_execute_event.Close();
          }

          GC.SuppressFinalize (this);
        }
      }
    }
  }
}
