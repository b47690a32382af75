/*
 * Gives the VimService SOAP client 27 public completion events. Each event is backed by a private
 * delegate field that holds its current list of subscribed handlers. Every add and remove accessor
 * follows the same steps: take a snapshot of the field, build a new combined or reduced delegate
 * from that snapshot, and publish it with Interlocked.CompareExchange, retrying whenever another
 * thread changed the field in between. Delegates are immutable, so a subscription never edits a
 * list in place. It swaps in a whole new one, and any reader of a field sees either the old list
 * or the new list. No lock is taken, and the accessors may be called in any order from any thread.
 */
#pragma warning disable 1591

namespace Vim25Api {
    public partial class VimService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Holds the handlers for RefreshCompleted, and null means there is no subscriber. The
        /// field is written only through Interlocked.CompareExchange in the accessors below, and
        /// each value stored is a fresh delegate, never one changed in place. Each handler field
        /// declared here follows the same rule and is paired with the event of the matching name.
        /// </summary>
        private RefreshCompletedEventHandler refreshCompleted;
        
        private UpdatePassthruConfigCompletedEventHandler updatePassthruConfigCompleted;
        
        private ConfigurePowerPolicyCompletedEventHandler configurePowerPolicyCompleted;
        
        private UpdateServicePolicyCompletedEventHandler updateServicePolicyCompleted;
        
        private StartServiceCompletedEventHandler startServiceCompleted;
        
        private StopServiceCompletedEventHandler stopServiceCompleted;
        
        private RestartServiceCompletedEventHandler restartServiceCompleted;
        
        private UninstallServiceCompletedEventHandler uninstallServiceCompleted;
        
        private RefreshServicesCompletedEventHandler refreshServicesCompleted;
        
        private ReconfigureSnmpAgentCompletedEventHandler reconfigureSnmpAgentCompleted;
        
        private SendTestNotificationCompletedEventHandler sendTestNotificationCompleted;
        
        private RetrieveDiskPartitionInfoCompletedEventHandler retrieveDiskPartitionInfoCompleted;
        
        private ComputeDiskPartitionInfoCompletedEventHandler computeDiskPartitionInfoCompleted;
        
        private ComputeDiskPartitionInfoForResizeCompletedEventHandler computeDiskPartitionInfoForResizeCompleted;
        
        private UpdateDiskPartitionsCompletedEventHandler updateDiskPartitionsCompleted;
        
        private FormatVmfsCompletedEventHandler formatVmfsCompleted;
        
        private MountVmfsVolumeCompletedEventHandler mountVmfsVolumeCompleted;
        
        private UnmountVmfsVolumeCompletedEventHandler unmountVmfsVolumeCompleted;
        
        private DeleteVmfsVolumeStateCompletedEventHandler deleteVmfsVolumeStateCompleted;
        
        private RescanVmfsCompletedEventHandler rescanVmfsCompleted;
        
        private AttachVmfsExtentCompletedEventHandler attachVmfsExtentCompleted;
        
        private ExpandVmfsExtentCompletedEventHandler expandVmfsExtentCompleted;
        
        private UpgradeVmfsCompletedEventHandler upgradeVmfsCompleted;
        
        private UpgradeVmLayoutCompletedEventHandler upgradeVmLayoutCompleted;
        
        private QueryUnresolvedVmfsVolumeCompletedEventHandler queryUnresolvedVmfsVolumeCompleted;
        
        private ResolveMultipleUnresolvedVmfsVolumesCompletedEventHandler resolveMultipleUnresolvedVmfsVolumesCompleted;
        
        /// <summary>
        /// Last of the handler fields. Like the others it starts as null, the default for a
        /// reference field, so every event begins with no subscribers and needs no constructor
        /// set-up.
        /// </summary>
        private UnmountForceMountedVmfsVolumeCompletedEventHandler unmountForceMountedVmfsVolumeCompleted;
        
        /// <summary>
        /// Explicit add and remove accessors guard the field so that subscribing and unsubscribing
        /// from several threads at once never loses an update. Outside code sees only these two
        /// operations, so it cannot read, replace or invoke the field directly.
        /// </summary>
        public event RefreshCompletedEventHandler RefreshCompleted {
            // Appends value to the handler list. Trace with one subscriber A: the snapshot is A,
            // Combine(A, value) yields [A, value], and CompareExchange stores that only if the
            // field still holds A; otherwise it hands back the newer list and the loop retries
            // against it.
            add {
                // The local has the same name as the field, so the this. prefix is the only way to
                // reach the field. Without it, both the read and the CompareExchange target would
                // be the local, and the field would never change. This first read need not be
                // fresh, because a stale value just fails the compare and is replaced by the
                // current one.
                RefreshCompletedEventHandler refreshCompleted = this.refreshCompleted;
                RefreshCompletedEventHandler refreshCompleted2;
                // The do/while body runs at least once. It repeats only when another thread
                // swapped the field between the snapshot and the exchange, so without contention
                // there is exactly one pass.
                do {
                    // Fixes the comparand for this pass. The new list below is built from this
                    // snapshot, so the exchange may succeed only if the field still equals it.
                    refreshCompleted2 = refreshCompleted;
                    // Delegate.Combine returns the untyped Delegate base, which is why the cast is
                    // needed. The cast cannot fail, because both operands are of this handler type
                    // or null. Combine(null, value) returns value itself, and Combine(snapshot,
                    // null) returns the snapshot, so subscribing null changes nothing.
                    RefreshCompletedEventHandler value2 = (RefreshCompletedEventHandler)(System.Delegate.Combine(refreshCompleted2, value));
                    // CompareExchange writes value2 only if the field still references the
                    // snapshot, and it always returns what the field held before the call. The
                    // loop ends when that returned value is the snapshot. The object casts force a
                    // reference compare, because delegate == compares invocation lists by value;
                    // an equal but distinct list stored by another thread would otherwise end the
                    // loop even though nothing was written.
                    refreshCompleted = System.Threading.Interlocked.CompareExchange(ref this.refreshCompleted, value2, refreshCompleted2);
                } while ((object)refreshCompleted != (object)refreshCompleted2);
            }
            // Mirrors the add accessor with Delegate.Remove in place of Combine, and keeps the
            // same snapshot, exchange and retry steps.
            remove {
                RefreshCompletedEventHandler refreshCompleted = this.refreshCompleted;
                RefreshCompletedEventHandler refreshCompleted2;
                do {
                    refreshCompleted2 = refreshCompleted;
                    // Remove drops the last occurrence of value's invocation list from the
                    // snapshot. For example, [A, B, A] minus A gives [A, B], and [A] minus A gives
                    // null. A handler that was never added, or a null value, returns the snapshot
                    // unchanged, and the exchange then just rewrites the same reference.
                    RefreshCompletedEventHandler value2 = (RefreshCompletedEventHandler)(System.Delegate.Remove(refreshCompleted2, value));
                    // As with add, a failed exchange returns the list another thread installed.
                    // The removal is then recomputed from that list, so the other thread's change
                    // is kept and not overwritten.
                    refreshCompleted = System.Threading.Interlocked.CompareExchange(ref this.refreshCompleted, value2, refreshCompleted2);
                } while ((object)refreshCompleted != (object)refreshCompleted2);
            }
        }
        
