/*
 * Keeps the subscriber lists for the asynchronous completion events of a client proxy built on
 * ClientBase<IServer>, with one private delegate field per event and each event named for the
 * operation it reports on. Every public event here routes subscribe and unsubscribe through
 * explicit add and remove accessors. These take a snapshot of the field, build a new delegate from
 * it, and publish it with Interlocked.CompareExchange, retrying until no other thread changed the
 * field in between. No lock is taken, yet concurrent subscribers never overwrite each other's
 * handlers. Handlers run in the order they were successfully added, because Delegate.Combine
 * appends to the invocation list.
 */
namespace MonitorAgent.Monitor.Service.Manager.ServerService {
    public partial class ServerClient : System.ServiceModel.ClientBase<MonitorAgent.Monitor.Service.Manager.ServerService.IServer>, MonitorAgent.Monitor.Service.Manager.ServerService.IServer {
        
        /// <summary>
        /// Backing store for RegisterComputerCompleted. It holds null while nobody is subscribed, a
        /// single delegate for one handler, and a multicast delegate otherwise. Delegates are
        /// immutable, so every change replaces the reference instead of editing the list in place.
        /// That is what lets the accessors detect a concurrent write by comparing references.
        /// </summary>
        private System.EventHandler<RegisterComputerCompletedEventArgs> RegisterComputerCompletedHandler;
        
        /// <summary>
        /// Like the field above, each of the following fields is written in this class part only
        /// through the CompareExchange loop of its own event. A plain assignment elsewhere would
        /// bypass that loop and could discard a handler added at the same moment.
        /// </summary>
        private System.EventHandler<RegisterWindowsComputerCompletedEventArgs> RegisterWindowsComputerCompletedHandler;
        
        private System.EventHandler<RegisterLinuxComputerCompletedEventArgs> RegisterLinuxComputerCompletedHandler;
        
        private System.EventHandler<RegisterMacComputerCompletedEventArgs> RegisterMacComputerCompletedHandler;
        
        /// <summary>
        /// The fields from here through SetHardDrivesCompletedHandler use the base
        /// AsyncCompletedEventArgs, which carries only Error, Cancelled and UserState. Subscribers
        /// to these events therefore get no typed result, unlike the events that have their own
        /// args types.
        /// </summary>
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RegisterNetworkInterfacesCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetServicesCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetProcessesCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetComputerDetailsCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetHardwareInfoCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetHardwareHistoryCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetHardDrivesCompletedHandler;
        
        /// <summary>
        /// The mobile device, registered computer and password events use operation-specific args
        /// types. A handler must match that exact EventHandler&lt;T&gt;, since a delegate for one
        /// args type cannot be combined into a field of another.
        /// </summary>
        private System.EventHandler<GetRegisteredMobileDevicesCompletedEventArgs> GetRegisteredMobileDevicesCompletedHandler;
        
        private System.EventHandler<BlockUnblockMobileDeviceCompletedEventArgs> BlockUnblockMobileDeviceCompletedHandler;
        
        private System.EventHandler<DeleteMobileDeviceCompletedEventArgs> DeleteMobileDeviceCompletedHandler;
        
        private System.EventHandler<GetMobileDeviceAccessPolicyCompletedEventArgs> GetMobileDeviceAccessPolicyCompletedHandler;
        
        private System.EventHandler<SetMobileDeviceAccessPolicyCompletedEventArgs> SetMobileDeviceAccessPolicyCompletedHandler;
        
        private System.EventHandler<GetRegisteredComputersAccountOnlyCompletedEventArgs> GetRegisteredComputersAccountOnlyCompletedHandler;
        
        private System.EventHandler<GetRegisteredComputersCompletedEventArgs> GetRegisteredComputersCompletedHandler;

        private System.EventHandler<CompletelyRemoveRegisteredComputerCompletedEventArgs> CompletelyRemoveRegisteredComputerCompletedHandler;
        
        private System.EventHandler<RemoveRegisteredComputerCompletedEventArgs> RemoveRegisteredComputerCompletedHandler;

		/// <summary>
		/// Backing store for ChangePasswordCompleted. It follows the same null-when-empty rule as
		/// every other field here.
		/// </summary>
		private System.EventHandler<ChangePasswordCompletedEventArgs> ChangePasswordCompletedHandler;

