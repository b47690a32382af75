/*
 * Declares the public completion events of the partial WCF client ServerClient, which derives from
 * ClientBase<IServer> and implements IServer. Each event has its own EventHandler args type that
 * subscribers receive. This part holds no other state and raises none of the events itself.
 */
namespace MonitorAgent.Monitor.Service.Manager.ServerService {
    using System;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System.ServiceModel;
    
    
    public partial class ServerClient : System.ServiceModel.ClientBase<IServer>, IServer {
        
        /// <summary>
        /// Typed with plain AsyncCompletedEventArgs, so a handler gets only Error, Cancelled and
        /// UserState and no returned value.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetEventLogItemDetailsCompleted;
        
        /// <summary>
        /// Uses its own args type rather than the plain one, as do the other events declared with a
        /// named CompletedEventArgs type, so handlers receive whatever that type exposes.
        /// </summary>
        public event System.EventHandler<CheckForUpdateCompletedEventArgs> CheckForUpdateCompleted;
        
        /// <summary>
        /// The six history events from here through SetFanHistoryCompleted share the plain args
        /// type, so handlers learn about errors or cancellation but get no data back.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetCPUHistoryCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetMemoryHistoryCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetNetworkHistoryCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetPingHistoryCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetTemperatureHistoryCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetFanHistoryCompleted;

        public event System.EventHandler<GetAssociatedAccountsCompletedEventArgs> GetAssociatedAccountsCompleted;
        
        public event System.EventHandler<SetAssociatedAccountsCompletedEventArgs> SetAssociatedAccountsCompleted;
        
        public event System.EventHandler<SendPasswordResetCodeCompletedEventArgs> SendPasswordResetCodeCompleted;
        
        public event System.EventHandler<ResetPasswordCompletedEventArgs> ResetPasswordCompleted;
        
        public event System.EventHandler<HasFeaturesCompletedEventArgs> HasFeaturesCompleted;
        
        public event System.EventHandler<GetServerInfoCompletedEventArgs> GetServerInfoCompleted;
        
        public event System.EventHandler<GetServerInfoForAccountCompletedEventArgs> GetServerInfoForAccountCompleted;
        
        /// <summary>
        /// The port, IIS and error-report events down to ReportErrorCompleted likewise carry only
        /// the plain args.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetPortStatusesCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetIISDetailsCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetIISWebSitesCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetIISApplicationPoolsCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ReportErrorCompleted;
        
        public event System.EventHandler<GetIPRestrictionsCompletedEventArgs> GetIPRestrictionsCompleted;
        
        /// <summary>
        /// Like every event here it is field-like, so it stays null until a handler is attached,
        /// and code raising it must check for null first.
        /// </summary>
        public event System.EventHandler<SetIPRestrictionsCompletedEventArgs> SetIPRestrictionsCompleted;
    }
}