        /// <summary>
        /// Guards updatePassthruConfigCompleted with the same snapshot, combine and exchange cycle
        /// described for RefreshCompleted.
        /// </summary>
        public event UpdatePassthruConfigCompletedEventHandler UpdatePassthruConfigCompleted {
            // Adding the same handler twice stores it twice: [A] plus A becomes [A, A], so
            // invoking the field calls A twice. Nothing here checks for duplicates.
            add {
                UpdatePassthruConfigCompletedEventHandler updatePassthruConfigCompleted = this.updatePassthruConfigCompleted;
                UpdatePassthruConfigCompletedEventHandler updatePassthruConfigCompleted2;
                do {
                    updatePassthruConfigCompleted2 = updatePassthruConfigCompleted;
                    UpdatePassthruConfigCompletedEventHandler value2 = (UpdatePassthruConfigCompletedEventHandler)(System.Delegate.Combine(updatePassthruConfigCompleted2, value));
                    // value2 is built before the exchange and thrown away if the exchange fails. A
                    // later pass builds a new one from the newer snapshot instead of reusing this
                    // one.
                    updatePassthruConfigCompleted = System.Threading.Interlocked.CompareExchange(ref this.updatePassthruConfigCompleted, value2, updatePassthruConfigCompleted2);
                } while ((object)updatePassthruConfigCompleted != (object)updatePassthruConfigCompleted2);
            }
            // Each remove call takes out one copy only, so a handler added twice needs two
            // removals before it is gone: [A, A] minus A leaves [A].
            remove {
                UpdatePassthruConfigCompletedEventHandler updatePassthruConfigCompleted = this.updatePassthruConfigCompleted;
                UpdatePassthruConfigCompletedEventHandler updatePassthruConfigCompleted2;
                do {
                    updatePassthruConfigCompleted2 = updatePassthruConfigCompleted;
                    UpdatePassthruConfigCompletedEventHandler value2 = (UpdatePassthruConfigCompletedEventHandler)(System.Delegate.Remove(updatePassthruConfigCompleted2, value));
                    updatePassthruConfigCompleted = System.Threading.Interlocked.CompareExchange(ref this.updatePassthruConfigCompleted, value2, updatePassthruConfigCompleted2);
                } while ((object)updatePassthruConfigCompleted != (object)updatePassthruConfigCompleted2);
            }
        }
        
        /// <summary>
        /// Handlers keep their subscription order because Combine appends value after the snapshot.
        /// Adding A and then B yields [A, B], and invoking the field calls A before B.
        /// </summary>
        public event ConfigurePowerPolicyCompletedEventHandler ConfigurePowerPolicyCompleted {
            add {
                ConfigurePowerPolicyCompletedEventHandler configurePowerPolicyCompleted = this.configurePowerPolicyCompleted;
                ConfigurePowerPolicyCompletedEventHandler configurePowerPolicyCompleted2;
                do {
                    configurePowerPolicyCompleted2 = configurePowerPolicyCompleted;
                    ConfigurePowerPolicyCompletedEventHandler value2 = (ConfigurePowerPolicyCompletedEventHandler)(System.Delegate.Combine(configurePowerPolicyCompleted2, value));
                    // If two threads add at once, only one exchange matches the field. The losing
                    // thread gets the winner's list back and combines onto it on its next pass, so
                    // both handlers end up stored.
                    configurePowerPolicyCompleted = System.Threading.Interlocked.CompareExchange(ref this.configurePowerPolicyCompleted, value2, configurePowerPolicyCompleted2);
                } while ((object)configurePowerPolicyCompleted != (object)configurePowerPolicyCompleted2);
            }
            // Delegates are compared by target and method for removal. A separately created
            // delegate for the same instance method on the same object therefore removes the
            // earlier subscription.
            remove {
                ConfigurePowerPolicyCompletedEventHandler configurePowerPolicyCompleted = this.configurePowerPolicyCompleted;
                ConfigurePowerPolicyCompletedEventHandler configurePowerPolicyCompleted2;
                do {
                    configurePowerPolicyCompleted2 = configurePowerPolicyCompleted;
                    // When value itself holds several handlers, Remove looks for that whole list
                    // as a contiguous run. Removing [A, B] from [A, B, C] gives [C], but removing
                    // [A, C] from the same list leaves it unchanged.
                    ConfigurePowerPolicyCompletedEventHandler value2 = (ConfigurePowerPolicyCompletedEventHandler)(System.Delegate.Remove(configurePowerPolicyCompleted2, value));
                    configurePowerPolicyCompleted = System.Threading.Interlocked.CompareExchange(ref this.configurePowerPolicyCompleted, value2, configurePowerPolicyCompleted2);
                } while ((object)configurePowerPolicyCompleted != (object)configurePowerPolicyCompleted2);
            }
        }
        
        /// <summary>
        /// Applies the same retrying exchange to updateServicePolicyCompleted; no other state of
        /// the class is touched by either accessor.
        /// </summary>
        public event UpdateServicePolicyCompletedEventHandler UpdateServicePolicyCompleted {
            add {
                // No lock object exists for these events. Each accessor relies only on the atomic
                // exchange, so a subscriber never waits on a lock, and work is repeated only when
                // another thread wins the race.
                UpdateServicePolicyCompletedEventHandler updateServicePolicyCompleted = this.updateServicePolicyCompleted;
                UpdateServicePolicyCompletedEventHandler updateServicePolicyCompleted2;
                do {
                    updateServicePolicyCompleted2 = updateServicePolicyCompleted;
                    UpdateServicePolicyCompletedEventHandler value2 = (UpdateServicePolicyCompletedEventHandler)(System.Delegate.Combine(updateServicePolicyCompleted2, value));
                    // Contention trace: the field is null and thread 1 takes null as its snapshot.
                    // Thread 2 then stores B first. Thread 1's exchange compares against null,
                    // fails and returns B. On the next pass Combine(B, A) gives [B, A], which is
                    // stored.
                    updateServicePolicyCompleted = System.Threading.Interlocked.CompareExchange(ref this.updateServicePolicyCompleted, value2, updateServicePolicyCompleted2);
                } while ((object)updateServicePolicyCompleted != (object)updateServicePolicyCompleted2);
            }
            // Removing the only handler makes Remove return null, so the field goes back to the
            // no-subscriber state instead of holding an empty list.
            remove {
                UpdateServicePolicyCompletedEventHandler updateServicePolicyCompleted = this.updateServicePolicyCompleted;
                UpdateServicePolicyCompletedEventHandler updateServicePolicyCompleted2;
                do {
                    updateServicePolicyCompleted2 = updateServicePolicyCompleted;
                    UpdateServicePolicyCompletedEventHandler value2 = (UpdateServicePolicyCompletedEventHandler)(System.Delegate.Remove(updateServicePolicyCompleted2, value));
                    // Removal when the field is null: Remove(null, value) returns null, the
                    // exchange writes null over null, and the loop stops after one pass.
                    updateServicePolicyCompleted = System.Threading.Interlocked.CompareExchange(ref this.updateServicePolicyCompleted, value2, updateServicePolicyCompleted2);
                } while ((object)updateServicePolicyCompleted != (object)updateServicePolicyCompleted2);
            }
        }
        
        /// <summary>
        /// Code that copied the field before an add keeps its own copy, which is the older list. A
        /// new handler is visible only to reads made after its exchange succeeds.
        /// </summary>
        public event StartServiceCompletedEventHandler StartServiceCompleted {
            add {
                StartServiceCompletedEventHandler startServiceCompleted = this.startServiceCompleted;
                StartServiceCompletedEventHandler startServiceCompleted2;
                do {
                    startServiceCompleted2 = startServiceCompleted;
                    StartServiceCompletedEventHandler value2 = (StartServiceCompletedEventHandler)(System.Delegate.Combine(startServiceCompleted2, value));
                    // The value CompareExchange returns is the field's content at the moment of
                    // the call. Reusing it as the next snapshot saves a second read of the field
                    // on each retry.
                    startServiceCompleted = System.Threading.Interlocked.CompareExchange(ref this.startServiceCompleted, value2, startServiceCompleted2);
                } while ((object)startServiceCompleted != (object)startServiceCompleted2);
            }
            // Unsubscribing cannot reach into a copy already taken. A copy made just before
            // removal still contains the handler, because the exchange replaces the field with a
            // new delegate rather than editing the old one.
            remove {
                StartServiceCompletedEventHandler startServiceCompleted = this.startServiceCompleted;
                StartServiceCompletedEventHandler startServiceCompleted2;
                do {
                    startServiceCompleted2 = startServiceCompleted;
                    StartServiceCompletedEventHandler value2 = (StartServiceCompletedEventHandler)(System.Delegate.Remove(startServiceCompleted2, value));
                    // The generic CompareExchange used here accepts only reference types. That
                    // requirement is met because every handler type is a delegate class.
                    startServiceCompleted = System.Threading.Interlocked.CompareExchange(ref this.startServiceCompleted, value2, startServiceCompleted2);
                } while ((object)startServiceCompleted != (object)startServiceCompleted2);
            }
        }
        