		/// <remarks/>
        public event System.EventHandler<RegisterComputerCompletedEventArgs> RegisterComputerCompleted
		{
			// Subscribes value without a lock. Worked case: the field holds A and two threads add
			// B and C at once. Both snapshot A. The first builds A+B, its CompareExchange succeeds
			// and returns A, so it exits. The second builds A+C, but its CompareExchange finds
			// A+B, leaves it in place and returns A+B. That differs from its snapshot, so it
			// loops, builds A+B+C and succeeds. No handler is lost.
			add
			{
				// Plain read of the current list. It may already be stale by the next line, which
				// is harmless: the CompareExchange below commits only when the field still holds
				// exactly this reference.
				System.EventHandler<RegisterComputerCompletedEventArgs> e = RegisterComputerCompletedHandler;
				System.EventHandler<RegisterComputerCompletedEventArgs> e2;
				// Each pass works from the value last seen in the field; after a failed exchange
				// that value comes from CompareExchange's return. The loop condition casts to
				// object so it compares references. Delegate's overloaded == compares invocation
				// lists, so an equal-content but different delegate written by another thread
				// would otherwise end the loop without this thread's write.
				do
				{
					e2 = e;
					// Delegate.Combine returns a new delegate whose list is e2's followed by
					// value's. With e2 null it returns value, and with value null it returns e2,
					// so subscribing null changes nothing. The cast is needed because Combine
					// returns Delegate. Adding the same handler twice lists it twice, and it then
					// runs twice per raise.
					System.EventHandler<RegisterComputerCompletedEventArgs> value2 = (System.EventHandler<RegisterComputerCompletedEventArgs>)System.Delegate.Combine(e2, value);
					// Stores value2 only if the field still equals the snapshot e2, and returns
					// whatever the field held before the call. So e equals e2 exactly when this
					// thread's write took effect.
					e = System.Threading.Interlocked.CompareExchange(ref RegisterComputerCompletedHandler, value2, e2);
				}
				while ((object)e != e2);
			}
			// Unsubscribes value with the same retry loop as add. An unsubscribe racing with a
			// subscribe on another thread therefore cannot undo that subscribe.
			remove
			{
				System.EventHandler<RegisterComputerCompletedEventArgs> e = RegisterComputerCompletedHandler;
				System.EventHandler<RegisterComputerCompletedEventArgs> e2;
				do
				{
					e2 = e;
					// Delegate.Remove deletes the last occurrence of value's invocation list from
					// e2, so a handler added twice needs two removals. If value is null or was
					// never subscribed, e2 comes back unchanged and the exchange rewrites the same
					// reference. Removing the only handler yields null, returning the field to its
					// no-subscriber state.
					System.EventHandler<RegisterComputerCompletedEventArgs> value2 = (System.EventHandler<RegisterComputerCompletedEventArgs>)System.Delegate.Remove(e2, value);
					// A failed exchange here means another add or remove landed first. The loop
					// repeats the removal against that newer list, so both changes survive.
					e = System.Threading.Interlocked.CompareExchange(ref RegisterComputerCompletedHandler, value2, e2);
				}
				while ((object)e != e2);
			}
		}
		
		/// <remarks/>
		public event System.EventHandler<RegisterWindowsComputerCompletedEventArgs> RegisterWindowsComputerCompleted
		{
			// Subscribe for RegisterWindowsComputerCompleted, with the same lock-free append as
			// RegisterComputerCompleted applied to its own field. Contention on one event never
			// causes retries on another.
			add
			{
				System.EventHandler<RegisterWindowsComputerCompletedEventArgs> e = RegisterWindowsComputerCompletedHandler;
				System.EventHandler<RegisterWindowsComputerCompletedEventArgs> e2;
				do
				{
					e2 = e;
					System.EventHandler<RegisterWindowsComputerCompletedEventArgs> value2 = (System.EventHandler<RegisterWindowsComputerCompletedEventArgs>)System.Delegate.Combine(e2, value);
					e = System.Threading.Interlocked.CompareExchange(ref RegisterWindowsComputerCompletedHandler, value2, e2);
				}
				while ((object)e != e2);
			}
			// Only this event's field is searched, so removing a handler that was attached to a
			// different event has no effect here.
			remove
			{
				System.EventHandler<RegisterWindowsComputerCompletedEventArgs> e = RegisterWindowsComputerCompletedHandler;
				System.EventHandler<RegisterWindowsComputerCompletedEventArgs> e2;
				do
				{
					e2 = e;
					System.EventHandler<RegisterWindowsComputerCompletedEventArgs> value2 = (System.EventHandler<RegisterWindowsComputerCompletedEventArgs>)System.Delegate.Remove(e2, value);
					e = System.Threading.Interlocked.CompareExchange(ref RegisterWindowsComputerCompletedHandler, value2, e2);
				}
				while ((object)e != e2);
			}
		}
		
