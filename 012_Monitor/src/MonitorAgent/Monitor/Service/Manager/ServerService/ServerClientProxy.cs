/*
 * Provides a WCF client proxy for the IServer contract. It derives from ClientBase<IServer>, so
 * every call goes through a channel that the base class builds either from configuration or from a
 * binding and address passed to a constructor. It also exposes a series of Completed events named
 * after server operations. Each event's add and remove accessors pass their own delegate field to
 * two private generic helpers, which update the field with a compare-and-swap loop. This lets
 * several threads subscribe and unsubscribe at once without a lock and without losing a handler.
 */
namespace MonitorAgent.Monitor.Service.Manager.ServerService {
    
    
    public partial class ServerClient : System.ServiceModel.ClientBase<IServer>, IServer {
        
        /// <summary>
        /// Uses the endpoint configured for IServer in the application configuration; ClientBase
        /// throws if it cannot pick exactly one such endpoint.
        /// </summary>
        public ServerClient() {
        }
        
        /// <summary>
        /// Selects a named endpoint element, which is needed when the configuration holds several
        /// endpoints for this contract.
        /// </summary>
        public ServerClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <summary>
        /// Takes binding and behaviors from the named endpoint but connects to remoteAddress
        /// instead of the configured address, so one configuration entry can serve several servers.
        /// </summary>
        public ServerClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Same as the string overload, but an EndpointAddress object can also carry identity and
        /// address headers.
        /// </summary>
        public ServerClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Builds the channel entirely in code, so no configuration entry is read.
        /// </summary>
        public ServerClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// Appends value to the delegate in handler without taking a lock. handler is passed by ref
        /// so the helper writes the event's own backing field rather than a copy.
        /// </summary>
        private static void CombineHandler<T>(ref System.EventHandler<T> handler, System.EventHandler<T> value) where T : System.EventArgs {
            // Snapshot of the field; each pass of the loop works only from this snapshot, never
            // from a fresh read.
            System.EventHandler<T> current = handler;
            System.EventHandler<T> previous;
            do {
                previous = current;
                // Delegates are immutable, so Combine returns a new invocation list and leaves
                // previous intact for the comparison below. If previous is null, the result is
                // just value; if value is null, the result is previous.
                System.EventHandler<T> combined = (System.EventHandler<T>)System.Delegate.Combine(previous, value);
                // CompareExchange stores combined only if the field still holds previous, and it
                // always returns what the field held. Example: two threads both read A and build
                // A+B and A+C. The first swap returns A and succeeds. The second returns A+B,
                // which differs from its previous A, so that thread loops and builds A+B+C.
                current = System.Threading.Interlocked.CompareExchange(ref handler, combined, previous);
            } while (current != previous);
        }
        