        /// <summary>
        /// StopServiceCompleted keeps its own field, so traffic on this event never forces a retry
        /// in any other event's accessors.
        /// </summary>
        public event StopServiceCompletedEventHandler StopServiceCompleted {
            add {
                StopServiceCompletedEventHandler stopServiceCompleted = this.stopServiceCompleted;
                StopServiceCompletedEventHandler stopServiceCompleted2;
                do {
                    stopServiceCompleted2 = stopServiceCompleted;
                    // Combine copies the snapshot's handlers into a new delegate. With n handlers
                    // already stored, each add therefore costs work and memory in proportion to n,
                    // and a retry repeats that work.
                    StopServiceCompletedEventHandler value2 = (StopServiceCompletedEventHandler)(System.Delegate.Combine(stopServiceCompleted2, value));
                    stopServiceCompleted = System.Threading.Interlocked.CompareExchange(ref this.stopServiceCompleted, value2, stopServiceCompleted2);
                } while ((object)stopServiceCompleted != (object)stopServiceCompleted2);
            }
            // The loop is free of locks but gives no bound on retries. Under steady contention one
            // thread may go round several times, yet each failed exchange means some other
            // thread's update succeeded.
            remove {
                StopServiceCompletedEventHandler stopServiceCompleted = this.stopServiceCompleted;
                StopServiceCompletedEventHandler stopServiceCompleted2;
                do {
                    stopServiceCompleted2 = stopServiceCompleted;
                    StopServiceCompletedEventHandler value2 = (StopServiceCompletedEventHandler)(System.Delegate.Remove(stopServiceCompleted2, value));
                    // An add racing this remove is handled the same way: whichever exchange lands
                    // second sees the other's list and rebuilds from it. Removing A while B is
                    // added to [A] ends as [B] in either order.
                    stopServiceCompleted = System.Threading.Interlocked.CompareExchange(ref this.stopServiceCompleted, value2, stopServiceCompleted2);
                } while ((object)stopServiceCompleted != (object)stopServiceCompleted2);
            }
        }
        
        /// <summary>
        /// Subscribing to RestartServiceCompleted uses the same cycle on restartServiceCompleted;
        /// the local names ending in 2 hold the comparand, and the others hold the latest value
        /// seen.
        /// </summary>
        public event RestartServiceCompletedEventHandler RestartServiceCompleted {
            add {
                RestartServiceCompletedEventHandler restartServiceCompleted = this.restartServiceCompleted;
                RestartServiceCompletedEventHandler restartServiceCompleted2;
                do {
                    restartServiceCompleted2 = restartServiceCompleted;
                    RestartServiceCompletedEventHandler value2 = (RestartServiceCompletedEventHandler)(System.Delegate.Combine(restartServiceCompleted2, value));
                    // If the field goes from A to B and back to the same A between snapshot and
                    // exchange, the exchange still succeeds. This is harmless, because A is
                    // immutable and still holds the list value2 was built from.
                    restartServiceCompleted = System.Threading.Interlocked.CompareExchange(ref this.restartServiceCompleted, value2, restartServiceCompleted2);
                } while ((object)restartServiceCompleted != (object)restartServiceCompleted2);
            }
            // Remove(snapshot, null) returns the snapshot, so unsubscribing null leaves the list
            // as it is.
            remove {
                RestartServiceCompletedEventHandler restartServiceCompleted = this.restartServiceCompleted;
                RestartServiceCompletedEventHandler restartServiceCompleted2;
                do {
                    restartServiceCompleted2 = restartServiceCompleted;
                    RestartServiceCompletedEventHandler value2 = (RestartServiceCompletedEventHandler)(System.Delegate.Remove(restartServiceCompleted2, value));
                    // A failed exchange here does not lose the removal. The next pass removes
                    // value from whatever list is then current.
                    restartServiceCompleted = System.Threading.Interlocked.CompareExchange(ref this.restartServiceCompleted, value2, restartServiceCompleted2);
                } while ((object)restartServiceCompleted != (object)restartServiceCompleted2);
            }
        }
        
        /// <summary>
        /// Subscriptions to UninstallServiceCompleted are stored in uninstallServiceCompleted only;
        /// the two accessors are the only code shown that writes that field.
        /// </summary>
        public event UninstallServiceCompletedEventHandler UninstallServiceCompleted {
            add {
                UninstallServiceCompletedEventHandler uninstallServiceCompleted = this.uninstallServiceCompleted;
                UninstallServiceCompletedEventHandler uninstallServiceCompleted2;
                do {
                    uninstallServiceCompleted2 = uninstallServiceCompleted;
                    UninstallServiceCompletedEventHandler value2 = (UninstallServiceCompletedEventHandler)(System.Delegate.Combine(uninstallServiceCompleted2, value));
                    // The order of steps matters: value2 must be built from the snapshot and not
                    // from a second read of the field. Otherwise the exchange could install a list
                    // built from a different state than the one it checked.
                    uninstallServiceCompleted = System.Threading.Interlocked.CompareExchange(ref this.uninstallServiceCompleted, value2, uninstallServiceCompleted2);
                } while ((object)uninstallServiceCompleted != (object)uninstallServiceCompleted2);
            }
            // A delegate for a static method has no target, so it is matched for removal by its
            // method alone.
            remove {
                UninstallServiceCompletedEventHandler uninstallServiceCompleted = this.uninstallServiceCompleted;
                UninstallServiceCompletedEventHandler uninstallServiceCompleted2;
                do {
                    uninstallServiceCompleted2 = uninstallServiceCompleted;
                    UninstallServiceCompletedEventHandler value2 = (UninstallServiceCompletedEventHandler)(System.Delegate.Remove(uninstallServiceCompleted2, value));
                    // On success the field holds value2, and the returned snapshot ends the loop.
                    // Nothing else happens after the exchange, so the accessor has no effect
                    // beyond that one write.
                    uninstallServiceCompleted = System.Threading.Interlocked.CompareExchange(ref this.uninstallServiceCompleted, value2, uninstallServiceCompleted2);
                } while ((object)uninstallServiceCompleted != (object)uninstallServiceCompleted2);
            }
        }
        
        /// <summary>
        /// RefreshServicesCompleted keeps its handlers in refreshServicesCompleted and uses the
        /// same exchange loop as the other events.
        /// </summary>
        public event RefreshServicesCompletedEventHandler RefreshServicesCompleted {
            add {
                RefreshServicesCompletedEventHandler refreshServicesCompleted = this.refreshServicesCompleted;
                RefreshServicesCompletedEventHandler refreshServicesCompleted2;
                do {
                    refreshServicesCompleted2 = refreshServicesCompleted;
                    RefreshServicesCompletedEventHandler value2 = (RefreshServicesCompletedEventHandler)(System.Delegate.Combine(refreshServicesCompleted2, value));
                    // A successful exchange publishes the whole new list in one atomic reference
                    // write. A concurrent reader never sees a list that is half built.
                    refreshServicesCompleted = System.Threading.Interlocked.CompareExchange(ref this.refreshServicesCompleted, value2, refreshServicesCompleted2);
                } while ((object)refreshServicesCompleted != (object)refreshServicesCompleted2);
            }
            // Removal follows the add pattern, and both accessors may run on different threads at
            // the same time.
            remove {
                RefreshServicesCompletedEventHandler refreshServicesCompleted = this.refreshServicesCompleted;
                RefreshServicesCompletedEventHandler refreshServicesCompleted2;
                do {
                    refreshServicesCompleted2 = refreshServicesCompleted;
                    RefreshServicesCompletedEventHandler value2 = (RefreshServicesCompletedEventHandler)(System.Delegate.Remove(refreshServicesCompleted2, value));
                    // Each pass either installs value2 or learns the current list, so the loop
                    // cannot end with the field holding something derived from a stale snapshot.
                    refreshServicesCompleted = System.Threading.Interlocked.CompareExchange(ref this.refreshServicesCompleted, value2, refreshServicesCompleted2);
                } while ((object)refreshServicesCompleted != (object)refreshServicesCompleted2);
            }
        }
        