		/// <remarks/>
		public event System.EventHandler<RegisterLinuxComputerCompletedEventArgs> RegisterLinuxComputerCompleted
		{
			// Handlers are typed on RegisterLinuxComputerCompletedEventArgs. The combined list
			// becomes visible only once CompareExchange confirms no competing write.
			add
			{
				System.EventHandler<RegisterLinuxComputerCompletedEventArgs> e = RegisterLinuxComputerCompletedHandler;
				System.EventHandler<RegisterLinuxComputerCompletedEventArgs> e2;
				do
				{
					e2 = e;
					System.EventHandler<RegisterLinuxComputerCompletedEventArgs> value2 = (System.EventHandler<RegisterLinuxComputerCompletedEventArgs>)System.Delegate.Combine(e2, value);
					e = System.Threading.Interlocked.CompareExchange(ref RegisterLinuxComputerCompletedHandler, value2, e2);
				}
				while ((object)e != e2);
			}
			// Code already holding the previous delegate reference keeps that list unchanged,
			// because the removal builds a new delegate rather than altering the old one.
			remove
			{
				System.EventHandler<RegisterLinuxComputerCompletedEventArgs> e = RegisterLinuxComputerCompletedHandler;
				System.EventHandler<RegisterLinuxComputerCompletedEventArgs> e2;
				do
				{
					e2 = e;
					System.EventHandler<RegisterLinuxComputerCompletedEventArgs> value2 = (System.EventHandler<RegisterLinuxComputerCompletedEventArgs>)System.Delegate.Remove(e2, value);
					e = System.Threading.Interlocked.CompareExchange(ref RegisterLinuxComputerCompletedHandler, value2, e2);
				}
				while ((object)e != e2);
			}
		}
		
		/// <remarks/>
		public event System.EventHandler<RegisterMacComputerCompletedEventArgs> RegisterMacComputerCompleted
		{
			// Uncontended, the loop finishes in one pass. Each retry implies another thread's
			// write to this field succeeded, so the threads make progress overall.
			add
			{
				System.EventHandler<RegisterMacComputerCompletedEventArgs> e = RegisterMacComputerCompletedHandler;
				System.EventHandler<RegisterMacComputerCompletedEventArgs> e2;
				do
				{
					e2 = e;
					System.EventHandler<RegisterMacComputerCompletedEventArgs> value2 = (System.EventHandler<RegisterMacComputerCompletedEventArgs>)System.Delegate.Combine(e2, value);
					e = System.Threading.Interlocked.CompareExchange(ref RegisterMacComputerCompletedHandler, value2, e2);
				}
				while ((object)e != e2);
			}
			// If the handler is absent, Remove returns the same reference and the exchange
			// succeeds on the first pass, leaving the list untouched.
			remove
			{
				System.EventHandler<RegisterMacComputerCompletedEventArgs> e = RegisterMacComputerCompletedHandler;
				System.EventHandler<RegisterMacComputerCompletedEventArgs> e2;
				do
				{
					e2 = e;
					System.EventHandler<RegisterMacComputerCompletedEventArgs> value2 = (System.EventHandler<RegisterMacComputerCompletedEventArgs>)System.Delegate.Remove(e2, value);
					e = System.Threading.Interlocked.CompareExchange(ref RegisterMacComputerCompletedHandler, value2, e2);
				}
				while ((object)e != e2);
			}
		}
		
		/// <remarks/>
		public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RegisterNetworkInterfacesCompleted
		{
			// Handlers for this event receive only Error, Cancelled and UserState, since its field
			// uses the base AsyncCompletedEventArgs.
			add
			{
				System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> e = RegisterNetworkInterfacesCompletedHandler;
				System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> e2;
				do
				{
					e2 = e;
					System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> value2 = (System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)System.Delegate.Combine(e2, value);
					e = System.Threading.Interlocked.CompareExchange(ref RegisterNetworkInterfacesCompletedHandler, value2, e2);
				}
				while ((object)e != e2);
			}
			// Unsubscribing the last handler stores null, so the field reads as empty again for
			// any later subscribe.
			remove
			{
				System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> e = RegisterNetworkInterfacesCompletedHandler;
				System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> e2;
				do
				{
					e2 = e;
					System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> value2 = (System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)System.Delegate.Remove(e2, value);
					e = System.Threading.Interlocked.CompareExchange(ref RegisterNetworkInterfacesCompletedHandler, value2, e2);
				}
				while ((object)e != e2);
			}
		}
		