        /// <summary>
        /// Mirror of CombineHandler for unsubscribing, with the same by-ref field and retry loop.
        /// </summary>
        private static void RemoveHandler<T>(ref System.EventHandler<T> handler, System.EventHandler<T> value) where T : System.EventArgs {
            System.EventHandler<T> current = handler;
            System.EventHandler<T> previous;
            do {
                previous = current;
                // Remove drops the last occurrence of value's invocation list. If value is absent,
                // the result is previous itself, so the swap rewrites the same reference and the
                // loop ends on the first pass. Removing the only handler yields null.
                System.EventHandler<T> remaining = (System.EventHandler<T>)System.Delegate.Remove(previous, value);
                // A failed swap means another thread changed the list in between; retrying from
                // current keeps that thread's change instead of overwriting it.
                current = System.Threading.Interlocked.CompareExchange(ref handler, remaining, previous);
            } while (current != previous);
        }
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetSqlServerLogCompleted {
            // Subscribing goes through the compare-and-swap helper, so concurrent += calls from
            // several threads all keep their handlers.
            add {
                CombineHandler(ref this.SetSqlServerLogCompletedHandler, value);
            }
            // Unsubscribing a handler that was never added leaves the list unchanged and does not
            // throw.
            remove {
                RemoveHandler(ref this.SetSqlServerLogCompletedHandler, value);
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetSqlServerQueryResultCompleted {
            add {
                CombineHandler(ref this.SetSqlServerQueryResultCompletedHandler, value);
            }
            remove {
                RemoveHandler(ref this.SetSqlServerQueryResultCompletedHandler, value);
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetSqlServerAgentInfoCompleted {
            add {
                CombineHandler(ref this.SetSqlServerAgentInfoCompletedHandler, value);
            }
            remove {
                RemoveHandler(ref this.SetSqlServerAgentInfoCompletedHandler, value);
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetSqlServerAgentJobInfoCompleted {
            add {
                CombineHandler(ref this.SetSqlServerAgentJobInfoCompletedHandler, value);
            }
            remove {
                RemoveHandler(ref this.SetSqlServerAgentJobInfoCompletedHandler, value);
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetSqlServerAgentLogCompleted {
            add {
                CombineHandler(ref this.SetSqlServerAgentLogCompletedHandler, value);
            }
            remove {
                RemoveHandler(ref this.SetSqlServerAgentLogCompletedHandler, value);
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetSqlServerAgentJobHistoryInfoCompleted {
            add {
                CombineHandler(ref this.SetSqlServerAgentJobHistoryInfoCompletedHandler, value);
            }
            remove {
                RemoveHandler(ref this.SetSqlServerAgentJobHistoryInfoCompletedHandler, value);
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetSqlServerQueryBookmarksCompleted {
            add {
                CombineHandler(ref this.SetSqlServerQueryBookmarksCompletedHandler, value);
            }
            remove {
                RemoveHandler(ref this.SetSqlServerQueryBookmarksCompletedHandler, value);
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetComputerStatisticsCompleted {
            // Same accessor pattern as the SQL Server events above; only the backing field
            // differs.
            add {
                CombineHandler(ref this.SetComputerStatisticsCompletedHandler, value);
            }
            remove {
                RemoveHandler(ref this.SetComputerStatisticsCompletedHandler, value);
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetUserChatsCompleted {
            add {
                CombineHandler(ref this.SetUserChatsCompletedHandler, value);
            }
            remove {
                RemoveHandler(ref this.SetUserChatsCompletedHandler, value);
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetUserChatDetailsCompleted {
            add {
                CombineHandler(ref this.SetUserChatDetailsCompletedHandler, value);
            }
            remove {
                RemoveHandler(ref this.SetUserChatDetailsCompletedHandler, value);
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<GetReportCollectionSettingsCompletedEventArgs> GetReportCollectionSettingsCompleted {
            // Unlike the events before it, this one and the next several use their own event-args
            // types rather than plain AsyncCompletedEventArgs. The helpers are generic over T, so
            // they handle these types unchanged.
            add {
                CombineHandler(ref this.GetReportCollectionSettingsCompletedHandler, value);
            }
            remove {
                RemoveHandler(ref this.GetReportCollectionSettingsCompletedHandler, value);
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<SetReportCollectionSettingsCompletedEventArgs> SetReportCollectionSettingsCompleted {
            add {
                CombineHandler(ref this.SetReportCollectionSettingsCompletedHandler, value);
            }
            remove {
                RemoveHandler(ref this.SetReportCollectionSettingsCompletedHandler, value);
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<GetGroupPoliciesCompletedEventArgs> GetGroupPoliciesCompleted {
            add {
                CombineHandler(ref this.GetGroupPoliciesCompletedHandler, value);
            }
            remove {
                RemoveHandler(ref this.GetGroupPoliciesCompletedHandler, value);
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<GetGroupPolicyXmlCompletedEventArgs> GetGroupPolicyXmlCompleted {
            add {
                CombineHandler(ref this.GetGroupPolicyXmlCompletedHandler, value);
            }
            remove {
                RemoveHandler(ref this.GetGroupPolicyXmlCompletedHandler, value);
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<SetGroupPolicyXmlCompletedEventArgs> SetGroupPolicyXmlCompleted {
            add {
                CombineHandler(ref this.SetGroupPolicyXmlCompletedHandler, value);
            }
            remove {
                RemoveHandler(ref this.SetGroupPolicyXmlCompletedHandler, value);
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<DeleteGroupPolicyCompletedEventArgs> DeleteGroupPolicyCompleted {
            // The delegate type of the field passed by ref must match the event's type exactly, or
            // the generic helper cannot be called with it.
            add {
                CombineHandler(ref this.DeleteGroupPolicyCompletedHandler, value);
            }
            remove {
                RemoveHandler(ref this.DeleteGroupPolicyCompletedHandler, value);
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetPingResponsesCompleted {
            // Returns to plain AsyncCompletedEventArgs; the helpers treat both kinds identically.
            add {
                CombineHandler(ref this.SetPingResponsesCompletedHandler, value);
            }
            remove {
                RemoveHandler(ref this.SetPingResponsesCompletedHandler, value);
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetPingResponseHistoryCompleted {
            add {
                CombineHandler(ref this.SetPingResponseHistoryCompletedHandler, value);
            }
            remove {
                RemoveHandler(ref this.SetPingResponseHistoryCompletedHandler, value);
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetSSLCertificatesCompleted {
            add {
                CombineHandler(ref this.SetSSLCertificatesCompletedHandler, value);
            }
            remove {
                RemoveHandler(ref this.SetSSLCertificatesCompletedHandler, value);
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetXenServerHostsCompleted {
            add {
                CombineHandler(ref this.SetXenServerHostsCompletedHandler, value);
            }
            remove {
                RemoveHandler(ref this.SetXenServerHostsCompletedHandler, value);
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetXenServerVMsCompleted {
            // Every event follows this shape. A new event needs only a field of matching delegate
            // type, passed by ref to CombineHandler in add and to RemoveHandler in remove.
            add {
                CombineHandler(ref this.SetXenServerVMsCompletedHandler, value);
            }
            remove {
                RemoveHandler(ref this.SetXenServerVMsCompletedHandler, value);
            }
        }
    }
}