        /// <summary>
        /// ReconfigureSnmpAgentCompleted keeps its subscribers in reconfigureSnmpAgentCompleted,
        /// replaced as a whole on every change.
        /// </summary>
        public event ReconfigureSnmpAgentCompletedEventHandler ReconfigureSnmpAgentCompleted {
            add {
                ReconfigureSnmpAgentCompletedEventHandler reconfigureSnmpAgentCompleted = this.reconfigureSnmpAgentCompleted;
                ReconfigureSnmpAgentCompletedEventHandler reconfigureSnmpAgentCompleted2;
                do {
                    reconfigureSnmpAgentCompleted2 = reconfigureSnmpAgentCompleted;
                    ReconfigureSnmpAgentCompletedEventHandler value2 = (ReconfigureSnmpAgentCompletedEventHandler)(System.Delegate.Combine(reconfigureSnmpAgentCompleted2, value));
                    // With no competing writer, the exchange returns the snapshot itself, and the
                    // loop ends after its single pass.
                    reconfigureSnmpAgentCompleted = System.Threading.Interlocked.CompareExchange(ref this.reconfigureSnmpAgentCompleted, value2, reconfigureSnmpAgentCompleted2);
                } while ((object)reconfigureSnmpAgentCompleted != (object)reconfigureSnmpAgentCompleted2);
            }
            // Unsubscribing from ReconfigureSnmpAgentCompleted follows the same snapshot, remove
            // and exchange steps.
            remove {
                ReconfigureSnmpAgentCompletedEventHandler reconfigureSnmpAgentCompleted = this.reconfigureSnmpAgentCompleted;
                ReconfigureSnmpAgentCompletedEventHandler reconfigureSnmpAgentCompleted2;
                do {
                    reconfigureSnmpAgentCompleted2 = reconfigureSnmpAgentCompleted;
                    ReconfigureSnmpAgentCompletedEventHandler value2 = (ReconfigureSnmpAgentCompletedEventHandler)(System.Delegate.Remove(reconfigureSnmpAgentCompleted2, value));
                    // When removal leaves nothing, the value written here is null, and the event
                    // is back to its initial empty state.
                    reconfigureSnmpAgentCompleted = System.Threading.Interlocked.CompareExchange(ref this.reconfigureSnmpAgentCompleted, value2, reconfigureSnmpAgentCompleted2);
                } while ((object)reconfigureSnmpAgentCompleted != (object)reconfigureSnmpAgentCompleted2);
            }
        }
        
        /// <summary>
        /// SendTestNotificationCompleted is guarded by the same lock-free accessor pair over
        /// sendTestNotificationCompleted.
        /// </summary>
        public event SendTestNotificationCompletedEventHandler SendTestNotificationCompleted {
            add {
                SendTestNotificationCompletedEventHandler sendTestNotificationCompleted = this.sendTestNotificationCompleted;
                SendTestNotificationCompletedEventHandler sendTestNotificationCompleted2;
                do {
                    sendTestNotificationCompleted2 = sendTestNotificationCompleted;
                    SendTestNotificationCompletedEventHandler value2 = (SendTestNotificationCompletedEventHandler)(System.Delegate.Combine(sendTestNotificationCompleted2, value));
                    // Subscribing a delegate that already holds several handlers appends all of
                    // them in their own order: [A] plus [B, C] becomes [A, B, C].
                    sendTestNotificationCompleted = System.Threading.Interlocked.CompareExchange(ref this.sendTestNotificationCompleted, value2, sendTestNotificationCompleted2);
                } while ((object)sendTestNotificationCompleted != (object)sendTestNotificationCompleted2);
            }
            // Removal here uses the same contiguous-run matching, so only an exact run of value's
            // handlers is taken out.
            remove {
                SendTestNotificationCompletedEventHandler sendTestNotificationCompleted = this.sendTestNotificationCompleted;
                SendTestNotificationCompletedEventHandler sendTestNotificationCompleted2;
                do {
                    sendTestNotificationCompleted2 = sendTestNotificationCompleted;
                    SendTestNotificationCompletedEventHandler value2 = (SendTestNotificationCompletedEventHandler)(System.Delegate.Remove(sendTestNotificationCompleted2, value));
                    // Retries recompute the removal against the latest list, so an unrelated
                    // handler added meanwhile by another thread is kept.
                    sendTestNotificationCompleted = System.Threading.Interlocked.CompareExchange(ref this.sendTestNotificationCompleted, value2, sendTestNotificationCompleted2);
                } while ((object)sendTestNotificationCompleted != (object)sendTestNotificationCompleted2);
            }
        }
        
        /// <summary>
        /// RetrieveDiskPartitionInfoCompleted holds its list in retrieveDiskPartitionInfoCompleted,
        /// which starts out null.
        /// </summary>
        public event RetrieveDiskPartitionInfoCompletedEventHandler RetrieveDiskPartitionInfoCompleted {
            add {
                RetrieveDiskPartitionInfoCompletedEventHandler retrieveDiskPartitionInfoCompleted = this.retrieveDiskPartitionInfoCompleted;
                RetrieveDiskPartitionInfoCompletedEventHandler retrieveDiskPartitionInfoCompleted2;
                do {
                    retrieveDiskPartitionInfoCompleted2 = retrieveDiskPartitionInfoCompleted;
                    RetrieveDiskPartitionInfoCompletedEventHandler value2 = (RetrieveDiskPartitionInfoCompletedEventHandler)(System.Delegate.Combine(retrieveDiskPartitionInfoCompleted2, value));
                    // The exchange is atomic with respect to the other accessors of this event,
                    // which write the field only through the same call.
                    retrieveDiskPartitionInfoCompleted = System.Threading.Interlocked.CompareExchange(ref this.retrieveDiskPartitionInfoCompleted, value2, retrieveDiskPartitionInfoCompleted2);
                } while ((object)retrieveDiskPartitionInfoCompleted != (object)retrieveDiskPartitionInfoCompleted2);
            }
            // Removing from this event never throws for an unknown handler; an unmatched value
            // leaves the list unchanged.
            remove {
                RetrieveDiskPartitionInfoCompletedEventHandler retrieveDiskPartitionInfoCompleted = this.retrieveDiskPartitionInfoCompleted;
                RetrieveDiskPartitionInfoCompletedEventHandler retrieveDiskPartitionInfoCompleted2;
                do {
                    retrieveDiskPartitionInfoCompleted2 = retrieveDiskPartitionInfoCompleted;
                    RetrieveDiskPartitionInfoCompletedEventHandler value2 = (RetrieveDiskPartitionInfoCompletedEventHandler)(System.Delegate.Remove(retrieveDiskPartitionInfoCompleted2, value));
                    // A rewrite with the same reference still goes through the exchange, and it
                    // ends the loop as soon as no other thread intervened.
                    retrieveDiskPartitionInfoCompleted = System.Threading.Interlocked.CompareExchange(ref this.retrieveDiskPartitionInfoCompleted, value2, retrieveDiskPartitionInfoCompleted2);
                } while ((object)retrieveDiskPartitionInfoCompleted != (object)retrieveDiskPartitionInfoCompleted2);
            }
        }
        
        /// <summary>
        /// ComputeDiskPartitionInfoCompleted has its own field and accessors, so subscribing to it
        /// does not affect ComputeDiskPartitionInfoForResizeCompleted.
        /// </summary>
        public event ComputeDiskPartitionInfoCompletedEventHandler ComputeDiskPartitionInfoCompleted {
            add {
                ComputeDiskPartitionInfoCompletedEventHandler computeDiskPartitionInfoCompleted = this.computeDiskPartitionInfoCompleted;
                ComputeDiskPartitionInfoCompletedEventHandler computeDiskPartitionInfoCompleted2;
                do {
                    computeDiskPartitionInfoCompleted2 = computeDiskPartitionInfoCompleted;
                    ComputeDiskPartitionInfoCompletedEventHandler value2 = (ComputeDiskPartitionInfoCompletedEventHandler)(System.Delegate.Combine(computeDiskPartitionInfoCompleted2, value));
                    // A stale initial read only costs one extra pass. The failed exchange returns
                    // the current list, and the next pass builds from that.
                    computeDiskPartitionInfoCompleted = System.Threading.Interlocked.CompareExchange(ref this.computeDiskPartitionInfoCompleted, value2, computeDiskPartitionInfoCompleted2);
                } while ((object)computeDiskPartitionInfoCompleted != (object)computeDiskPartitionInfoCompleted2);
            }
            // Unsubscribing here mirrors the add accessor with Remove in place of Combine.
            remove {
                ComputeDiskPartitionInfoCompletedEventHandler computeDiskPartitionInfoCompleted = this.computeDiskPartitionInfoCompleted;
                ComputeDiskPartitionInfoCompletedEventHandler computeDiskPartitionInfoCompleted2;
                do {
                    computeDiskPartitionInfoCompleted2 = computeDiskPartitionInfoCompleted;
                    ComputeDiskPartitionInfoCompletedEventHandler value2 = (ComputeDiskPartitionInfoCompletedEventHandler)(System.Delegate.Remove(computeDiskPartitionInfoCompleted2, value));
                    // The comparison after this exchange is by reference, so only the exact
                    // snapshot instance counts as success.
                    computeDiskPartitionInfoCompleted = System.Threading.Interlocked.CompareExchange(ref this.computeDiskPartitionInfoCompleted, value2, computeDiskPartitionInfoCompleted2);
                } while ((object)computeDiskPartitionInfoCompleted != (object)computeDiskPartitionInfoCompleted2);
            }
        }
        