		/// <remarks/>
		public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetServicesCompleted
		{
			// SetServicesCompleted subscribe. Combine appends, so a handler added here runs after
			// those already in the list.
			add
			{
				System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> e = SetServicesCompletedHandler;
				System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> e2;
				do
				{
					e2 = e;
					System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> value2 = (System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)System.Delegate.Combine(e2, value);
					e = System.Threading.Interlocked.CompareExchange(ref SetServicesCompletedHandler, value2, e2);
				}
				while ((object)e != e2);
			}
			// A handler subscribed twice remains once after one removal, since Remove drops only
			// the last occurrence.
			remove
			{
				System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> e = SetServicesCompletedHandler;
				System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> e2;
				do
				{
					e2 = e;
					System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> value2 = (System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)System.Delegate.Remove(e2, value);
					e = System.Threading.Interlocked.CompareExchange(ref SetServicesCompletedHandler, value2, e2);
				}
				while ((object)e != e2);
			}
		}
		
		/// <remarks/>
		public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetProcessesCompleted
		{
			// Subscribing a null handler passes through Combine as a no-op, and the exchange
			// writes back the same reference.
			add
			{
				System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> e = SetProcessesCompletedHandler;
				System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> e2;
				do
				{
					e2 = e;
					System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> value2 = (System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)System.Delegate.Combine(e2, value);
					e = System.Threading.Interlocked.CompareExchange(ref SetProcessesCompletedHandler, value2, e2);
				}
				while ((object)e != e2);
			}
			// Removal is retried against the newest list whenever another thread changed the field
			// first.
			remove
			{
				System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> e = SetProcessesCompletedHandler;
				System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> e2;
				do
				{
					e2 = e;
					System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> value2 = (System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)System.Delegate.Remove(e2, value);
					e = System.Threading.Interlocked.CompareExchange(ref SetProcessesCompletedHandler, value2, e2);
				}
				while ((object)e != e2);
			}
		}
		
		/// <remarks/>
		public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetComputerDetailsCompleted
		{
			// The snapshot, combine and exchange steps must stay in this order. Committing without
			// comparing against the snapshot would silently drop concurrent additions.
			add
			{
				System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> e = SetComputerDetailsCompletedHandler;
				System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> e2;
				do
				{
					e2 = e;
					System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> value2 = (System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)System.Delegate.Combine(e2, value);
					e = System.Threading.Interlocked.CompareExchange(ref SetComputerDetailsCompletedHandler, value2, e2);
				}
				while ((object)e != e2);
			}
			// The reference comparison in the loop is what detects a lost race; replacing it with
			// delegate equality would misjudge an equal-content list written by another thread.
			remove
			{
				System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> e = SetComputerDetailsCompletedHandler;
				System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> e2;
				do
				{
					e2 = e;
					System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> value2 = (System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)System.Delegate.Remove(e2, value);
					e = System.Threading.Interlocked.CompareExchange(ref SetComputerDetailsCompletedHandler, value2, e2);
				}
				while ((object)e != e2);
			}
		}
		
		/// <remarks/>
		public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetHardwareInfoCompleted
		{
			// SetHardwareInfoCompleted subscribe. Its args carry no typed result, only completion
			// status and user state.
			add
			{
				System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> e = SetHardwareInfoCompletedHandler;
				System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> e2;
				do
				{
					e2 = e;
					System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> value2 = (System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)System.Delegate.Combine(e2, value);
					e = System.Threading.Interlocked.CompareExchange(ref SetHardwareInfoCompletedHandler, value2, e2);
				}
				while ((object)e != e2);
			}
			// Removing a handler not in the list leaves the field as it was and raises no error.
			remove
			{
				System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> e = SetHardwareInfoCompletedHandler;
				System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> e2;
				do
				{
					e2 = e;
					System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> value2 = (System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)System.Delegate.Remove(e2, value);
					e = System.Threading.Interlocked.CompareExchange(ref SetHardwareInfoCompletedHandler, value2, e2);
				}
				while ((object)e != e2);
			}
		}
		
		/// <remarks/>
		public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetHardwareHistoryCompleted
		{
			// SetHardwareHistoryCompleted subscribe, using the same single-field compare-and-swap
			// loop.
			add
			{
				System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> e = SetHardwareHistoryCompletedHandler;
				System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> e2;
				do
				{
					e2 = e;
					System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> value2 = (System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)System.Delegate.Combine(e2, value);
					e = System.Threading.Interlocked.CompareExchange(ref SetHardwareHistoryCompletedHandler, value2, e2);
				}
				while ((object)e != e2);
			}
			// After a successful exchange the field holds a list without one occurrence of value,
			// or null if that was the only handler.
			remove
			{
				System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> e = SetHardwareHistoryCompletedHandler;
				System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> e2;
				do
				{
					e2 = e;
					System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> value2 = (System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)System.Delegate.Remove(e2, value);
					e = System.Threading.Interlocked.CompareExchange(ref SetHardwareHistoryCompletedHandler, value2, e2);
				}
				while ((object)e != e2);
			}
		}
		
