/*
 * Provides subscription for a set of completion events on the VimService SOAP client, which
 * derives from SoapHttpClientProtocol. Each event has its own add and remove accessors that keep
 * its handlers as one immutable multicast delegate in a field of its own. Each accessor updates
 * that field with an Interlocked.CompareExchange retry loop instead of a lock. Adding builds a new
 * list with the handler appended, and removing builds a new list without it. Both repeat until no
 * other thread has changed the field between the read and the swap. No accessor touches another
 * event's field, and subscribing and unsubscribing need no particular call order.
 */
namespace Vim25Api {
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    
    public partial class VimService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <remarks/>
        public event QueryVirtualDiskGeometryCompletedEventHandler QueryVirtualDiskGeometryCompleted {
            // Runs for each += on QueryVirtualDiskGeometryCompleted. It never changes the current
            // delegate in place. It builds a new one and publishes it only if jw still holds what
            // was read, so two threads subscribing at once cannot overwrite each other's handler.
            add {
                // This first read of jw is not synchronised and may be stale by the time it is
                // used. That is harmless: the CompareExchange below detects a stale value, and the
                // loop retries with the fresh one it returns.
                QueryVirtualDiskGeometryCompletedEventHandler queryVirtualDiskGeometryCompletedEventHandler = this.jw;
                // Holds the value this attempt expects to find in jw. It is kept apart from the
                // first variable because that one is overwritten with whatever CompareExchange
                // reports.
                QueryVirtualDiskGeometryCompletedEventHandler queryVirtualDiskGeometryCompletedEventHandler0;
                do {
                    // Fixes the expected value for this attempt before the new list is built from
                    // it, so the list that is built and the value that is compared come from the
                    // same snapshot.
                    queryVirtualDiskGeometryCompletedEventHandler0 = queryVirtualDiskGeometryCompletedEventHandler;
                    // Delegate.Combine appends value after the current handlers and returns a new
                    // delegate, which is cast back because Combine is typed as Delegate. If jw is
                    // null, the result is value itself; if value is null, the current list comes
                    // back unchanged. CompareExchange writes the result only when jw still
                    // references the expected snapshot, and it always returns what jw held before,
                    // which the while test then checks.
                    queryVirtualDiskGeometryCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.jw, ((QueryVirtualDiskGeometryCompletedEventHandler)(System.Delegate.Combine(queryVirtualDiskGeometryCompletedEventHandler0, value))), queryVirtualDiskGeometryCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(queryVirtualDiskGeometryCompletedEventHandler, queryVirtualDiskGeometryCompletedEventHandler0) == false));
            }
            // Runs for each -= on QueryVirtualDiskGeometryCompleted. It uses the same read, build
            // and swap retry as add, but builds the replacement with Delegate.Remove.
            remove {
                // Starting snapshot for the removal. If another thread changes jw first, the loop
                // picks up the newer list and removes from that instead.
                QueryVirtualDiskGeometryCompletedEventHandler queryVirtualDiskGeometryCompletedEventHandler = this.jw;
                QueryVirtualDiskGeometryCompletedEventHandler queryVirtualDiskGeometryCompletedEventHandler0;
                do {
                    queryVirtualDiskGeometryCompletedEventHandler0 = queryVirtualDiskGeometryCompletedEventHandler;
                    // Delegate.Remove takes out the last occurrence of value's invocation list, so
                    // removing A from [A, B, A] leaves [A, B]. If value is not subscribed, or is
                    // null, the same instance comes back; the swap rewrites jw with what it
                    // already held, and the loop ends after one pass. Removing the only handler
                    // yields null, which leaves the event with no subscribers.
                    queryVirtualDiskGeometryCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.jw, ((QueryVirtualDiskGeometryCompletedEventHandler)(System.Delegate.Remove(queryVirtualDiskGeometryCompletedEventHandler0, value))), queryVirtualDiskGeometryCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(queryVirtualDiskGeometryCompletedEventHandler, queryVirtualDiskGeometryCompletedEventHandler0) == false));
            }
        }
        
        /// <remarks/>
        public event RefreshStorageInfoCompletedEventHandler RefreshStorageInfoCompleted {
            // Subscription for RefreshStorageInfoCompleted, backed by jx. It is independent of
            // every other event's field, so contention on this event never forces retries on the
            // others.
            add {
                // Race example: jx holds [A], and threads 1 and 2 both read [A] here. Thread 1
                // swaps in [A, B]. Thread 2's CompareExchange then finds [A, B] rather than [A],
                // writes nothing and returns [A, B]. The loop repeats, and thread 2 stores [A, B,
                // C], so neither handler is lost.
                RefreshStorageInfoCompletedEventHandler refreshStorageInfoCompletedEventHandler = this.jx;
                RefreshStorageInfoCompletedEventHandler refreshStorageInfoCompletedEventHandler0;
                do {
                    refreshStorageInfoCompletedEventHandler0 = refreshStorageInfoCompletedEventHandler;
                    // The while test checks success by reference because CompareExchange compares
                    // references. The delegate == operator compares invocation lists instead, so
                    // it could treat a different but equal list as a match and leave the loop
                    // without any write having happened.
                    refreshStorageInfoCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.jx, ((RefreshStorageInfoCompletedEventHandler)(System.Delegate.Combine(refreshStorageInfoCompletedEventHandler0, value))), refreshStorageInfoCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(refreshStorageInfoCompletedEventHandler, refreshStorageInfoCompletedEventHandler0) == false));
            }
            // Unsubscribe path for jx. Delegates are immutable, so any code that has already
            // copied the old list keeps invoking it unchanged while this builds a shorter one.
            remove {
                // Seeds the first removal attempt; a later attempt starts from the value
                // CompareExchange returns rather than from a second read of jx.
                RefreshStorageInfoCompletedEventHandler refreshStorageInfoCompletedEventHandler = this.jx;
                RefreshStorageInfoCompletedEventHandler refreshStorageInfoCompletedEventHandler0;
                do {
                    refreshStorageInfoCompletedEventHandler0 = refreshStorageInfoCompletedEventHandler;
                    // Duplicate subscriptions stay as separate entries. After H is added twice,
                    // one -= here removes only the later entry, and H still runs once per raise.
                    refreshStorageInfoCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.jx, ((RefreshStorageInfoCompletedEventHandler)(System.Delegate.Remove(refreshStorageInfoCompletedEventHandler0, value))), refreshStorageInfoCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(refreshStorageInfoCompletedEventHandler, refreshStorageInfoCompletedEventHandler0) == false));
            }
        }
        
        /// <remarks/>
        public event CreateSnapshot_TaskCompletedEventHandler CreateSnapshot_TaskCompleted {
            // Handlers added to CreateSnapshot_TaskCompleted run in subscription order, because
            // Combine places each new handler after those already in jy.
            add {
                // Current handler list for jy, which is null while nothing is subscribed; Combine
                // accepts that null and returns the new handler alone.
                CreateSnapshot_TaskCompletedEventHandler createSnapshot_TaskCompletedEventHandler = this.jy;
                CreateSnapshot_TaskCompletedEventHandler createSnapshot_TaskCompletedEventHandler0;
                do {
                    createSnapshot_TaskCompletedEventHandler0 = createSnapshot_TaskCompletedEventHandler;
                    // Under heavy contention a subscriber may repeat this line several times. Each
                    // failed attempt discards the delegate it just combined and builds another
                    // from the value CompareExchange returned.
                    createSnapshot_TaskCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.jy, ((CreateSnapshot_TaskCompletedEventHandler)(System.Delegate.Combine(createSnapshot_TaskCompletedEventHandler0, value))), createSnapshot_TaskCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(createSnapshot_TaskCompletedEventHandler, createSnapshot_TaskCompletedEventHandler0) == false));
            }
            // Unsubscribe for CreateSnapshot_TaskCompleted. Like add, it blocks no other thread,
            // so a caller can run it from inside another handler without waiting on a lock.
            remove {
                CreateSnapshot_TaskCompletedEventHandler createSnapshot_TaskCompletedEventHandler = this.jy;
                CreateSnapshot_TaskCompletedEventHandler createSnapshot_TaskCompletedEventHandler0;
                do {
                    createSnapshot_TaskCompletedEventHandler0 = createSnapshot_TaskCompletedEventHandler;
                    // Removing a handler from the middle keeps the order of the rest: [A, B, C]
                    // minus B becomes [A, C], a new delegate stored in jy only if jy still holds
                    // [A, B, C].
                    createSnapshot_TaskCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.jy, ((CreateSnapshot_TaskCompletedEventHandler)(System.Delegate.Remove(createSnapshot_TaskCompletedEventHandler0, value))), createSnapshot_TaskCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(createSnapshot_TaskCompletedEventHandler, createSnapshot_TaskCompletedEventHandler0) == false));
            }
        }
        
        /// <remarks/>
        public event RevertToCurrentSnapshot_TaskCompletedEventHandler RevertToCurrentSnapshot_TaskCompleted {
            // Same lock-free subscribe loop, applied to RevertToCurrentSnapshot_TaskCompleted and
            // the jz field.
            add {
                // Snapshot of jz; a null here simply means no handlers yet.
                RevertToCurrentSnapshot_TaskCompletedEventHandler revertToCurrentSnapshot_TaskCompletedEventHandler = this.jz;
                RevertToCurrentSnapshot_TaskCompletedEventHandler revertToCurrentSnapshot_TaskCompletedEventHandler0;
                do {
                    revertToCurrentSnapshot_TaskCompletedEventHandler0 = revertToCurrentSnapshot_TaskCompletedEventHandler;
                    // Success is detected when CompareExchange hands back exactly the snapshot
                    // held in the second variable; any other reference means jz moved and the
                    // attempt is repeated.
                    revertToCurrentSnapshot_TaskCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.jz, ((RevertToCurrentSnapshot_TaskCompletedEventHandler)(System.Delegate.Combine(revertToCurrentSnapshot_TaskCompletedEventHandler0, value))), revertToCurrentSnapshot_TaskCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(revertToCurrentSnapshot_TaskCompletedEventHandler, revertToCurrentSnapshot_TaskCompletedEventHandler0) == false));
            }
            // Unsubscribe for RevertToCurrentSnapshot_TaskCompleted, built from the current
            // contents of jz rather than from any list the caller holds.
            remove {
                RevertToCurrentSnapshot_TaskCompletedEventHandler revertToCurrentSnapshot_TaskCompletedEventHandler = this.jz;
                RevertToCurrentSnapshot_TaskCompletedEventHandler revertToCurrentSnapshot_TaskCompletedEventHandler0;
                do {
                    revertToCurrentSnapshot_TaskCompletedEventHandler0 = revertToCurrentSnapshot_TaskCompletedEventHandler;
                    // When value is a multicast delegate, Remove looks for its whole invocation
                    // list as a contiguous run. For example, removing [B, C] from [A, B, C] gives
                    // [A], but removing [C, B] leaves the list as it was.
                    revertToCurrentSnapshot_TaskCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.jz, ((RevertToCurrentSnapshot_TaskCompletedEventHandler)(System.Delegate.Remove(revertToCurrentSnapshot_TaskCompletedEventHandler0, value))), revertToCurrentSnapshot_TaskCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(revertToCurrentSnapshot_TaskCompletedEventHandler, revertToCurrentSnapshot_TaskCompletedEventHandler0) == false));
            }
        }
        
        /// <remarks/>
        public event RemoveAllSnapshots_TaskCompletedEventHandler RemoveAllSnapshots_TaskCompleted {
            // Subscribe accessor for RemoveAllSnapshots_TaskCompleted, stored in ka. Each
            // subscriber's handler is appended once per +=, with no check for duplicates.
            add {
                RemoveAllSnapshots_TaskCompletedEventHandler removeAllSnapshots_TaskCompletedEventHandler = this.ka;
                RemoveAllSnapshots_TaskCompletedEventHandler removeAllSnapshots_TaskCompletedEventHandler0;
                do {
                    removeAllSnapshots_TaskCompletedEventHandler0 = removeAllSnapshots_TaskCompletedEventHandler;
                    // Builds the candidate list and tries to publish it in one step. A false while
                    // test means this exact candidate is now in ka and visible to every later
                    // reader of the field.
                    removeAllSnapshots_TaskCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.ka, ((RemoveAllSnapshots_TaskCompletedEventHandler)(System.Delegate.Combine(removeAllSnapshots_TaskCompletedEventHandler0, value))), removeAllSnapshots_TaskCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(removeAllSnapshots_TaskCompletedEventHandler, removeAllSnapshots_TaskCompletedEventHandler0) == false));
            }
            // Unsubscribe for ka. Passing a handler that was never added is allowed and leaves ka
            // holding the same instance.
            remove {
                RemoveAllSnapshots_TaskCompletedEventHandler removeAllSnapshots_TaskCompletedEventHandler = this.ka;
                RemoveAllSnapshots_TaskCompletedEventHandler removeAllSnapshots_TaskCompletedEventHandler0;
                do {
                    removeAllSnapshots_TaskCompletedEventHandler0 = removeAllSnapshots_TaskCompletedEventHandler;
                    // If two threads remove the same single handler at once, one swap succeeds.
                    // The other retries, finds the handler gone, gets the same list back from
                    // Remove, and ends without changing anything.
                    removeAllSnapshots_TaskCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.ka, ((RemoveAllSnapshots_TaskCompletedEventHandler)(System.Delegate.Remove(removeAllSnapshots_TaskCompletedEventHandler0, value))), removeAllSnapshots_TaskCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(removeAllSnapshots_TaskCompletedEventHandler, removeAllSnapshots_TaskCompletedEventHandler0) == false));
            }
        }
        
        /// <remarks/>
        public event ConsolidateVMDisks_TaskCompletedEventHandler ConsolidateVMDisks_TaskCompleted {
            // Subscription for ConsolidateVMDisks_TaskCompleted through kb. The compare-and-swap
            // replaces a lock, so no thread waits here; it only retries.
            add {
                // Reads kb once up front; later retries reuse the value returned by
                // CompareExchange instead of reading the field again.
                ConsolidateVMDisks_TaskCompletedEventHandler consolidateVMDisks_TaskCompletedEventHandler = this.kb;
                ConsolidateVMDisks_TaskCompletedEventHandler consolidateVMDisks_TaskCompletedEventHandler0;
                do {
                    consolidateVMDisks_TaskCompletedEventHandler0 = consolidateVMDisks_TaskCompletedEventHandler;
                    // Combine with a multicast value appends its entire list, so adding [B, C] to
                    // [A] gives [A, B, C].
                    consolidateVMDisks_TaskCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.kb, ((ConsolidateVMDisks_TaskCompletedEventHandler)(System.Delegate.Combine(consolidateVMDisks_TaskCompletedEventHandler0, value))), consolidateVMDisks_TaskCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(consolidateVMDisks_TaskCompletedEventHandler, consolidateVMDisks_TaskCompletedEventHandler0) == false));
            }
            // Removal for kb, mirroring the add loop so that a removal and a concurrent addition
            // cannot lose each other's change.
            remove {
                ConsolidateVMDisks_TaskCompletedEventHandler consolidateVMDisks_TaskCompletedEventHandler = this.kb;
                ConsolidateVMDisks_TaskCompletedEventHandler consolidateVMDisks_TaskCompletedEventHandler0;
                do {
                    consolidateVMDisks_TaskCompletedEventHandler0 = consolidateVMDisks_TaskCompletedEventHandler;
                    // Example: kb holds [A, B]. One thread removes A while another adds C. If the
                    // removal swaps first, the adder's CompareExchange fails, it retries on [B]
                    // and stores [B, C], and the reverse order ends in [B, C] too.
                    consolidateVMDisks_TaskCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.kb, ((ConsolidateVMDisks_TaskCompletedEventHandler)(System.Delegate.Remove(consolidateVMDisks_TaskCompletedEventHandler0, value))), consolidateVMDisks_TaskCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(consolidateVMDisks_TaskCompletedEventHandler, consolidateVMDisks_TaskCompletedEventHandler0) == false));
            }
        }
        
        /// <remarks/>
        public event EstimateStorageForConsolidateSnapshots_TaskCompletedEventHandler EstimateStorageForConsolidateSnapshots_TaskCompleted {
            // Subscribe accessor for EstimateStorageForConsolidateSnapshots_TaskCompleted, kept in
            // kc.
            add {
                // Initial read of kc before the retry loop begins.
                EstimateStorageForConsolidateSnapshots_TaskCompletedEventHandler estimateStorageForConsolidateSnapshots_TaskCompletedEventHandler = this.kc;
                EstimateStorageForConsolidateSnapshots_TaskCompletedEventHandler estimateStorageForConsolidateSnapshots_TaskCompletedEventHandler0;
                do {
                    estimateStorageForConsolidateSnapshots_TaskCompletedEventHandler0 = estimateStorageForConsolidateSnapshots_TaskCompletedEventHandler;
                    // The cast cannot fail, because both operands are of this event's handler type
                    // and Combine returns a delegate of that same type.
                    estimateStorageForConsolidateSnapshots_TaskCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.kc, ((EstimateStorageForConsolidateSnapshots_TaskCompletedEventHandler)(System.Delegate.Combine(estimateStorageForConsolidateSnapshots_TaskCompletedEventHandler0, value))), estimateStorageForConsolidateSnapshots_TaskCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(estimateStorageForConsolidateSnapshots_TaskCompletedEventHandler, estimateStorageForConsolidateSnapshots_TaskCompletedEventHandler0) == false));
            }
            // Unsubscribe accessor for kc, using the same retry-until-unchanged rule as the add
            // accessor above it.
            remove {
                EstimateStorageForConsolidateSnapshots_TaskCompletedEventHandler estimateStorageForConsolidateSnapshots_TaskCompletedEventHandler = this.kc;
                EstimateStorageForConsolidateSnapshots_TaskCompletedEventHandler estimateStorageForConsolidateSnapshots_TaskCompletedEventHandler0;
                do {
                    estimateStorageForConsolidateSnapshots_TaskCompletedEventHandler0 = estimateStorageForConsolidateSnapshots_TaskCompletedEventHandler;
                    // A null result from Remove is stored like any other value, and the next +=
                    // starts again from that null.
                    estimateStorageForConsolidateSnapshots_TaskCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.kc, ((EstimateStorageForConsolidateSnapshots_TaskCompletedEventHandler)(System.Delegate.Remove(estimateStorageForConsolidateSnapshots_TaskCompletedEventHandler0, value))), estimateStorageForConsolidateSnapshots_TaskCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(estimateStorageForConsolidateSnapshots_TaskCompletedEventHandler, estimateStorageForConsolidateSnapshots_TaskCompletedEventHandler0) == false));
            }
        }
        
        /// <remarks/>
        public event ReconfigVM_TaskCompletedEventHandler ReconfigVM_TaskCompleted {
            // Subscription for ReconfigVM_TaskCompleted, held in kd. Every handler added here is
            // kept until a matching -= removes it.
            add {
                // Snapshot of kd; if it is already out of date, the CompareExchange below catches
                // this.
                ReconfigVM_TaskCompletedEventHandler reconfigVM_TaskCompletedEventHandler = this.kd;
                ReconfigVM_TaskCompletedEventHandler reconfigVM_TaskCompletedEventHandler0;
                do {
                    reconfigVM_TaskCompletedEventHandler0 = reconfigVM_TaskCompletedEventHandler;
                    // Only one swap wins when several threads race. The losers each receive the
                    // winner's list and rebuild from it, so the final list in kd contains every
                    // handler that was added.
                    reconfigVM_TaskCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.kd, ((ReconfigVM_TaskCompletedEventHandler)(System.Delegate.Combine(reconfigVM_TaskCompletedEventHandler0, value))), reconfigVM_TaskCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(reconfigVM_TaskCompletedEventHandler, reconfigVM_TaskCompletedEventHandler0) == false));
            }
            // Removal from kd. It compares the handler by delegate equality, meaning the same
            // target and method, not by reference, so an equal delegate instance created
            // separately still matches.
            remove {
                ReconfigVM_TaskCompletedEventHandler reconfigVM_TaskCompletedEventHandler = this.kd;
                ReconfigVM_TaskCompletedEventHandler reconfigVM_TaskCompletedEventHandler0;
                do {
                    reconfigVM_TaskCompletedEventHandler0 = reconfigVM_TaskCompletedEventHandler;
                    // The loop ends once jw-style reference equality shows the swap on kd took
                    // effect, or that the list was already without the handler.
                    reconfigVM_TaskCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.kd, ((ReconfigVM_TaskCompletedEventHandler)(System.Delegate.Remove(reconfigVM_TaskCompletedEventHandler0, value))), reconfigVM_TaskCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(reconfigVM_TaskCompletedEventHandler, reconfigVM_TaskCompletedEventHandler0) == false));
            }
        }
        
        /// <remarks/>
        public event UpgradeVM_TaskCompletedEventHandler UpgradeVM_TaskCompleted {
            // Subscribe accessor for UpgradeVM_TaskCompleted, stored in ke.
            add {
                // Starting value for the first combine attempt on ke.
                UpgradeVM_TaskCompletedEventHandler upgradeVM_TaskCompletedEventHandler = this.ke;
                UpgradeVM_TaskCompletedEventHandler upgradeVM_TaskCompletedEventHandler0;
                do {
                    upgradeVM_TaskCompletedEventHandler0 = upgradeVM_TaskCompletedEventHandler;
                    // Each attempt allocates a new combined delegate; a failed attempt simply
                    // drops it, and nothing already in ke is changed.
                    upgradeVM_TaskCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.ke, ((UpgradeVM_TaskCompletedEventHandler)(System.Delegate.Combine(upgradeVM_TaskCompletedEventHandler0, value))), upgradeVM_TaskCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(upgradeVM_TaskCompletedEventHandler, upgradeVM_TaskCompletedEventHandler0) == false));
            }
            // Unsubscribe accessor for ke, built on the same read, build and swap loop.
            remove {
                UpgradeVM_TaskCompletedEventHandler upgradeVM_TaskCompletedEventHandler = this.ke;
                UpgradeVM_TaskCompletedEventHandler upgradeVM_TaskCompletedEventHandler0;
                do {
                    upgradeVM_TaskCompletedEventHandler0 = upgradeVM_TaskCompletedEventHandler;
                    // Example: ke holds [A, B, A], and -= A yields [A, B]. A second -= A yields
                    // [B], and a third leaves [B] unchanged, with one pass of the loop.
                    upgradeVM_TaskCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.ke, ((UpgradeVM_TaskCompletedEventHandler)(System.Delegate.Remove(upgradeVM_TaskCompletedEventHandler0, value))), upgradeVM_TaskCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(upgradeVM_TaskCompletedEventHandler, upgradeVM_TaskCompletedEventHandler0) == false));
            }
        }
        
        /// <remarks/>
        public event ExtractOvfEnvironmentCompletedEventHandler ExtractOvfEnvironmentCompleted {
            // Subscription for ExtractOvfEnvironmentCompleted through kf, on the same pattern as
            // the other events in this class.
            add {
                // Current handlers in kf; a null here simply means none yet.
                ExtractOvfEnvironmentCompletedEventHandler extractOvfEnvironmentCompletedEventHandler = this.kf;
                ExtractOvfEnvironmentCompletedEventHandler extractOvfEnvironmentCompletedEventHandler0;
                do {
                    extractOvfEnvironmentCompletedEventHandler0 = extractOvfEnvironmentCompletedEventHandler;
                    // Passing a null handler to += makes Combine return the current list
                    // unchanged, so kf keeps the same reference and the loop exits after one pass.
                    extractOvfEnvironmentCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.kf, ((ExtractOvfEnvironmentCompletedEventHandler)(System.Delegate.Combine(extractOvfEnvironmentCompletedEventHandler0, value))), extractOvfEnvironmentCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(extractOvfEnvironmentCompletedEventHandler, extractOvfEnvironmentCompletedEventHandler0) == false));
            }
            // Unsubscribe for kf.
            remove {
                ExtractOvfEnvironmentCompletedEventHandler extractOvfEnvironmentCompletedEventHandler = this.kf;
                ExtractOvfEnvironmentCompletedEventHandler extractOvfEnvironmentCompletedEventHandler0;
                do {
                    extractOvfEnvironmentCompletedEventHandler0 = extractOvfEnvironmentCompletedEventHandler;
                    // Remove never changes the delegate stored in kf; it returns a new one or the
                    // same instance, and the swap publishes whichever comes back.
                    extractOvfEnvironmentCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.kf, ((ExtractOvfEnvironmentCompletedEventHandler)(System.Delegate.Remove(extractOvfEnvironmentCompletedEventHandler0, value))), extractOvfEnvironmentCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(extractOvfEnvironmentCompletedEventHandler, extractOvfEnvironmentCompletedEventHandler0) == false));
            }
        }
        
        /// <remarks/>
        public event PowerOnVM_TaskCompletedEventHandler PowerOnVM_TaskCompleted {
            // Subscribe accessor for PowerOnVM_TaskCompleted, whose handlers live in kg.
            add {
                // Read of kg that seeds the loop.
                PowerOnVM_TaskCompletedEventHandler powerOnVM_TaskCompletedEventHandler = this.kg;
                PowerOnVM_TaskCompletedEventHandler powerOnVM_TaskCompletedEventHandler0;
                do {
                    powerOnVM_TaskCompletedEventHandler0 = powerOnVM_TaskCompletedEventHandler;
                    // When CompareExchange returns a reference other than the snapshot, that
                    // reference becomes the next snapshot through the assignment to the first
                    // variable and the copy at the top of the loop.
                    powerOnVM_TaskCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.kg, ((PowerOnVM_TaskCompletedEventHandler)(System.Delegate.Combine(powerOnVM_TaskCompletedEventHandler0, value))), powerOnVM_TaskCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(powerOnVM_TaskCompletedEventHandler, powerOnVM_TaskCompletedEventHandler0) == false));
            }
            // Unsubscribe accessor for kg.
            remove {
                PowerOnVM_TaskCompletedEventHandler powerOnVM_TaskCompletedEventHandler = this.kg;
                PowerOnVM_TaskCompletedEventHandler powerOnVM_TaskCompletedEventHandler0;
                do {
                    powerOnVM_TaskCompletedEventHandler0 = powerOnVM_TaskCompletedEventHandler;
                    // If the handler has already been removed by another thread, Remove returns
                    // the current list as is, and the loop ends without another change.
                    powerOnVM_TaskCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.kg, ((PowerOnVM_TaskCompletedEventHandler)(System.Delegate.Remove(powerOnVM_TaskCompletedEventHandler0, value))), powerOnVM_TaskCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(powerOnVM_TaskCompletedEventHandler, powerOnVM_TaskCompletedEventHandler0) == false));
            }
        }
        
        /// <remarks/>
        public event PowerOffVM_TaskCompletedEventHandler PowerOffVM_TaskCompleted {
            // Subscription for PowerOffVM_TaskCompleted, stored in kh and updated without a lock.
            add {
                // Snapshot of kh used for the first attempt.
                PowerOffVM_TaskCompletedEventHandler powerOffVM_TaskCompletedEventHandler = this.kh;
                PowerOffVM_TaskCompletedEventHandler powerOffVM_TaskCompletedEventHandler0;
                do {
                    powerOffVM_TaskCompletedEventHandler0 = powerOffVM_TaskCompletedEventHandler;
                    // Appends value to the handlers read from kh and publishes the result only if
                    // kh has not changed since, retrying otherwise.
                    powerOffVM_TaskCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.kh, ((PowerOffVM_TaskCompletedEventHandler)(System.Delegate.Combine(powerOffVM_TaskCompletedEventHandler0, value))), powerOffVM_TaskCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(powerOffVM_TaskCompletedEventHandler, powerOffVM_TaskCompletedEventHandler0) == false));
            }
            // Unsubscribe for kh; removal and addition on this event can interleave freely from
            // different threads.
            remove {
                PowerOffVM_TaskCompletedEventHandler powerOffVM_TaskCompletedEventHandler = this.kh;
                PowerOffVM_TaskCompletedEventHandler powerOffVM_TaskCompletedEventHandler0;
                do {
                    powerOffVM_TaskCompletedEventHandler0 = powerOffVM_TaskCompletedEventHandler;
                    // Order among the remaining handlers is preserved: [A, B, C, D] minus C gives
                    // [A, B, D].
                    powerOffVM_TaskCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.kh, ((PowerOffVM_TaskCompletedEventHandler)(System.Delegate.Remove(powerOffVM_TaskCompletedEventHandler0, value))), powerOffVM_TaskCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(powerOffVM_TaskCompletedEventHandler, powerOffVM_TaskCompletedEventHandler0) == false));
            }
        }
        
        /// <remarks/>
        public event SuspendVM_TaskCompletedEventHandler SuspendVM_TaskCompleted {
            // Subscribe accessor for SuspendVM_TaskCompleted, backed by ki.
            add {
                // Initial snapshot of ki.
                SuspendVM_TaskCompletedEventHandler suspendVM_TaskCompletedEventHandler = this.ki;
                SuspendVM_TaskCompletedEventHandler suspendVM_TaskCompletedEventHandler0;
                do {
                    suspendVM_TaskCompletedEventHandler0 = suspendVM_TaskCompletedEventHandler;
                    // The swap is all or nothing: ki holds either the old list or the full new
                    // one, never a half-built list.
                    suspendVM_TaskCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.ki, ((SuspendVM_TaskCompletedEventHandler)(System.Delegate.Combine(suspendVM_TaskCompletedEventHandler0, value))), suspendVM_TaskCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(suspendVM_TaskCompletedEventHandler, suspendVM_TaskCompletedEventHandler0) == false));
            }
            // Unsubscribe accessor for ki.
            remove {
                SuspendVM_TaskCompletedEventHandler suspendVM_TaskCompletedEventHandler = this.ki;
                SuspendVM_TaskCompletedEventHandler suspendVM_TaskCompletedEventHandler0;
                do {
                    suspendVM_TaskCompletedEventHandler0 = suspendVM_TaskCompletedEventHandler;
                    // Removing a handler that appears once and was added first, [A, B] minus A,
                    // gives [B], with B keeping its place as the first handler to run.
                    suspendVM_TaskCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.ki, ((SuspendVM_TaskCompletedEventHandler)(System.Delegate.Remove(suspendVM_TaskCompletedEventHandler0, value))), suspendVM_TaskCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(suspendVM_TaskCompletedEventHandler, suspendVM_TaskCompletedEventHandler0) == false));
            }
        }
        
        /// <remarks/>
        public event ResetVM_TaskCompletedEventHandler ResetVM_TaskCompleted {
            // Subscription for ResetVM_TaskCompleted through kj.
            add {
                // Read of kj that the first attempt compares against.
                ResetVM_TaskCompletedEventHandler resetVM_TaskCompletedEventHandler = this.kj;
                ResetVM_TaskCompletedEventHandler resetVM_TaskCompletedEventHandler0;
                do {
                    resetVM_TaskCompletedEventHandler0 = resetVM_TaskCompletedEventHandler;
                    // Attempts repeat only while other threads keep changing kj, so a subscriber
                    // with no competition finishes in one pass.
                    resetVM_TaskCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.kj, ((ResetVM_TaskCompletedEventHandler)(System.Delegate.Combine(resetVM_TaskCompletedEventHandler0, value))), resetVM_TaskCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(resetVM_TaskCompletedEventHandler, resetVM_TaskCompletedEventHandler0) == false));
            }
            // Unsubscribe for kj.
            remove {
                ResetVM_TaskCompletedEventHandler resetVM_TaskCompletedEventHandler = this.kj;
                ResetVM_TaskCompletedEventHandler resetVM_TaskCompletedEventHandler0;
                do {
                    resetVM_TaskCompletedEventHandler0 = resetVM_TaskCompletedEventHandler;
                    // Single-handler case: kj holds [A]; -= A yields null, the swap stores null,
                    // and the event has no subscribers until the next +=.
                    resetVM_TaskCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.kj, ((ResetVM_TaskCompletedEventHandler)(System.Delegate.Remove(resetVM_TaskCompletedEventHandler0, value))), resetVM_TaskCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(resetVM_TaskCompletedEventHandler, resetVM_TaskCompletedEventHandler0) == false));
            }
        }
        
        /// <remarks/>
        public event ShutdownGuestCompletedEventHandler ShutdownGuestCompleted {
            // Subscribe accessor for ShutdownGuestCompleted, kept in kk.
            add {
                // Snapshot of kk before combining.
                ShutdownGuestCompletedEventHandler shutdownGuestCompletedEventHandler = this.kk;
                ShutdownGuestCompletedEventHandler shutdownGuestCompletedEventHandler0;
                do {
                    shutdownGuestCompletedEventHandler0 = shutdownGuestCompletedEventHandler;
                    // Combine leaves the delegate it was given untouched, so the snapshot still
                    // describes exactly what kk held when it was read.
                    shutdownGuestCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.kk, ((ShutdownGuestCompletedEventHandler)(System.Delegate.Combine(shutdownGuestCompletedEventHandler0, value))), shutdownGuestCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(shutdownGuestCompletedEventHandler, shutdownGuestCompletedEventHandler0) == false));
            }
            // Unsubscribe accessor for kk.
            remove {
                ShutdownGuestCompletedEventHandler shutdownGuestCompletedEventHandler = this.kk;
                ShutdownGuestCompletedEventHandler shutdownGuestCompletedEventHandler0;
                do {
                    shutdownGuestCompletedEventHandler0 = shutdownGuestCompletedEventHandler;
                    // Remove matches from the end of the list, so with [H, X, H] a single -= H
                    // drops the final H and leaves [H, X].
                    shutdownGuestCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.kk, ((ShutdownGuestCompletedEventHandler)(System.Delegate.Remove(shutdownGuestCompletedEventHandler0, value))), shutdownGuestCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(shutdownGuestCompletedEventHandler, shutdownGuestCompletedEventHandler0) == false));
            }
        }
        
        /// <remarks/>
        public event RebootGuestCompletedEventHandler RebootGuestCompleted {
            // Subscription for RebootGuestCompleted through kl; concurrent += calls each land
            // exactly once.
            add {
                // First read of kl.
                RebootGuestCompletedEventHandler rebootGuestCompletedEventHandler = this.kl;
                RebootGuestCompletedEventHandler rebootGuestCompletedEventHandler0;
                do {
                    rebootGuestCompletedEventHandler0 = rebootGuestCompletedEventHandler;
                    // Example: kl holds null and value is A. Combine returns A, CompareExchange
                    // finds null as expected, stores A and returns null, and the while test sees
                    // the match and stops.
                    rebootGuestCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.kl, ((RebootGuestCompletedEventHandler)(System.Delegate.Combine(rebootGuestCompletedEventHandler0, value))), rebootGuestCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(rebootGuestCompletedEventHandler, rebootGuestCompletedEventHandler0) == false));
            }
            // Unsubscribe for kl.
            remove {
                RebootGuestCompletedEventHandler rebootGuestCompletedEventHandler = this.kl;
                RebootGuestCompletedEventHandler rebootGuestCompletedEventHandler0;
                do {
                    rebootGuestCompletedEventHandler0 = rebootGuestCompletedEventHandler;
                    // With kl holding null, Remove returns null, the swap stores null over null,
                    // and the loop ends at once.
                    rebootGuestCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.kl, ((RebootGuestCompletedEventHandler)(System.Delegate.Remove(rebootGuestCompletedEventHandler0, value))), rebootGuestCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(rebootGuestCompletedEventHandler, rebootGuestCompletedEventHandler0) == false));
            }
        }
        
        /// <remarks/>
        public event StandbyGuestCompletedEventHandler StandbyGuestCompleted {
            // Subscribe accessor for StandbyGuestCompleted, using km.
            add {
                // Snapshot of km.
                StandbyGuestCompletedEventHandler standbyGuestCompletedEventHandler = this.km;
                StandbyGuestCompletedEventHandler standbyGuestCompletedEventHandler0;
                do {
                    standbyGuestCompletedEventHandler0 = standbyGuestCompletedEventHandler;
                    // The second variable keeps the value being compared; the first receives the
                    // value that was actually in km, and the pair decides whether the loop runs
                    // again.
                    standbyGuestCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.km, ((StandbyGuestCompletedEventHandler)(System.Delegate.Combine(standbyGuestCompletedEventHandler0, value))), standbyGuestCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(standbyGuestCompletedEventHandler, standbyGuestCompletedEventHandler0) == false));
            }
            // Unsubscribe accessor for km.
            remove {
                StandbyGuestCompletedEventHandler standbyGuestCompletedEventHandler = this.km;
                StandbyGuestCompletedEventHandler standbyGuestCompletedEventHandler0;
                do {
                    standbyGuestCompletedEventHandler0 = standbyGuestCompletedEventHandler;
                    // A failed swap here means km changed meanwhile; the next pass removes the
                    // handler from the newer list, so a handler that another thread has just added
                    // again stays subscribed.
                    standbyGuestCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.km, ((StandbyGuestCompletedEventHandler)(System.Delegate.Remove(standbyGuestCompletedEventHandler0, value))), standbyGuestCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(standbyGuestCompletedEventHandler, standbyGuestCompletedEventHandler0) == false));
            }
        }
        
        /// <remarks/>
        public event AnswerVMCompletedEventHandler AnswerVMCompleted {
            // Subscription for AnswerVMCompleted in kn.
            add {
                // Initial read of kn.
                AnswerVMCompletedEventHandler answerVMCompletedEventHandler = this.kn;
                AnswerVMCompletedEventHandler answerVMCompletedEventHandler0;
                do {
                    answerVMCompletedEventHandler0 = answerVMCompletedEventHandler;
                    // Handlers added concurrently end up in whichever order their swaps succeeded,
                    // which need not be the order in which the += calls began.
                    answerVMCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.kn, ((AnswerVMCompletedEventHandler)(System.Delegate.Combine(answerVMCompletedEventHandler0, value))), answerVMCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(answerVMCompletedEventHandler, answerVMCompletedEventHandler0) == false));
            }
            // Unsubscribe for kn.
            remove {
                AnswerVMCompletedEventHandler answerVMCompletedEventHandler = this.kn;
                AnswerVMCompletedEventHandler answerVMCompletedEventHandler0;
                do {
                    answerVMCompletedEventHandler0 = answerVMCompletedEventHandler;
                    // Removal is by value equality of delegates, so a new delegate for the same
                    // instance method and target removes an earlier subscription made with a
                    // different delegate object.
                    answerVMCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.kn, ((AnswerVMCompletedEventHandler)(System.Delegate.Remove(answerVMCompletedEventHandler0, value))), answerVMCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(answerVMCompletedEventHandler, answerVMCompletedEventHandler0) == false));
            }
        }
        
        /// <remarks/>
        public event CustomizeVM_TaskCompletedEventHandler CustomizeVM_TaskCompleted {
            // Subscribe accessor for CustomizeVM_TaskCompleted, stored in ko.
            add {
                // Snapshot of ko for the first attempt.
                CustomizeVM_TaskCompletedEventHandler customizeVM_TaskCompletedEventHandler = this.ko;
                CustomizeVM_TaskCompletedEventHandler customizeVM_TaskCompletedEventHandler0;
                do {
                    customizeVM_TaskCompletedEventHandler0 = customizeVM_TaskCompletedEventHandler;
                    // Combines the snapshot with value and tries to publish it in ko, retrying
                    // from CompareExchange's returned value if another subscriber got there first.
                    customizeVM_TaskCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.ko, ((CustomizeVM_TaskCompletedEventHandler)(System.Delegate.Combine(customizeVM_TaskCompletedEventHandler0, value))), customizeVM_TaskCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(customizeVM_TaskCompletedEventHandler, customizeVM_TaskCompletedEventHandler0) == false));
            }
            // Unsubscribe accessor for ko.
            remove {
                CustomizeVM_TaskCompletedEventHandler customizeVM_TaskCompletedEventHandler = this.ko;
                CustomizeVM_TaskCompletedEventHandler customizeVM_TaskCompletedEventHandler0;
                do {
                    customizeVM_TaskCompletedEventHandler0 = customizeVM_TaskCompletedEventHandler;
                    // Removes value from the latest list held in ko; if ko changed since the
                    // snapshot, the attempt is discarded and repeated on the newer list.
                    customizeVM_TaskCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.ko, ((CustomizeVM_TaskCompletedEventHandler)(System.Delegate.Remove(customizeVM_TaskCompletedEventHandler0, value))), customizeVM_TaskCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(customizeVM_TaskCompletedEventHandler, customizeVM_TaskCompletedEventHandler0) == false));
            }
        }
        
        /// <remarks/>
        public event CheckCustomizationSpecCompletedEventHandler CheckCustomizationSpecCompleted {
            // Subscription for CheckCustomizationSpecCompleted via kp.
            add {
                // Read of kp.
                CheckCustomizationSpecCompletedEventHandler checkCustomizationSpecCompletedEventHandler = this.kp;
                CheckCustomizationSpecCompletedEventHandler checkCustomizationSpecCompletedEventHandler0;
                do {
                    checkCustomizationSpecCompletedEventHandler0 = checkCustomizationSpecCompletedEventHandler;
                    // Each successful swap replaces the whole delegate in kp, so readers of kp see
                    // either the list before this += or the list after it.
                    checkCustomizationSpecCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.kp, ((CheckCustomizationSpecCompletedEventHandler)(System.Delegate.Combine(checkCustomizationSpecCompletedEventHandler0, value))), checkCustomizationSpecCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(checkCustomizationSpecCompletedEventHandler, checkCustomizationSpecCompletedEventHandler0) == false));
            }
            // Unsubscribe for kp.
            remove {
                CheckCustomizationSpecCompletedEventHandler checkCustomizationSpecCompletedEventHandler = this.kp;
                CheckCustomizationSpecCompletedEventHandler checkCustomizationSpecCompletedEventHandler0;
                do {
                    checkCustomizationSpecCompletedEventHandler0 = checkCustomizationSpecCompletedEventHandler;
                    // Unsubscribing a handler from kp twice is harmless; the second call finds
                    // nothing to remove and leaves kp as it is.
                    checkCustomizationSpecCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.kp, ((CheckCustomizationSpecCompletedEventHandler)(System.Delegate.Remove(checkCustomizationSpecCompletedEventHandler0, value))), checkCustomizationSpecCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(checkCustomizationSpecCompletedEventHandler, checkCustomizationSpecCompletedEventHandler0) == false));
            }
        }
        
        /// <remarks/>
        public event MigrateVM_TaskCompletedEventHandler MigrateVM_TaskCompleted {
            // Subscribe accessor for MigrateVM_TaskCompleted, stored in kq.
            add {
                // Snapshot of kq.
                MigrateVM_TaskCompletedEventHandler migrateVM_TaskCompletedEventHandler = this.kq;
                MigrateVM_TaskCompletedEventHandler migrateVM_TaskCompletedEventHandler0;
                do {
                    migrateVM_TaskCompletedEventHandler0 = migrateVM_TaskCompletedEventHandler;
                    // A thread retries only after another thread's swap has succeeded, so at each
                    // moment at least one of the competing callers is making progress.
                    migrateVM_TaskCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.kq, ((MigrateVM_TaskCompletedEventHandler)(System.Delegate.Combine(migrateVM_TaskCompletedEventHandler0, value))), migrateVM_TaskCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(migrateVM_TaskCompletedEventHandler, migrateVM_TaskCompletedEventHandler0) == false));
            }
            // Unsubscribe accessor for kq.
            remove {
                MigrateVM_TaskCompletedEventHandler migrateVM_TaskCompletedEventHandler = this.kq;
                MigrateVM_TaskCompletedEventHandler migrateVM_TaskCompletedEventHandler0;
                do {
                    migrateVM_TaskCompletedEventHandler0 = migrateVM_TaskCompletedEventHandler;
                    // Example: kq holds [A, B, C], and a removal of A races with a removal of C.
                    // Whichever swaps second retries on the shortened list, so the result is [B].
                    migrateVM_TaskCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.kq, ((MigrateVM_TaskCompletedEventHandler)(System.Delegate.Remove(migrateVM_TaskCompletedEventHandler0, value))), migrateVM_TaskCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(migrateVM_TaskCompletedEventHandler, migrateVM_TaskCompletedEventHandler0) == false));
            }
        }
        
        /// <remarks/>
        public event RelocateVM_TaskCompletedEventHandler RelocateVM_TaskCompleted {
            // Subscription for RelocateVM_TaskCompleted through kr.
            add {
                // Initial snapshot of kr.
                RelocateVM_TaskCompletedEventHandler relocateVM_TaskCompletedEventHandler = this.kr;
                RelocateVM_TaskCompletedEventHandler relocateVM_TaskCompletedEventHandler0;
                do {
                    relocateVM_TaskCompletedEventHandler0 = relocateVM_TaskCompletedEventHandler;
                    // Appends value to the snapshot of kr and swaps it in only if kr has not
                    // moved, looping with the returned value otherwise.
                    relocateVM_TaskCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.kr, ((RelocateVM_TaskCompletedEventHandler)(System.Delegate.Combine(relocateVM_TaskCompletedEventHandler0, value))), relocateVM_TaskCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(relocateVM_TaskCompletedEventHandler, relocateVM_TaskCompletedEventHandler0) == false));
            }
            // Unsubscribe for kr.
            remove {
                RelocateVM_TaskCompletedEventHandler relocateVM_TaskCompletedEventHandler = this.kr;
                RelocateVM_TaskCompletedEventHandler relocateVM_TaskCompletedEventHandler0;
                do {
                    relocateVM_TaskCompletedEventHandler0 = relocateVM_TaskCompletedEventHandler;
                    // Builds the list without value from the current kr contents and publishes it
                    // under the same unchanged-since-read condition.
                    relocateVM_TaskCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.kr, ((RelocateVM_TaskCompletedEventHandler)(System.Delegate.Remove(relocateVM_TaskCompletedEventHandler0, value))), relocateVM_TaskCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(relocateVM_TaskCompletedEventHandler, relocateVM_TaskCompletedEventHandler0) == false));
            }
        }
        
        /// <remarks/>
        public event CloneVM_TaskCompletedEventHandler CloneVM_TaskCompleted {
            // Subscribe accessor for CloneVM_TaskCompleted, using ks.
            add {
                // Read of ks.
                CloneVM_TaskCompletedEventHandler cloneVM_TaskCompletedEventHandler = this.ks;
                CloneVM_TaskCompletedEventHandler cloneVM_TaskCompletedEventHandler0;
                do {
                    cloneVM_TaskCompletedEventHandler0 = cloneVM_TaskCompletedEventHandler;
                    // Adding the same handler to ks three times gives three entries, and it then
                    // runs three times per raise until each is removed.
                    cloneVM_TaskCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.ks, ((CloneVM_TaskCompletedEventHandler)(System.Delegate.Combine(cloneVM_TaskCompletedEventHandler0, value))), cloneVM_TaskCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(cloneVM_TaskCompletedEventHandler, cloneVM_TaskCompletedEventHandler0) == false));
            }
            // Unsubscribe accessor for ks.
            remove {
                CloneVM_TaskCompletedEventHandler cloneVM_TaskCompletedEventHandler = this.ks;
                CloneVM_TaskCompletedEventHandler cloneVM_TaskCompletedEventHandler0;
                do {
                    cloneVM_TaskCompletedEventHandler0 = cloneVM_TaskCompletedEventHandler;
                    // Each -= removes at most one matching occurrence from ks, so the number of -=
                    // calls must match the number of += calls to clear a handler fully.
                    cloneVM_TaskCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.ks, ((CloneVM_TaskCompletedEventHandler)(System.Delegate.Remove(cloneVM_TaskCompletedEventHandler0, value))), cloneVM_TaskCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(cloneVM_TaskCompletedEventHandler, cloneVM_TaskCompletedEventHandler0) == false));
            }
        }
        
        /// <remarks/>
        public event ExportVmCompletedEventHandler ExportVmCompleted {
            // Subscription for ExportVmCompleted, stored in kt.
            add {
                // Snapshot of kt.
                ExportVmCompletedEventHandler exportVmCompletedEventHandler = this.kt;
                ExportVmCompletedEventHandler exportVmCompletedEventHandler0;
                do {
                    exportVmCompletedEventHandler0 = exportVmCompletedEventHandler;
                    // New list for kt equals the snapshot's handlers followed by value's handlers;
                    // the stored delegate is replaced, never edited.
                    exportVmCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.kt, ((ExportVmCompletedEventHandler)(System.Delegate.Combine(exportVmCompletedEventHandler0, value))), exportVmCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(exportVmCompletedEventHandler, exportVmCompletedEventHandler0) == false));
            }
            // Unsubscribe for kt.
            remove {
                ExportVmCompletedEventHandler exportVmCompletedEventHandler = this.kt;
                ExportVmCompletedEventHandler exportVmCompletedEventHandler0;
                do {
                    exportVmCompletedEventHandler0 = exportVmCompletedEventHandler;
                    // Returns kt to null once its last handler is removed, the same state it has
                    // before any subscription.
                    exportVmCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.kt, ((ExportVmCompletedEventHandler)(System.Delegate.Remove(exportVmCompletedEventHandler0, value))), exportVmCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(exportVmCompletedEventHandler, exportVmCompletedEventHandler0) == false));
            }
        }
        
        /// <remarks/>
        public event MarkAsTemplateCompletedEventHandler MarkAsTemplateCompleted {
            // Subscribe accessor for MarkAsTemplateCompleted in ku.
            add {
                // Initial read of ku.
                MarkAsTemplateCompletedEventHandler markAsTemplateCompletedEventHandler = this.ku;
                MarkAsTemplateCompletedEventHandler markAsTemplateCompletedEventHandler0;
                do {
                    markAsTemplateCompletedEventHandler0 = markAsTemplateCompletedEventHandler;
                    // Tries to replace ku with the snapshot plus value; a mismatch returns the
                    // current ku, and the loop repeats from it.
                    markAsTemplateCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.ku, ((MarkAsTemplateCompletedEventHandler)(System.Delegate.Combine(markAsTemplateCompletedEventHandler0, value))), markAsTemplateCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(markAsTemplateCompletedEventHandler, markAsTemplateCompletedEventHandler0) == false));
            }
            // Unsubscribe accessor for ku.
            remove {
                MarkAsTemplateCompletedEventHandler markAsTemplateCompletedEventHandler = this.ku;
                MarkAsTemplateCompletedEventHandler markAsTemplateCompletedEventHandler0;
                do {
                    markAsTemplateCompletedEventHandler0 = markAsTemplateCompletedEventHandler;
                    // Takes value's last matching occurrence out of the snapshot and publishes the
                    // result only if ku still holds that snapshot.
                    markAsTemplateCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.ku, ((MarkAsTemplateCompletedEventHandler)(System.Delegate.Remove(markAsTemplateCompletedEventHandler0, value))), markAsTemplateCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(markAsTemplateCompletedEventHandler, markAsTemplateCompletedEventHandler0) == false));
            }
        }
        
        /// <remarks/>
        public event MarkAsVirtualMachineCompletedEventHandler MarkAsVirtualMachineCompleted {
            // Subscription for MarkAsVirtualMachineCompleted through kv.
            add {
                // Snapshot of kv.
                MarkAsVirtualMachineCompletedEventHandler markAsVirtualMachineCompletedEventHandler = this.kv;
                MarkAsVirtualMachineCompletedEventHandler markAsVirtualMachineCompletedEventHandler0;
                do {
                    markAsVirtualMachineCompletedEventHandler0 = markAsVirtualMachineCompletedEventHandler;
                    // Same compare-and-swap append as the other events; kv is touched only by
                    // these two accessors among the code here.
                    markAsVirtualMachineCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.kv, ((MarkAsVirtualMachineCompletedEventHandler)(System.Delegate.Combine(markAsVirtualMachineCompletedEventHandler0, value))), markAsVirtualMachineCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(markAsVirtualMachineCompletedEventHandler, markAsVirtualMachineCompletedEventHandler0) == false));
            }
            // Unsubscribe for kv.
            remove {
                MarkAsVirtualMachineCompletedEventHandler markAsVirtualMachineCompletedEventHandler = this.kv;
                MarkAsVirtualMachineCompletedEventHandler markAsVirtualMachineCompletedEventHandler0;
                do {
                    markAsVirtualMachineCompletedEventHandler0 = markAsVirtualMachineCompletedEventHandler;
                    // A removal of a handler not in kv ends after one pass and leaves kv
                    // referencing the same delegate it held before.
                    markAsVirtualMachineCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.kv, ((MarkAsVirtualMachineCompletedEventHandler)(System.Delegate.Remove(markAsVirtualMachineCompletedEventHandler0, value))), markAsVirtualMachineCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(markAsVirtualMachineCompletedEventHandler, markAsVirtualMachineCompletedEventHandler0) == false));
            }
        }
        
        /// <remarks/>
        public event UnregisterVMCompletedEventHandler UnregisterVMCompleted {
            // Subscribe accessor for UnregisterVMCompleted, stored in kw, the last event declared
            // in this part of the class.
            add {
                // Read of kw for the first attempt.
                UnregisterVMCompletedEventHandler unregisterVMCompletedEventHandler = this.kw;
                UnregisterVMCompletedEventHandler unregisterVMCompletedEventHandler0;
                do {
                    unregisterVMCompletedEventHandler0 = unregisterVMCompletedEventHandler;
                    // Combines the snapshot of kw with value and stores it only if kw is
                    // unchanged; otherwise it retries on the value that CompareExchange returned.
                    unregisterVMCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.kw, ((UnregisterVMCompletedEventHandler)(System.Delegate.Combine(unregisterVMCompletedEventHandler0, value))), unregisterVMCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(unregisterVMCompletedEventHandler, unregisterVMCompletedEventHandler0) == false));
            }
            // Unsubscribe accessor for kw.
            remove {
                UnregisterVMCompletedEventHandler unregisterVMCompletedEventHandler = this.kw;
                UnregisterVMCompletedEventHandler unregisterVMCompletedEventHandler0;
                do {
                    unregisterVMCompletedEventHandler0 = unregisterVMCompletedEventHandler;
                    // Removes value from the current list in kw. The loop ends once a swap
                    // succeeds or the list already lacked the handler, and kw becomes null if
                    // nothing remains.
                    unregisterVMCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.kw, ((UnregisterVMCompletedEventHandler)(System.Delegate.Remove(unregisterVMCompletedEventHandler0, value))), unregisterVMCompletedEventHandler0);
                }
                while ((object.ReferenceEquals(unregisterVMCompletedEventHandler, unregisterVMCompletedEventHandler0) == false));
            }
        }
    }
}