        /// <summary>
        /// ComputeDiskPartitionInfoForResizeCompleted uses
        /// computeDiskPartitionInfoForResizeCompleted as its sole store of handlers.
        /// </summary>
        public event ComputeDiskPartitionInfoForResizeCompletedEventHandler ComputeDiskPartitionInfoForResizeCompleted {
            add {
                ComputeDiskPartitionInfoForResizeCompletedEventHandler computeDiskPartitionInfoForResizeCompleted = this.computeDiskPartitionInfoForResizeCompleted;
                ComputeDiskPartitionInfoForResizeCompletedEventHandler computeDiskPartitionInfoForResizeCompleted2;
                do {
                    computeDiskPartitionInfoForResizeCompleted2 = computeDiskPartitionInfoForResizeCompleted;
                    ComputeDiskPartitionInfoForResizeCompletedEventHandler value2 = (ComputeDiskPartitionInfoForResizeCompletedEventHandler)(System.Delegate.Combine(computeDiskPartitionInfoForResizeCompleted2, value));
                    // Two threads adding the same handler at once both succeed in turn, leaving it
                    // stored twice, as in [A, A].
                    computeDiskPartitionInfoForResizeCompleted = System.Threading.Interlocked.CompareExchange(ref this.computeDiskPartitionInfoForResizeCompleted, value2, computeDiskPartitionInfoForResizeCompleted2);
                } while ((object)computeDiskPartitionInfoForResizeCompleted != (object)computeDiskPartitionInfoForResizeCompleted2);
            }
            // Removal of a handler stored twice removes only its later copy on each call.
            remove {
                ComputeDiskPartitionInfoForResizeCompletedEventHandler computeDiskPartitionInfoForResizeCompleted = this.computeDiskPartitionInfoForResizeCompleted;
                ComputeDiskPartitionInfoForResizeCompletedEventHandler computeDiskPartitionInfoForResizeCompleted2;
                do {
                    computeDiskPartitionInfoForResizeCompleted2 = computeDiskPartitionInfoForResizeCompleted;
                    ComputeDiskPartitionInfoForResizeCompletedEventHandler value2 = (ComputeDiskPartitionInfoForResizeCompletedEventHandler)(System.Delegate.Remove(computeDiskPartitionInfoForResizeCompleted2, value));
                    // If the list becomes empty, null is what gets stored here, matching the
                    // field's starting value.
                    computeDiskPartitionInfoForResizeCompleted = System.Threading.Interlocked.CompareExchange(ref this.computeDiskPartitionInfoForResizeCompleted, value2, computeDiskPartitionInfoForResizeCompleted2);
                } while ((object)computeDiskPartitionInfoForResizeCompleted != (object)computeDiskPartitionInfoForResizeCompleted2);
            }
        }
        
        /// <summary>
        /// UpdateDiskPartitionsCompleted keeps its handler list in updateDiskPartitionsCompleted,
        /// changed only by swapping in whole new lists.
        /// </summary>
        public event UpdateDiskPartitionsCompletedEventHandler UpdateDiskPartitionsCompleted {
            add {
                UpdateDiskPartitionsCompletedEventHandler updateDiskPartitionsCompleted = this.updateDiskPartitionsCompleted;
                UpdateDiskPartitionsCompletedEventHandler updateDiskPartitionsCompleted2;
                do {
                    updateDiskPartitionsCompleted2 = updateDiskPartitionsCompleted;
                    UpdateDiskPartitionsCompletedEventHandler value2 = (UpdateDiskPartitionsCompletedEventHandler)(System.Delegate.Combine(updateDiskPartitionsCompleted2, value));
                    // Readers that took the previous list before this exchange still call only the
                    // handlers that list contains.
                    updateDiskPartitionsCompleted = System.Threading.Interlocked.CompareExchange(ref this.updateDiskPartitionsCompleted, value2, updateDiskPartitionsCompleted2);
                } while ((object)updateDiskPartitionsCompleted != (object)updateDiskPartitionsCompleted2);
            }
            // The remove accessor shares the add accessor's retry logic and touches only this
            // event's field.
            remove {
                UpdateDiskPartitionsCompletedEventHandler updateDiskPartitionsCompleted = this.updateDiskPartitionsCompleted;
                UpdateDiskPartitionsCompletedEventHandler updateDiskPartitionsCompleted2;
                do {
                    updateDiskPartitionsCompleted2 = updateDiskPartitionsCompleted;
                    UpdateDiskPartitionsCompletedEventHandler value2 = (UpdateDiskPartitionsCompletedEventHandler)(System.Delegate.Remove(updateDiskPartitionsCompleted2, value));
                    // A failed exchange returns the other thread's list, which becomes the next
                    // snapshot for another removal attempt.
                    updateDiskPartitionsCompleted = System.Threading.Interlocked.CompareExchange(ref this.updateDiskPartitionsCompleted, value2, updateDiskPartitionsCompleted2);
                } while ((object)updateDiskPartitionsCompleted != (object)updateDiskPartitionsCompleted2);
            }
        }
        
        /// <summary>
        /// FormatVmfsCompleted applies the same lock-free add and remove to formatVmfsCompleted.
        /// </summary>
        public event FormatVmfsCompletedEventHandler FormatVmfsCompleted {
            add {
                FormatVmfsCompletedEventHandler formatVmfsCompleted = this.formatVmfsCompleted;
                FormatVmfsCompletedEventHandler formatVmfsCompleted2;
                do {
                    formatVmfsCompleted2 = formatVmfsCompleted;
                    FormatVmfsCompletedEventHandler value2 = (FormatVmfsCompletedEventHandler)(System.Delegate.Combine(formatVmfsCompleted2, value));
                    // Subscribing a null handler leaves the field as it was, because Combine
                    // returns the snapshot unchanged.
                    formatVmfsCompleted = System.Threading.Interlocked.CompareExchange(ref this.formatVmfsCompleted, value2, formatVmfsCompleted2);
                } while ((object)formatVmfsCompleted != (object)formatVmfsCompleted2);
            }
            // Unsubscribing when nothing was ever added finds a null field and writes null back.
            remove {
                FormatVmfsCompletedEventHandler formatVmfsCompleted = this.formatVmfsCompleted;
                FormatVmfsCompletedEventHandler formatVmfsCompleted2;
                do {
                    formatVmfsCompleted2 = formatVmfsCompleted;
                    FormatVmfsCompletedEventHandler value2 = (FormatVmfsCompletedEventHandler)(System.Delegate.Remove(formatVmfsCompleted2, value));
                    // Success is judged by the reference returned here, not by comparing
                    // invocation lists.
                    formatVmfsCompleted = System.Threading.Interlocked.CompareExchange(ref this.formatVmfsCompleted, value2, formatVmfsCompleted2);
                } while ((object)formatVmfsCompleted != (object)formatVmfsCompleted2);
            }
        }
        