		/// <remarks/>
		public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetHardDrivesCompleted
		{
			// SetHardDrivesCompleted is the last event here typed on the base
			// AsyncCompletedEventArgs.
			add
			{
				System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> e = SetHardDrivesCompletedHandler;
				System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> e2;
				do
				{
					e2 = e;
					System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> value2 = (System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)System.Delegate.Combine(e2, value);
					e = System.Threading.Interlocked.CompareExchange(ref SetHardDrivesCompletedHandler, value2, e2);
				}
				while ((object)e != e2);
			}
			// Unsubscribe uses Remove rather than RemoveAll, so duplicate subscriptions need
			// matching duplicate removals.
			remove
			{
				System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> e = SetHardDrivesCompletedHandler;
				System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> e2;
				do
				{
					e2 = e;
					System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> value2 = (System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)System.Delegate.Remove(e2, value);
					e = System.Threading.Interlocked.CompareExchange(ref SetHardDrivesCompletedHandler, value2, e2);
				}
				while ((object)e != e2);
			}
		}
		
		/// <remarks/>
		public event System.EventHandler<GetRegisteredMobileDevicesCompletedEventArgs> GetRegisteredMobileDevicesCompleted
		{
			// GetRegisteredMobileDevicesCompleted has its own args type, which handlers must
			// accept exactly.
			add
			{
				System.EventHandler<GetRegisteredMobileDevicesCompletedEventArgs> e = GetRegisteredMobileDevicesCompletedHandler;
				System.EventHandler<GetRegisteredMobileDevicesCompletedEventArgs> e2;
				do
				{
					e2 = e;
					System.EventHandler<GetRegisteredMobileDevicesCompletedEventArgs> value2 = (System.EventHandler<GetRegisteredMobileDevicesCompletedEventArgs>)System.Delegate.Combine(e2, value);
					e = System.Threading.Interlocked.CompareExchange(ref GetRegisteredMobileDevicesCompletedHandler, value2, e2);
				}
				while ((object)e != e2);
			}
			// Same removal loop. When no other thread interferes, it ends after the first
			// exchange.
			remove
			{
				System.EventHandler<GetRegisteredMobileDevicesCompletedEventArgs> e = GetRegisteredMobileDevicesCompletedHandler;
				System.EventHandler<GetRegisteredMobileDevicesCompletedEventArgs> e2;
				do
				{
					e2 = e;
					System.EventHandler<GetRegisteredMobileDevicesCompletedEventArgs> value2 = (System.EventHandler<GetRegisteredMobileDevicesCompletedEventArgs>)System.Delegate.Remove(e2, value);
					e = System.Threading.Interlocked.CompareExchange(ref GetRegisteredMobileDevicesCompletedHandler, value2, e2);
				}
				while ((object)e != e2);
			}
		}
		
		/// <remarks/>
		public event System.EventHandler<BlockUnblockMobileDeviceCompletedEventArgs> BlockUnblockMobileDeviceCompleted
		{
			// Subscribe for BlockUnblockMobileDeviceCompleted. The new list is published only if
			// the field is unchanged since the snapshot.
			add
			{
				System.EventHandler<BlockUnblockMobileDeviceCompletedEventArgs> e = BlockUnblockMobileDeviceCompletedHandler;
				System.EventHandler<BlockUnblockMobileDeviceCompletedEventArgs> e2;
				do
				{
					e2 = e;
					System.EventHandler<BlockUnblockMobileDeviceCompletedEventArgs> value2 = (System.EventHandler<BlockUnblockMobileDeviceCompletedEventArgs>)System.Delegate.Combine(e2, value);
					e = System.Threading.Interlocked.CompareExchange(ref BlockUnblockMobileDeviceCompletedHandler, value2, e2);
				}
				while ((object)e != e2);
			}
			// On a failed exchange the returned list becomes the next snapshot, so no extra read
			// of the field is needed.
			remove
			{
				System.EventHandler<BlockUnblockMobileDeviceCompletedEventArgs> e = BlockUnblockMobileDeviceCompletedHandler;
				System.EventHandler<BlockUnblockMobileDeviceCompletedEventArgs> e2;
				do
				{
					e2 = e;
					System.EventHandler<BlockUnblockMobileDeviceCompletedEventArgs> value2 = (System.EventHandler<BlockUnblockMobileDeviceCompletedEventArgs>)System.Delegate.Remove(e2, value);
					e = System.Threading.Interlocked.CompareExchange(ref BlockUnblockMobileDeviceCompletedHandler, value2, e2);
				}
				while ((object)e != e2);
			}
		}
		
