namespace MonitorAgent.Monitor.Service.Manager.ServerService {
    using System;
    
    
    /// <remarks/>
    public partial class ServerClient : System.ServiceModel.ClientBase<IServer>, IServer {
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetPrintersCompleted {
            add { this.SetPrintersCompletedHandler += value; }
            remove { this.SetPrintersCompletedHandler -= value; }
        }

        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetPrinterDetailsCompleted {
            add { this.SetPrinterDetailsCompletedHandler += value; }
            remove { this.SetPrinterDetailsCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event System.EventHandler<GetPaymentPreviewCompletedEventArgs> GetPaymentPreviewCompleted {
            add { this.GetPaymentPreviewCompletedHandler += value; }
            remove { this.GetPaymentPreviewCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event System.EventHandler<ProcessPaymentCompletedEventArgs> ProcessPaymentCompleted {
            add { this.ProcessPaymentCompletedHandler += value; }
            remove { this.ProcessPaymentCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetPluginPageDetailsCompleted {
            add { this.SetPluginPageDetailsCompletedHandler += value; }
            remove { this.SetPluginPageDetailsCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event System.EventHandler<ChangeAccountPasswordCompletedEventArgs> ChangeAccountPasswordCompleted {
            add { this.ChangeAccountPasswordCompletedHandler += value; }
            remove { this.ChangeAccountPasswordCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event System.EventHandler<AcknowledgeCommandRequestCompletedEventArgs> AcknowledgeCommandRequestCompleted {
            add { this.AcknowledgeCommandRequestCompletedHandler += value; }
            remove { this.AcknowledgeCommandRequestCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event System.EventHandler<ResetAccountPasswordCompletedEventArgs> ResetAccountPasswordCompleted {
            add { this.ResetAccountPasswordCompletedHandler += value; }
            remove { this.ResetAccountPasswordCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event System.EventHandler<SendUsernameReminderCompletedEventArgs> SendUsernameReminderCompleted {
            add { this.SendUsernameReminderCompletedHandler += value; }
            remove { this.SendUsernameReminderCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event System.EventHandler<GetTwoStepAuthenticationSettingsCompletedEventArgs> GetTwoStepAuthenticationSettingsCompleted {
            add { this.GetTwoStepAuthenticationSettingsCompletedHandler += value; }
            remove { this.GetTwoStepAuthenticationSettingsCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event System.EventHandler<SetTwoStepAuthenticationSettingsCompletedEventArgs> SetTwoStepAuthenticationSettingsCompleted {
            add { this.SetTwoStepAuthenticationSettingsCompletedHandler += value; }
            remove { this.SetTwoStepAuthenticationSettingsCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event System.EventHandler<RequestTwoStepAuthenticationCompletedEventArgs> RequestTwoStepAuthenticationCompleted {
            add { this.RequestTwoStepAuthenticationCompletedHandler += value; }
            remove { this.RequestTwoStepAuthenticationCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event System.EventHandler<ValidateTwoStepAuthenticationCompletedEventArgs> ValidateTwoStepAuthenticationCompleted {
            add { this.ValidateTwoStepAuthenticationCompletedHandler += value; }
            remove { this.ValidateTwoStepAuthenticationCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetSqlServerInfoCompleted {
            add { this.SetSqlServerInfoCompletedHandler += value; }
            remove { this.SetSqlServerInfoCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetSqlServerDatabasesCompleted {
            add { this.SetSqlServerDatabasesCompletedHandler += value; }
            remove { this.SetSqlServerDatabasesCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetSqlServerDatabaseTablesCompleted {
            add { this.SetSqlServerDatabaseTablesCompletedHandler += value; }
            remove { this.SetSqlServerDatabaseTablesCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetTerminalStateCompleted {
            add { this.SetTerminalStateCompletedHandler += value; }
            remove { this.SetTerminalStateCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetPowerShellStateCompleted {
            add { this.SetPowerShellStateCompletedHandler += value; }
            remove { this.SetPowerShellStateCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetEventLogSourcesCompleted {
            add { this.SetEventLogSourcesCompletedHandler += value; }
            remove { this.SetEventLogSourcesCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetEventLogItemsCompleted {
            add { this.SetEventLogItemsCompletedHandler += value; }
            remove { this.SetEventLogItemsCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetEventLogItemsByTypeCompleted {
            add { this.SetEventLogItemsByTypeCompletedHandler += value; }
            remove { this.SetEventLogItemsByTypeCompletedHandler -= value; }
        }
    }
}