        /// <summary>
        /// MountVmfsVolumeCompleted and its field mountVmfsVolumeCompleted are handled like the
        /// other events.
        /// </summary>
        public event MountVmfsVolumeCompletedEventHandler MountVmfsVolumeCompleted {
            add {
                MountVmfsVolumeCompletedEventHandler mountVmfsVolumeCompleted = this.mountVmfsVolumeCompleted;
                MountVmfsVolumeCompletedEventHandler mountVmfsVolumeCompleted2;
                do {
                    mountVmfsVolumeCompleted2 = mountVmfsVolumeCompleted;
                    MountVmfsVolumeCompletedEventHandler value2 = (MountVmfsVolumeCompletedEventHandler)(System.Delegate.Combine(mountVmfsVolumeCompleted2, value));
                    // The new list takes effect only once this exchange succeeds; until then other
                    // threads still see the snapshot or a newer list.
                    mountVmfsVolumeCompleted = System.Threading.Interlocked.CompareExchange(ref this.mountVmfsVolumeCompleted, value2, mountVmfsVolumeCompleted2);
                } while ((object)mountVmfsVolumeCompleted != (object)mountVmfsVolumeCompleted2);
            }
            // Removing from MountVmfsVolumeCompleted affects only reads of the field made after
            // the exchange.
            remove {
                MountVmfsVolumeCompletedEventHandler mountVmfsVolumeCompleted = this.mountVmfsVolumeCompleted;
                MountVmfsVolumeCompletedEventHandler mountVmfsVolumeCompleted2;
                do {
                    mountVmfsVolumeCompleted2 = mountVmfsVolumeCompleted;
                    MountVmfsVolumeCompletedEventHandler value2 = (MountVmfsVolumeCompletedEventHandler)(System.Delegate.Remove(mountVmfsVolumeCompleted2, value));
                    // When another thread has changed the field, the loop repeats with that newer
                    // list as the snapshot.
                    mountVmfsVolumeCompleted = System.Threading.Interlocked.CompareExchange(ref this.mountVmfsVolumeCompleted, value2, mountVmfsVolumeCompleted2);
                } while ((object)mountVmfsVolumeCompleted != (object)mountVmfsVolumeCompleted2);
            }
        }
        
        /// <summary>
        /// UnmountVmfsVolumeCompleted stores its handlers in unmountVmfsVolumeCompleted, and the
        /// same snapshot and exchange cycle guards it.
        /// </summary>
        public event UnmountVmfsVolumeCompletedEventHandler UnmountVmfsVolumeCompleted {
            add {
                UnmountVmfsVolumeCompletedEventHandler unmountVmfsVolumeCompleted = this.unmountVmfsVolumeCompleted;
                UnmountVmfsVolumeCompletedEventHandler unmountVmfsVolumeCompleted2;
                do {
                    unmountVmfsVolumeCompleted2 = unmountVmfsVolumeCompleted;
                    UnmountVmfsVolumeCompletedEventHandler value2 = (UnmountVmfsVolumeCompletedEventHandler)(System.Delegate.Combine(unmountVmfsVolumeCompleted2, value));
                    // Handlers added here run in the order their exchanges succeeded. Under
                    // contention that can differ from the order the add calls started.
                    unmountVmfsVolumeCompleted = System.Threading.Interlocked.CompareExchange(ref this.unmountVmfsVolumeCompleted, value2, unmountVmfsVolumeCompleted2);
                } while ((object)unmountVmfsVolumeCompleted != (object)unmountVmfsVolumeCompleted2);
            }
            // Removal uses the same matching as every other event: the last occurrence, equal by
            // target and method.
            remove {
                UnmountVmfsVolumeCompletedEventHandler unmountVmfsVolumeCompleted = this.unmountVmfsVolumeCompleted;
                UnmountVmfsVolumeCompletedEventHandler unmountVmfsVolumeCompleted2;
                do {
                    unmountVmfsVolumeCompleted2 = unmountVmfsVolumeCompleted;
                    UnmountVmfsVolumeCompletedEventHandler value2 = (UnmountVmfsVolumeCompletedEventHandler)(System.Delegate.Remove(unmountVmfsVolumeCompleted2, value));
                    // Only a reference match with the snapshot commits the removal.
                    unmountVmfsVolumeCompleted = System.Threading.Interlocked.CompareExchange(ref this.unmountVmfsVolumeCompleted, value2, unmountVmfsVolumeCompleted2);
                } while ((object)unmountVmfsVolumeCompleted != (object)unmountVmfsVolumeCompleted2);
            }
        }
        
        /// <summary>
        /// DeleteVmfsVolumeStateCompleted follows the same add and remove scheme on
        /// deleteVmfsVolumeStateCompleted.
        /// </summary>
        public event DeleteVmfsVolumeStateCompletedEventHandler DeleteVmfsVolumeStateCompleted {
            add {
                DeleteVmfsVolumeStateCompletedEventHandler deleteVmfsVolumeStateCompleted = this.deleteVmfsVolumeStateCompleted;
                DeleteVmfsVolumeStateCompletedEventHandler deleteVmfsVolumeStateCompleted2;
                do {
                    deleteVmfsVolumeStateCompleted2 = deleteVmfsVolumeStateCompleted;
                    DeleteVmfsVolumeStateCompletedEventHandler value2 = (DeleteVmfsVolumeStateCompletedEventHandler)(System.Delegate.Combine(deleteVmfsVolumeStateCompleted2, value));
                    // A retry rebuilds value2 from scratch, so the handler is appended once, to
                    // the list that actually gets stored.
                    deleteVmfsVolumeStateCompleted = System.Threading.Interlocked.CompareExchange(ref this.deleteVmfsVolumeStateCompleted, value2, deleteVmfsVolumeStateCompleted2);
                } while ((object)deleteVmfsVolumeStateCompleted != (object)deleteVmfsVolumeStateCompleted2);
            }
            // Unsubscribing uses Delegate.Remove on a snapshot and swaps the result in only if the
            // field is unchanged.
            remove {
                DeleteVmfsVolumeStateCompletedEventHandler deleteVmfsVolumeStateCompleted = this.deleteVmfsVolumeStateCompleted;
                DeleteVmfsVolumeStateCompletedEventHandler deleteVmfsVolumeStateCompleted2;
                do {
                    deleteVmfsVolumeStateCompleted2 = deleteVmfsVolumeStateCompleted;
                    DeleteVmfsVolumeStateCompletedEventHandler value2 = (DeleteVmfsVolumeStateCompletedEventHandler)(System.Delegate.Remove(deleteVmfsVolumeStateCompleted2, value));
                    // An unchanged result is still written through the exchange, which keeps the
                    // loop's exit test uniform for every case.
                    deleteVmfsVolumeStateCompleted = System.Threading.Interlocked.CompareExchange(ref this.deleteVmfsVolumeStateCompleted, value2, deleteVmfsVolumeStateCompleted2);
                } while ((object)deleteVmfsVolumeStateCompleted != (object)deleteVmfsVolumeStateCompleted2);
            }
        }
        
        /// <summary>
        /// RescanVmfsCompleted keeps its own handler list in rescanVmfsCompleted, independent of
        /// the other events.
        /// </summary>
        public event RescanVmfsCompletedEventHandler RescanVmfsCompleted {
            add {
                RescanVmfsCompletedEventHandler rescanVmfsCompleted = this.rescanVmfsCompleted;
                RescanVmfsCompletedEventHandler rescanVmfsCompleted2;
                do {
                    rescanVmfsCompleted2 = rescanVmfsCompleted;
                    RescanVmfsCompletedEventHandler value2 = (RescanVmfsCompletedEventHandler)(System.Delegate.Combine(rescanVmfsCompleted2, value));
                    // As everywhere here, the loop exits on the first pass unless another
                    // subscriber raced this one.
                    rescanVmfsCompleted = System.Threading.Interlocked.CompareExchange(ref this.rescanVmfsCompleted, value2, rescanVmfsCompleted2);
                } while ((object)rescanVmfsCompleted != (object)rescanVmfsCompleted2);
            }
            // Removing from RescanVmfsCompleted is safe to call from several threads at once.
            remove {
                RescanVmfsCompletedEventHandler rescanVmfsCompleted = this.rescanVmfsCompleted;
                RescanVmfsCompletedEventHandler rescanVmfsCompleted2;
                do {
                    rescanVmfsCompleted2 = rescanVmfsCompleted;
                    RescanVmfsCompletedEventHandler value2 = (RescanVmfsCompletedEventHandler)(System.Delegate.Remove(rescanVmfsCompleted2, value));
                    // The value stored is either the reduced list, the same snapshot, or null when
                    // the last handler goes.
                    rescanVmfsCompleted = System.Threading.Interlocked.CompareExchange(ref this.rescanVmfsCompleted, value2, rescanVmfsCompleted2);
                } while ((object)rescanVmfsCompleted != (object)rescanVmfsCompleted2);
            }
        }
        