		/// <remarks/>
		public event System.EventHandler<DeleteMobileDeviceCompletedEventArgs> DeleteMobileDeviceCompleted
		{
			// DeleteMobileDeviceCompleted subscribe. Concurrent adds all end up in the list, in
			// the order their exchanges succeeded.
			add
			{
				System.EventHandler<DeleteMobileDeviceCompletedEventArgs> e = DeleteMobileDeviceCompletedHandler;
				System.EventHandler<DeleteMobileDeviceCompletedEventArgs> e2;
				do
				{
					e2 = e;
					System.EventHandler<DeleteMobileDeviceCompletedEventArgs> value2 = (System.EventHandler<DeleteMobileDeviceCompletedEventArgs>)System.Delegate.Combine(e2, value);
					e = System.Threading.Interlocked.CompareExchange(ref DeleteMobileDeviceCompletedHandler, value2, e2);
				}
				while ((object)e != e2);
			}
			// If the removal empties the list, the field goes back to null.
			remove
			{
				System.EventHandler<DeleteMobileDeviceCompletedEventArgs> e = DeleteMobileDeviceCompletedHandler;
				System.EventHandler<DeleteMobileDeviceCompletedEventArgs> e2;
				do
				{
					e2 = e;
					System.EventHandler<DeleteMobileDeviceCompletedEventArgs> value2 = (System.EventHandler<DeleteMobileDeviceCompletedEventArgs>)System.Delegate.Remove(e2, value);
					e = System.Threading.Interlocked.CompareExchange(ref DeleteMobileDeviceCompletedHandler, value2, e2);
				}
				while ((object)e != e2);
			}
		}
		
		/// <remarks/>
		public event System.EventHandler<GetMobileDeviceAccessPolicyCompletedEventArgs> GetMobileDeviceAccessPolicyCompleted
		{
			// GetMobileDeviceAccessPolicyCompleted subscribe, typed on
			// GetMobileDeviceAccessPolicyCompletedEventArgs.
			add
			{
				System.EventHandler<GetMobileDeviceAccessPolicyCompletedEventArgs> e = GetMobileDeviceAccessPolicyCompletedHandler;
				System.EventHandler<GetMobileDeviceAccessPolicyCompletedEventArgs> e2;
				do
				{
					e2 = e;
					System.EventHandler<GetMobileDeviceAccessPolicyCompletedEventArgs> value2 = (System.EventHandler<GetMobileDeviceAccessPolicyCompletedEventArgs>)System.Delegate.Combine(e2, value);
					e = System.Threading.Interlocked.CompareExchange(ref GetMobileDeviceAccessPolicyCompletedHandler, value2, e2);
				}
				while ((object)e != e2);
			}
			// A handler not present makes Remove return e2 itself, so the loop exits on its first
			// pass.
			remove
			{
				System.EventHandler<GetMobileDeviceAccessPolicyCompletedEventArgs> e = GetMobileDeviceAccessPolicyCompletedHandler;
				System.EventHandler<GetMobileDeviceAccessPolicyCompletedEventArgs> e2;
				do
				{
					e2 = e;
					System.EventHandler<GetMobileDeviceAccessPolicyCompletedEventArgs> value2 = (System.EventHandler<GetMobileDeviceAccessPolicyCompletedEventArgs>)System.Delegate.Remove(e2, value);
					e = System.Threading.Interlocked.CompareExchange(ref GetMobileDeviceAccessPolicyCompletedHandler, value2, e2);
				}
				while ((object)e != e2);
			}
		}
		
		/// <remarks/>
		public event System.EventHandler<SetMobileDeviceAccessPolicyCompletedEventArgs> SetMobileDeviceAccessPolicyCompleted
		{
			// SetMobileDeviceAccessPolicyCompleted subscribe. Each add builds a new delegate, so
			// earlier snapshots held by other threads stay valid.
			add
			{
				System.EventHandler<SetMobileDeviceAccessPolicyCompletedEventArgs> e = SetMobileDeviceAccessPolicyCompletedHandler;
				System.EventHandler<SetMobileDeviceAccessPolicyCompletedEventArgs> e2;
				do
				{
					e2 = e;
					System.EventHandler<SetMobileDeviceAccessPolicyCompletedEventArgs> value2 = (System.EventHandler<SetMobileDeviceAccessPolicyCompletedEventArgs>)System.Delegate.Combine(e2, value);
					e = System.Threading.Interlocked.CompareExchange(ref SetMobileDeviceAccessPolicyCompletedHandler, value2, e2);
				}
				while ((object)e != e2);
			}
			// A remove racing with an add on this same field retries until it works on the list
			// that includes the add.
			remove
			{
				System.EventHandler<SetMobileDeviceAccessPolicyCompletedEventArgs> e = SetMobileDeviceAccessPolicyCompletedHandler;
				System.EventHandler<SetMobileDeviceAccessPolicyCompletedEventArgs> e2;
				do
				{
					e2 = e;
					System.EventHandler<SetMobileDeviceAccessPolicyCompletedEventArgs> value2 = (System.EventHandler<SetMobileDeviceAccessPolicyCompletedEventArgs>)System.Delegate.Remove(e2, value);
					e = System.Threading.Interlocked.CompareExchange(ref SetMobileDeviceAccessPolicyCompletedHandler, value2, e2);
				}
				while ((object)e != e2);
			}
		}
		
