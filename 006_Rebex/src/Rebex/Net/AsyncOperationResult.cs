using System;
using System.Threading;

namespace Rebex.Net
{
	/// <summary>
	/// Async operation result class.
	/// </summary>
	internal class AsyncOperationResult : System.IAsyncResult
	{
		object owner;
		object state;
		object result;
		Exception error;
		AsyncCallback callback;

		string operation;
		bool isCompleted;
		bool isEnded;

		/// <summary>
		/// Starts unsignalled and is set only by SetCompleted.
		/// </summary>
		ManualResetEvent completedEvent = new ManualResetEvent(false);

		/// <summary>
		/// Creates a new instance of this class
		/// </summary>
		/// <param name="owner">An object that implements the asynchronous operation.</param>
		/// <param name="operation">Asynchronous operation name.</param>
		/// <param name="callback">Async callback.</param>
		/// <param name="state">A state object.</param>
		public AsyncOperationResult(object owner, string operation, AsyncCallback callback, object state)
		{
			this.owner = owner;
			this.callback = callback;
			this.state = state;
			this.operation = operation;
		}

		/// <summary>
		/// Waits until the specified <see cref="AsyncOperationResult"/> is completed.
		/// </summary>
		/// <param name="asyncOperation">An operation to wait for.</param>
		/// <param name="timeout">A <see cref="T:System.Int32"/> specifying the time in milliseconds to wait for the operation to complete; 0 or less to wait indefinitely.</param>
		/// <returns><c>True</c> if the <see cref="AsyncOperationResult"/> is completed; <c>False</c> if the specified <paramref name="timeout"/> has expired.</returns>
		public static bool Wait(IAsyncResult asyncOperation, Int32 timeout)
		{
			int start = Environment.TickCount;
			// Polls IsCompleted instead of waiting on AsyncWaitHandle, so completion is noticed
			// within roughly one sleep interval.
			while(!asyncOperation.IsCompleted)
			{
				// A timeout of 0 or less skips this check and waits until completion.
				if(timeout > 0) {
					// The subtraction stays correct when TickCount wraps. For example, a start of
					// int.MaxValue - 5 and a later tick of int.MinValue + 4 give 10.
					if(Environment.TickCount - start > timeout) {
						// timeout exceeded
						return false;
					}
				}

				// sleep for a little while, someone could be setting IsCompleted and signalling the event
				System.Threading.Thread.Sleep(1);
			}
			return true;
		}

		/// <summary>
		/// Waits until this async operation is completed.
		/// </summary>
		/// <param name="timeout">A <see cref="T:System.Int32"/> specifying the time in milliseconds to wait for the operation to complete; 0 or less to wait indefinitely.</param>
		/// <returns><c>True</c> if this instance is completed; <c>False</c> if the specified <paramref name="timeout"/> has expired.</returns>
		public bool Wait(Int32 timeout)
		{
			return Wait(this, timeout);
		}

		#region IAsyncResult Members

		/// <summary>
		/// Gets user supplied state.
		/// </summary>
		/// <value>The user supplied state.</value>
		public object AsyncState
		{
			get
			{
				return this.state;
			}
		}

		/// <summary>
		/// Gets a wait handle; signalled when the operation has completed.
		/// </summary>
		/// <value>A wait handle object.</value>
		public System.Threading.WaitHandle AsyncWaitHandle
		{
			get
			{
				return this.completedEvent;
			}
		}

		/// <summary>
		/// For internal use only.
		/// </summary>
		public bool CompletedSynchronously
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance of <see cref="AsyncOperationResult"/> is completed.
		/// </summary>
		/// <value>Returns <c>True</c> if this instance of <see cref="AsyncOperationResult"/> is completed; otherwise, <c>False</c>.</value>
		public bool IsCompleted
		{
			get
			{
				return this.isCompleted;
			}
		}

		/// <summary>
		/// Gets a reference to an object that implements the asynchronous operation.
		/// </summary>
		/// <value>A reference to an object that implements the asynchronous operation.</value>
		public object Owner
		{
			get
			{
				return this.owner;
			}
		}

		/// <summary>
		/// Gets the asynchronous callback.
		/// </summary>
		/// <value>The asynchronous callback.</value>
		public AsyncCallback Callback
		{
			get
			{
				return this.callback;
			}
		}

		/// <summary>
		/// Gets the asynchronous operation name.
		/// </summary>
		/// <value>The asynchronous operation name.</value>
		public string Operation
		{
			get
			{
				return this.operation;
			}
		}
		#endregion

		/// <summary>
		/// Marks the operation as completed.
		/// </summary>
		public void SetCompleted()
		{
			// The flag is set before the event, so a thread woken by the handle already sees
			// IsCompleted as true. Call SetResult or SetError first, because a callback that calls
			// End reads them right away.
			this.isCompleted = true;
			this.completedEvent.Set();

			// The callback runs synchronously on the thread that calls SetCompleted, after the
			// handle is signalled.
			if(this.callback != null) {
				// async callback is marked for current iresult, fire it
				this.callback(this);
			}
		}

		/// <summary>
		/// Gets the result data and returns it.
		/// </summary>
		/// <param name="operation">Name of the specified operation.</param>
		/// <returns>A result object.</returns>
		public object End(string operation)
		{
			if(this.isEnded) {
				throw new InvalidOperationException(string.Format("End{0} can only be called once for each asynchronous operation.", operation));
			}
			// Marked as ended before the error check, so an End that rethrows also counts as the
			// single allowed call.
			this.isEnded = true;

			// throw exception if any
			if(this.error != null) {
				throw this.error;
			}

			// return data
			return this.result;
		}

		/// <summary>
		/// Sets the result data of this instance.
		/// </summary>
		/// <param name="result">The result data.</param>
		public void SetResult(object result)
		{
			// SetResult and SetError clear each other's value, so whichever runs last decides what
			// End returns or throws.
			this.result = result;
			this.error = null;
		}

		/// <summary>
		/// Sets the exception this operation will later throw.
		/// </summary>
		/// <param name="e">The exception this operation will later throw.</param>
		public void SetError(System.Exception e)
		{
			this.result = null;
			this.error = e;
		}
	}
}