        /// <summary>
        /// AttachVmfsExtentCompleted keeps its subscribers in attachVmfsExtentCompleted under the
        /// same accessor pattern.
        /// </summary>
        public event AttachVmfsExtentCompletedEventHandler AttachVmfsExtentCompleted {
            add {
                AttachVmfsExtentCompletedEventHandler attachVmfsExtentCompleted = this.attachVmfsExtentCompleted;
                AttachVmfsExtentCompletedEventHandler attachVmfsExtentCompleted2;
                do {
                    attachVmfsExtentCompleted2 = attachVmfsExtentCompleted;
                    AttachVmfsExtentCompletedEventHandler value2 = (AttachVmfsExtentCompletedEventHandler)(System.Delegate.Combine(attachVmfsExtentCompleted2, value));
                    // Each successful add grows the stored list by the number of handlers in
                    // value.
                    attachVmfsExtentCompleted = System.Threading.Interlocked.CompareExchange(ref this.attachVmfsExtentCompleted, value2, attachVmfsExtentCompleted2);
                } while ((object)attachVmfsExtentCompleted != (object)attachVmfsExtentCompleted2);
            }
            // The remove accessor for AttachVmfsExtentCompleted mirrors its add accessor.
            remove {
                AttachVmfsExtentCompletedEventHandler attachVmfsExtentCompleted = this.attachVmfsExtentCompleted;
                AttachVmfsExtentCompletedEventHandler attachVmfsExtentCompleted2;
                do {
                    attachVmfsExtentCompleted2 = attachVmfsExtentCompleted;
                    AttachVmfsExtentCompletedEventHandler value2 = (AttachVmfsExtentCompletedEventHandler)(System.Delegate.Remove(attachVmfsExtentCompleted2, value));
                    // A failed exchange leaves the field untouched by this thread, and the loop
                    // tries again with the returned list.
                    attachVmfsExtentCompleted = System.Threading.Interlocked.CompareExchange(ref this.attachVmfsExtentCompleted, value2, attachVmfsExtentCompleted2);
                } while ((object)attachVmfsExtentCompleted != (object)attachVmfsExtentCompleted2);
            }
        }
        
        /// <summary>
        /// ExpandVmfsExtentCompleted uses expandVmfsExtentCompleted as its store and the same
        /// retrying exchange.
        /// </summary>
        public event ExpandVmfsExtentCompletedEventHandler ExpandVmfsExtentCompleted {
            add {
                ExpandVmfsExtentCompletedEventHandler expandVmfsExtentCompleted = this.expandVmfsExtentCompleted;
                ExpandVmfsExtentCompletedEventHandler expandVmfsExtentCompleted2;
                do {
                    expandVmfsExtentCompleted2 = expandVmfsExtentCompleted;
                    ExpandVmfsExtentCompletedEventHandler value2 = (ExpandVmfsExtentCompletedEventHandler)(System.Delegate.Combine(expandVmfsExtentCompleted2, value));
                    // A snapshot that is already out of date is detected here by reference, never
                    // by list contents.
                    expandVmfsExtentCompleted = System.Threading.Interlocked.CompareExchange(ref this.expandVmfsExtentCompleted, value2, expandVmfsExtentCompleted2);
                } while ((object)expandVmfsExtentCompleted != (object)expandVmfsExtentCompleted2);
            }
            // Unsubscribing from ExpandVmfsExtentCompleted recomputes the list on every retry.
            remove {
                ExpandVmfsExtentCompletedEventHandler expandVmfsExtentCompleted = this.expandVmfsExtentCompleted;
                ExpandVmfsExtentCompletedEventHandler expandVmfsExtentCompleted2;
                do {
                    expandVmfsExtentCompleted2 = expandVmfsExtentCompleted;
                    ExpandVmfsExtentCompletedEventHandler value2 = (ExpandVmfsExtentCompletedEventHandler)(System.Delegate.Remove(expandVmfsExtentCompleted2, value));
                    // Once the returned value matches the snapshot, the new list is in place and
                    // the accessor returns.
                    expandVmfsExtentCompleted = System.Threading.Interlocked.CompareExchange(ref this.expandVmfsExtentCompleted, value2, expandVmfsExtentCompleted2);
                } while ((object)expandVmfsExtentCompleted != (object)expandVmfsExtentCompleted2);
            }
        }
        
        /// <summary>
        /// UpgradeVmfsCompleted guards upgradeVmfsCompleted with the same lock-free add and remove.
        /// </summary>
        public event UpgradeVmfsCompletedEventHandler UpgradeVmfsCompleted {
            add {
                UpgradeVmfsCompletedEventHandler upgradeVmfsCompleted = this.upgradeVmfsCompleted;
                UpgradeVmfsCompletedEventHandler upgradeVmfsCompleted2;
                do {
                    upgradeVmfsCompleted2 = upgradeVmfsCompleted;
                    UpgradeVmfsCompletedEventHandler value2 = (UpgradeVmfsCompletedEventHandler)(System.Delegate.Combine(upgradeVmfsCompleted2, value));
                    // The exchange makes the add all-or-nothing: either the full new list is
                    // stored, or nothing changes and the loop retries.
                    upgradeVmfsCompleted = System.Threading.Interlocked.CompareExchange(ref this.upgradeVmfsCompleted, value2, upgradeVmfsCompleted2);
                } while ((object)upgradeVmfsCompleted != (object)upgradeVmfsCompleted2);
            }
            // Removal from UpgradeVmfsCompleted follows the common pattern.
            remove {
                UpgradeVmfsCompletedEventHandler upgradeVmfsCompleted = this.upgradeVmfsCompleted;
                UpgradeVmfsCompletedEventHandler upgradeVmfsCompleted2;
                do {
                    upgradeVmfsCompleted2 = upgradeVmfsCompleted;
                    UpgradeVmfsCompletedEventHandler value2 = (UpgradeVmfsCompletedEventHandler)(System.Delegate.Remove(upgradeVmfsCompleted2, value));
                    // Removing the final handler stores null, just as in every other event here.
                    upgradeVmfsCompleted = System.Threading.Interlocked.CompareExchange(ref this.upgradeVmfsCompleted, value2, upgradeVmfsCompleted2);
                } while ((object)upgradeVmfsCompleted != (object)upgradeVmfsCompleted2);
            }
        }
        
        /// <summary>
        /// UpgradeVmLayoutCompleted stores subscribers in upgradeVmLayoutCompleted, replaced whole
        /// on each change.
        /// </summary>
        public event UpgradeVmLayoutCompletedEventHandler UpgradeVmLayoutCompleted {
            add {
                UpgradeVmLayoutCompletedEventHandler upgradeVmLayoutCompleted = this.upgradeVmLayoutCompleted;
                UpgradeVmLayoutCompletedEventHandler upgradeVmLayoutCompleted2;
                do {
                    upgradeVmLayoutCompleted2 = upgradeVmLayoutCompleted;
                    UpgradeVmLayoutCompletedEventHandler value2 = (UpgradeVmLayoutCompletedEventHandler)(System.Delegate.Combine(upgradeVmLayoutCompleted2, value));
                    // An add that loses a race is rebuilt on the winner's list, so neither handler
                    // is dropped.
                    upgradeVmLayoutCompleted = System.Threading.Interlocked.CompareExchange(ref this.upgradeVmLayoutCompleted, value2, upgradeVmLayoutCompleted2);
                } while ((object)upgradeVmLayoutCompleted != (object)upgradeVmLayoutCompleted2);
            }
            // The remove accessor handles null and unknown handlers by leaving the list unchanged.
            remove {
                UpgradeVmLayoutCompletedEventHandler upgradeVmLayoutCompleted = this.upgradeVmLayoutCompleted;
                UpgradeVmLayoutCompletedEventHandler upgradeVmLayoutCompleted2;
                do {
                    upgradeVmLayoutCompleted2 = upgradeVmLayoutCompleted;
                    UpgradeVmLayoutCompletedEventHandler value2 = (UpgradeVmLayoutCompletedEventHandler)(System.Delegate.Remove(upgradeVmLayoutCompleted2, value));
                    // The loop repeats only while other threads keep changing the field between
                    // snapshot and exchange.
                    upgradeVmLayoutCompleted = System.Threading.Interlocked.CompareExchange(ref this.upgradeVmLayoutCompleted, value2, upgradeVmLayoutCompleted2);
                } while ((object)upgradeVmLayoutCompleted != (object)upgradeVmLayoutCompleted2);
            }
        }
        