		/// <remarks/>
		public event System.EventHandler<GetRegisteredComputersAccountOnlyCompletedEventArgs> GetRegisteredComputersAccountOnlyCompleted
		{
			// GetRegisteredComputersAccountOnlyCompleted subscribe. Its args type is separate from
			// GetRegisteredComputersCompleted's, so handlers for one cannot attach to the other.
			add
			{
				System.EventHandler<GetRegisteredComputersAccountOnlyCompletedEventArgs> e = GetRegisteredComputersAccountOnlyCompletedHandler;
				System.EventHandler<GetRegisteredComputersAccountOnlyCompletedEventArgs> e2;
				do
				{
					e2 = e;
					System.EventHandler<GetRegisteredComputersAccountOnlyCompletedEventArgs> value2 = (System.EventHandler<GetRegisteredComputersAccountOnlyCompletedEventArgs>)System.Delegate.Combine(e2, value);
					e = System.Threading.Interlocked.CompareExchange(ref GetRegisteredComputersAccountOnlyCompletedHandler, value2, e2);
				}
				while ((object)e != e2);
			}
			// Drops the last occurrence of value from this event's list only.
			remove
			{
				System.EventHandler<GetRegisteredComputersAccountOnlyCompletedEventArgs> e = GetRegisteredComputersAccountOnlyCompletedHandler;
				System.EventHandler<GetRegisteredComputersAccountOnlyCompletedEventArgs> e2;
				do
				{
					e2 = e;
					System.EventHandler<GetRegisteredComputersAccountOnlyCompletedEventArgs> value2 = (System.EventHandler<GetRegisteredComputersAccountOnlyCompletedEventArgs>)System.Delegate.Remove(e2, value);
					e = System.Threading.Interlocked.CompareExchange(ref GetRegisteredComputersAccountOnlyCompletedHandler, value2, e2);
				}
				while ((object)e != e2);
			}
		}
		
		/// <remarks/>
		public event System.EventHandler<GetRegisteredComputersCompletedEventArgs> GetRegisteredComputersCompleted
		{
			// GetRegisteredComputersCompleted subscribe, with the same append-then-exchange steps
			// as every event here.
			add
			{
				System.EventHandler<GetRegisteredComputersCompletedEventArgs> e = GetRegisteredComputersCompletedHandler;
				System.EventHandler<GetRegisteredComputersCompletedEventArgs> e2;
				do
				{
					e2 = e;
					System.EventHandler<GetRegisteredComputersCompletedEventArgs> value2 = (System.EventHandler<GetRegisteredComputersCompletedEventArgs>)System.Delegate.Combine(e2, value);
					e = System.Threading.Interlocked.CompareExchange(ref GetRegisteredComputersCompletedHandler, value2, e2);
				}
				while ((object)e != e2);
			}
			// Removing every handler restores null, matching the field's initial value.
			remove
			{
				System.EventHandler<GetRegisteredComputersCompletedEventArgs> e = GetRegisteredComputersCompletedHandler;
				System.EventHandler<GetRegisteredComputersCompletedEventArgs> e2;
				do
				{
					e2 = e;
					System.EventHandler<GetRegisteredComputersCompletedEventArgs> value2 = (System.EventHandler<GetRegisteredComputersCompletedEventArgs>)System.Delegate.Remove(e2, value);
					e = System.Threading.Interlocked.CompareExchange(ref GetRegisteredComputersCompletedHandler, value2, e2);
				}
				while ((object)e != e2);
			}
		}

