/*
 * Runs one method call on a pooled background thread and exposes it through the IAsyncResult
 * pattern. A constructor captures either a delegate, which is called through its Invoke method, or
 * a target with a MethodInfo, plus the arguments. Start hands Run to the nested RunnerPool, which
 * reuses an idle worker thread or creates one. Run stores the return value or the unwrapped
 * exception, marks completion, signals the wait handle and then calls the callback. End may be
 * called once; it blocks on the handle and returns the result, or the captured exception object
 * instead of throwing it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Threading;

namespace Rebex
{
	internal class AsyncMethodResult : IAsyncResult, IDisposable
	{
		/// <summary>
		/// The delegate itself becomes the target and its Invoke method is what Run calls; unlike
		/// the other constructor, no argument count is checked here.
		/// </summary>
		public AsyncMethodResult(string methodName, Delegate method, AsyncCallback callback, object state, params object[] arguments)
		{
			this.methodName = methodName;
			this.method = method.GetType().GetMethod("Invoke");
			this.target = method;
			this.callback = callback;
			this.asyncState = state;
			this.arguments = arguments;
		}

		public AsyncMethodResult(object target, MethodInfo method, AsyncCallback callback, object state, params object[] arguments)
		{
			this.methodName = method.Name;
			this.method = method;
			this.target = target;
			this.callback = callback;
			this.asyncState = state;
			this.arguments = arguments;
			// Only the number of parameters is compared, not their types, so a mismatch fails here
			// before any thread is used.
			if (this.method.GetParameters().Length != this.arguments.Length)
			{
				string message = string.Format(CultureInfo.InvariantCulture, "Unable to asynchronously call non-existent method {0}.", new object[]
				{
					this.methodName
				});
				throw new NotSupportedException(message);
			}
		}

		public object AsyncState
		{
			get
			{
				return this.asyncState;
			}
		}

		public WaitHandle AsyncWaitHandle
		{
			get
			{
				return this.waitHandle;
			}
		}

		public bool CompletedSynchronously
		{
			get
			{
				// The call always runs on a runner thread, never on the caller's.
				return false;
			}
		}

		public bool IsCompleted
		{
			get
			{
				// CompareExchange with 0 and 0 never changes the field; it is used as an atomic
				// read.
				return Interlocked.CompareExchange(ref this.completed, 0, 0) != 0;
			}
		}

		public Thread RunnerThread
		{
			get
			{
				return this.runnerThread;
			}
		}

		public bool IsDisposed
		{
			get
			{
				// Dispose sets the handle to null, so a null handle means disposed.
				return this.waitHandle == null;
			}
		}

		internal string MethodName
		{
			get
			{
				return this.methodName;
			}
		}

		public void Start()
		{
			// RunnerThread stays null until Start is called.
			this.runnerThread = AsyncMethodResult.RunnerPool.Run(new ThreadStart(this.Run));
		}

		public object End(object target, MethodInfo method)
		{
			// Name, return type and the target reference must all match, so a result from a
			// different Begin method or another instance is rejected.
			if (this.method.Name != method.Name || this.method.ReturnType != method.ReturnType || this.target != target)
			{
				string @as = string.Format(CultureInfo.InvariantCulture, "The IAsyncResult object supplied to End{0} was not returned from the corresponding Begin{0} method on this class.", new object[]
				{
					method.Name
				});
				throw new ArgumentException(@as);
			}
			return this.End();
		}

		public object End(object target)
		{
			return this.End();
		}

		public object End()
		{
			// Exchange returns the previous value, so only the first of several calls, even
			// concurrent ones, gets past this check.
			if (Interlocked.Exchange(ref this.ended, 1) != 0)
			{
				string i = string.Format(CultureInfo.InvariantCulture, "End{0} can only be called once for each asynchronous operation.", new object[]
				{
					this.methodName
				});
				throw new InvalidOperationException(i);
			}
			if (this.waitHandle != null)
			{
				// Blocks until Run has set the handle, so result and exception are written before
				// they are read.
				this.waitHandle.WaitOne();
				this.waitHandle.Close();
			}
			if (this.exception != null)
			{
				// The exception is handed back as the return value, so callers must check its
				// type.
				return this.exception;
			}
			return this.result;
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (!this.IsDisposed)
				{
					this.waitHandle.Close();
					this.waitHandle = null;
				}
			}
		}

		private void Run()
		{
			try
			{
				this.result = this.method.Invoke(this.target, this.arguments);
			}
			catch (Exception ex)
			{
				// Method.Invoke wraps exceptions thrown by the called method in
				// TargetInvocationException; the inner one is stored so callers see the real
				// error.
				TargetInvocationException invocationException = ex as TargetInvocationException;
				if (invocationException != null && invocationException.InnerException != null)
				{
					this.exception = invocationException.InnerException;
				}
				else
				{
					this.exception = ex;
				}
			}
			finally
			{
				// Completion is marked before the handle is set and the callback runs, so a
				// callback sees IsCompleted true and can call End without blocking.
				Interlocked.Exchange(ref this.completed, 1);
				this.waitHandle.Set();
				if (this.callback != null)
				{
					this.callback(this);
				}
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		private readonly object target;

		private readonly string methodName;

		private readonly MethodInfo method;

		private readonly object[] arguments;

		private readonly AsyncCallback callback;

		private readonly object asyncState;

		private ManualResetEvent waitHandle = new ManualResetEvent(false);

		private Thread runnerThread;

		private object result;

		private Exception exception;

		private int completed;

		private int ended;

		/// <summary>
		/// Keeps a list of runners guarded by SyncRoot; each owns a background thread and a wake
		/// event, and a non-null Work marks a runner as busy.
		/// </summary>
		private static class RunnerPool
		{
			public static Thread Run(ThreadStart work)
			{
				lock (RunnerPool.SyncRoot)
				{
					RunnerPool.Runner runner = RunnerPool.FindIdleRunner();
					if (runner == null)
					{
						// The runner is added to the list before its thread starts, and the new
						// thread cannot search the list until this lock is released, so RunnerLoop
						// always finds its own entry.
						runner = new RunnerPool.Runner();
						RunnerPool.Runners.Add(runner);
						runner.WorkerThread.Start();
					}
					// Work is set under the lock before waking, so FindIdleRunner cannot hand the
					// same runner to a second caller.
					runner.Work = work;
					runner.WakeSignal.Set();
					return runner.WorkerThread;
				}
			}

			private static RunnerPool.Runner FindRunner(Thread thread)
			{
				RunnerPool.Runner found = null;
				lock (RunnerPool.SyncRoot)
				{
					for (int i = 0; i < RunnerPool.Runners.Count; i++)
					{
						RunnerPool.Runner runner = RunnerPool.Runners[i];
						if (runner.WorkerThread == Thread.CurrentThread)
						{
							found = runner;
							break;
						}
					}
				}
				return found;
			}

			private static RunnerPool.Runner FindIdleRunner()
			{
				RunnerPool.Runner found = null;
				lock (RunnerPool.SyncRoot)
				{
					for (int i = 0; i < RunnerPool.Runners.Count; i++)
					{
						RunnerPool.Runner runner = RunnerPool.Runners[i];
						if (runner.Work == null)
						{
							found = runner;
							break;
						}
					}
				}
				return found;
			}

			private static void RunnerLoop()
			{
				RunnerPool.Runner runner = RunnerPool.FindRunner(Thread.CurrentThread);
				if (runner == null)
				{
					return;
				}
				while (true)
				{
					// Waits up to 30 seconds; if it wakes with no Work assigned, the runner closes
					// its event, leaves the list and its thread ends.
					runner.WakeSignal.WaitOne(30000, false);
					ThreadStart work;
					lock (RunnerPool.SyncRoot)
					{
						work = runner.Work;
						if (work == null)
						{
							runner.WakeSignal.Close();
							RunnerPool.Runners.Remove(runner);
							break;
						}
					}
					// Work runs outside the lock so other callers can start or find runners
					// meanwhile.
					work();
					lock (RunnerPool.SyncRoot)
					{
						// Clearing Work and resetting the event returns the runner to idle for the
						// next Run.
						runner.Work = null;
						runner.WakeSignal.Reset();
					}
				}
			}

			private static readonly object SyncRoot = new object();

			private static readonly List<RunnerPool.Runner> Runners = new List<RunnerPool.Runner>();

			private class Runner : IDisposable
			{
				public Runner()
				{
					this.WorkerThread = new Thread(new ThreadStart(RunnerPool.RunnerLoop));
					this.WakeSignal = new ManualResetEvent(false);
					// A background thread does not keep the process alive while idle.
					this.WorkerThread.IsBackground = true;
					this.WorkerThread.Name = "Asynchronous method runner";
				}

				public void Dispose()
				{
					if (this.WakeSignal != null)
					{
						this.WakeSignal.Close();
					}
					GC.SuppressFinalize(this);
				}

				public readonly Thread WorkerThread;

				public ThreadStart Work;

				public readonly ManualResetEvent WakeSignal;
			}
		}
	}
}