        /// <summary>
        /// QueryUnresolvedVmfsVolumeCompleted keeps its handler list in
        /// queryUnresolvedVmfsVolumeCompleted.
        /// </summary>
        public event QueryUnresolvedVmfsVolumeCompletedEventHandler QueryUnresolvedVmfsVolumeCompleted {
            add {
                QueryUnresolvedVmfsVolumeCompletedEventHandler queryUnresolvedVmfsVolumeCompleted = this.queryUnresolvedVmfsVolumeCompleted;
                QueryUnresolvedVmfsVolumeCompletedEventHandler queryUnresolvedVmfsVolumeCompleted2;
                do {
                    queryUnresolvedVmfsVolumeCompleted2 = queryUnresolvedVmfsVolumeCompleted;
                    QueryUnresolvedVmfsVolumeCompletedEventHandler value2 = (QueryUnresolvedVmfsVolumeCompletedEventHandler)(System.Delegate.Combine(queryUnresolvedVmfsVolumeCompleted2, value));
                    // As elsewhere, Combine places value after the existing handlers, so earlier
                    // subscribers are called first.
                    queryUnresolvedVmfsVolumeCompleted = System.Threading.Interlocked.CompareExchange(ref this.queryUnresolvedVmfsVolumeCompleted, value2, queryUnresolvedVmfsVolumeCompleted2);
                } while ((object)queryUnresolvedVmfsVolumeCompleted != (object)queryUnresolvedVmfsVolumeCompleted2);
            }
            // Unsubscribing here removes one occurrence per call.
            remove {
                QueryUnresolvedVmfsVolumeCompletedEventHandler queryUnresolvedVmfsVolumeCompleted = this.queryUnresolvedVmfsVolumeCompleted;
                QueryUnresolvedVmfsVolumeCompletedEventHandler queryUnresolvedVmfsVolumeCompleted2;
                do {
                    queryUnresolvedVmfsVolumeCompleted2 = queryUnresolvedVmfsVolumeCompleted;
                    QueryUnresolvedVmfsVolumeCompletedEventHandler value2 = (QueryUnresolvedVmfsVolumeCompletedEventHandler)(System.Delegate.Remove(queryUnresolvedVmfsVolumeCompleted2, value));
                    // A reference match with the snapshot commits the change. Otherwise the
                    // returned list seeds the next pass.
                    queryUnresolvedVmfsVolumeCompleted = System.Threading.Interlocked.CompareExchange(ref this.queryUnresolvedVmfsVolumeCompleted, value2, queryUnresolvedVmfsVolumeCompleted2);
                } while ((object)queryUnresolvedVmfsVolumeCompleted != (object)queryUnresolvedVmfsVolumeCompleted2);
            }
        }
        
        /// <summary>
        /// ResolveMultipleUnresolvedVmfsVolumesCompleted uses its own field and the same exchange
        /// loop.
        /// </summary>
        public event ResolveMultipleUnresolvedVmfsVolumesCompletedEventHandler ResolveMultipleUnresolvedVmfsVolumesCompleted {
            add {
                ResolveMultipleUnresolvedVmfsVolumesCompletedEventHandler resolveMultipleUnresolvedVmfsVolumesCompleted = this.resolveMultipleUnresolvedVmfsVolumesCompleted;
                ResolveMultipleUnresolvedVmfsVolumesCompletedEventHandler resolveMultipleUnresolvedVmfsVolumesCompleted2;
                do {
                    resolveMultipleUnresolvedVmfsVolumesCompleted2 = resolveMultipleUnresolvedVmfsVolumesCompleted;
                    ResolveMultipleUnresolvedVmfsVolumesCompletedEventHandler value2 = (ResolveMultipleUnresolvedVmfsVolumesCompletedEventHandler)(System.Delegate.Combine(resolveMultipleUnresolvedVmfsVolumesCompleted2, value));
                    // Subscribers racing on this event each end up in the list exactly once per
                    // add call.
                    resolveMultipleUnresolvedVmfsVolumesCompleted = System.Threading.Interlocked.CompareExchange(ref this.resolveMultipleUnresolvedVmfsVolumesCompleted, value2, resolveMultipleUnresolvedVmfsVolumesCompleted2);
                } while ((object)resolveMultipleUnresolvedVmfsVolumesCompleted != (object)resolveMultipleUnresolvedVmfsVolumesCompleted2);
            }
            // Removal here mirrors the add accessor and touches only this event's field.
            remove {
                ResolveMultipleUnresolvedVmfsVolumesCompletedEventHandler resolveMultipleUnresolvedVmfsVolumesCompleted = this.resolveMultipleUnresolvedVmfsVolumesCompleted;
                ResolveMultipleUnresolvedVmfsVolumesCompletedEventHandler resolveMultipleUnresolvedVmfsVolumesCompleted2;
                do {
                    resolveMultipleUnresolvedVmfsVolumesCompleted2 = resolveMultipleUnresolvedVmfsVolumesCompleted;
                    ResolveMultipleUnresolvedVmfsVolumesCompletedEventHandler value2 = (ResolveMultipleUnresolvedVmfsVolumesCompletedEventHandler)(System.Delegate.Remove(resolveMultipleUnresolvedVmfsVolumesCompleted2, value));
                    // An empty result is stored as null, restoring the no-subscriber state.
                    resolveMultipleUnresolvedVmfsVolumesCompleted = System.Threading.Interlocked.CompareExchange(ref this.resolveMultipleUnresolvedVmfsVolumesCompleted, value2, resolveMultipleUnresolvedVmfsVolumesCompleted2);
                } while ((object)resolveMultipleUnresolvedVmfsVolumesCompleted != (object)resolveMultipleUnresolvedVmfsVolumesCompleted2);
            }
        }
        
        /// <summary>
        /// UnmountForceMountedVmfsVolumeCompleted, the last event here, stores its handlers in
        /// unmountForceMountedVmfsVolumeCompleted.
        /// </summary>
        public event UnmountForceMountedVmfsVolumeCompletedEventHandler UnmountForceMountedVmfsVolumeCompleted {
            add {
                UnmountForceMountedVmfsVolumeCompletedEventHandler unmountForceMountedVmfsVolumeCompleted = this.unmountForceMountedVmfsVolumeCompleted;
                UnmountForceMountedVmfsVolumeCompletedEventHandler unmountForceMountedVmfsVolumeCompleted2;
                do {
                    unmountForceMountedVmfsVolumeCompleted2 = unmountForceMountedVmfsVolumeCompleted;
                    UnmountForceMountedVmfsVolumeCompletedEventHandler value2 = (UnmountForceMountedVmfsVolumeCompletedEventHandler)(System.Delegate.Combine(unmountForceMountedVmfsVolumeCompleted2, value));
                    // The same exchange rules hold here: the write happens only if the field is
                    // unchanged, and otherwise the loop retries.
                    unmountForceMountedVmfsVolumeCompleted = System.Threading.Interlocked.CompareExchange(ref this.unmountForceMountedVmfsVolumeCompleted, value2, unmountForceMountedVmfsVolumeCompleted2);
                } while ((object)unmountForceMountedVmfsVolumeCompleted != (object)unmountForceMountedVmfsVolumeCompleted2);
            }
            // Unsubscribing from this event follows the same remove cycle as every other event.
            remove {
                UnmountForceMountedVmfsVolumeCompletedEventHandler unmountForceMountedVmfsVolumeCompleted = this.unmountForceMountedVmfsVolumeCompleted;
                UnmountForceMountedVmfsVolumeCompletedEventHandler unmountForceMountedVmfsVolumeCompleted2;
                do {
                    unmountForceMountedVmfsVolumeCompleted2 = unmountForceMountedVmfsVolumeCompleted;
                    UnmountForceMountedVmfsVolumeCompletedEventHandler value2 = (UnmountForceMountedVmfsVolumeCompletedEventHandler)(System.Delegate.Remove(unmountForceMountedVmfsVolumeCompleted2, value));
                    // The final exchange either commits the reduced list or returns the newer one
                    // for another pass.
                    unmountForceMountedVmfsVolumeCompleted = System.Threading.Interlocked.CompareExchange(ref this.unmountForceMountedVmfsVolumeCompleted, value2, unmountForceMountedVmfsVolumeCompleted2);
                } while ((object)unmountForceMountedVmfsVolumeCompleted != (object)unmountForceMountedVmfsVolumeCompleted2);
            }
        }
    }
}
#pragma warning restore 1591