        /// <remarks/>
		public event System.EventHandler<CompletelyRemoveRegisteredComputerCompletedEventArgs> CompletelyRemoveRegisteredComputerCompleted {
            // Same algorithm as the other events, written with extra parentheses. The loop still
            // compares references through object casts.
            add {
                System.EventHandler<CompletelyRemoveRegisteredComputerCompletedEventArgs> e = CompletelyRemoveRegisteredComputerCompletedHandler;
                System.EventHandler<CompletelyRemoveRegisteredComputerCompletedEventArgs> e2;
                do {
                    e2 = e;
                    System.EventHandler<CompletelyRemoveRegisteredComputerCompletedEventArgs> value2 = ((System.EventHandler<CompletelyRemoveRegisteredComputerCompletedEventArgs>)(System.Delegate.Combine(e2, value)));
                    // The return value is the field before the call; a mismatch with e2 sends the
                    // loop around again with that newer list.
                    e = System.Threading.Interlocked.CompareExchange(ref CompletelyRemoveRegisteredComputerCompletedHandler, value2, e2);
                }
                while ((object)(e) != (object)(e2));
            }
            // Unsubscribe for CompletelyRemoveRegisteredComputerCompleted. It is independent of
            // RemoveRegisteredComputerCompleted, which keeps its own field.
            remove {
                System.EventHandler<CompletelyRemoveRegisteredComputerCompletedEventArgs> e = CompletelyRemoveRegisteredComputerCompletedHandler;
                System.EventHandler<CompletelyRemoveRegisteredComputerCompletedEventArgs> e2;
                do {
                    e2 = e;
                    System.EventHandler<CompletelyRemoveRegisteredComputerCompletedEventArgs> value2 = ((System.EventHandler<CompletelyRemoveRegisteredComputerCompletedEventArgs>)(System.Delegate.Remove(e2, value)));
                    e = System.Threading.Interlocked.CompareExchange(ref CompletelyRemoveRegisteredComputerCompletedHandler, value2, e2);
                }
                while ((object)(e) != (object)(e2));
            }
        }
        
		/// <remarks/>
		public event System.EventHandler<RemoveRegisteredComputerCompletedEventArgs> RemoveRegisteredComputerCompleted
		{
			// RemoveRegisteredComputerCompleted subscribe. A handler attached here does not
			// receive CompletelyRemoveRegisteredComputerCompleted notifications.
			add
			{
				System.EventHandler<RemoveRegisteredComputerCompletedEventArgs> e = RemoveRegisteredComputerCompletedHandler;
				System.EventHandler<RemoveRegisteredComputerCompletedEventArgs> e2;
				do
				{
					e2 = e;
					System.EventHandler<RemoveRegisteredComputerCompletedEventArgs> value2 = (System.EventHandler<RemoveRegisteredComputerCompletedEventArgs>)System.Delegate.Combine(e2, value);
					e = System.Threading.Interlocked.CompareExchange(ref RemoveRegisteredComputerCompletedHandler, value2, e2);
				}
				while ((object)e != e2);
			}
			// A failed exchange means a concurrent change won; the removal is recomputed from the
			// list it left.
			remove
			{
				System.EventHandler<RemoveRegisteredComputerCompletedEventArgs> e = RemoveRegisteredComputerCompletedHandler;
				System.EventHandler<RemoveRegisteredComputerCompletedEventArgs> e2;
				do
				{
					e2 = e;
					System.EventHandler<RemoveRegisteredComputerCompletedEventArgs> value2 = (System.EventHandler<RemoveRegisteredComputerCompletedEventArgs>)System.Delegate.Remove(e2, value);
					e = System.Threading.Interlocked.CompareExchange(ref RemoveRegisteredComputerCompletedHandler, value2, e2);
				}
				while ((object)e != e2);
			}
		}

		/// <remarks/>
		public event System.EventHandler<ChangePasswordCompletedEventArgs> ChangePasswordCompleted
		{
			// ChangePasswordCompleted subscribe, the last event in this set, typed on
			// ChangePasswordCompletedEventArgs.
			add
			{
				System.EventHandler<ChangePasswordCompletedEventArgs> e = ChangePasswordCompletedHandler;
				System.EventHandler<ChangePasswordCompletedEventArgs> e2;
				do
				{
					e2 = e;
					System.EventHandler<ChangePasswordCompletedEventArgs> value2 = (System.EventHandler<ChangePasswordCompletedEventArgs>)System.Delegate.Combine(e2, value);
					e = System.Threading.Interlocked.CompareExchange(ref ChangePasswordCompletedHandler, value2, e2);
				}
				while ((object)e != e2);
			}
			// Unsubscribe for ChangePasswordCompleted. Once the exchange succeeds, a later
			// subscribe starts from the list this removal produced.
			remove
			{
				System.EventHandler<ChangePasswordCompletedEventArgs> e = ChangePasswordCompletedHandler;
				System.EventHandler<ChangePasswordCompletedEventArgs> e2;
				do
				{
					e2 = e;
					System.EventHandler<ChangePasswordCompletedEventArgs> value2 = (System.EventHandler<ChangePasswordCompletedEventArgs>)System.Delegate.Remove(e2, value);
					e = System.Threading.Interlocked.CompareExchange(ref ChangePasswordCompletedHandler, value2, e2);
				}
				while ((object)e != e2);
			}
		}
    }
}
