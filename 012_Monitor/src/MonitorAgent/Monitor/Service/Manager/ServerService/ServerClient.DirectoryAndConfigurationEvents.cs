namespace MonitorAgent.Monitor.Service.Manager.ServerService {
    using System.Diagnostics;
    
    
    /// <remarks/>
    public partial class ServerClient : System.ServiceModel.ClientBase<IServer>, IServer {
        




















        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetADDetailsCompleted {
            add { SetADDetailsCompletedHandler += value; }
            remove { SetADDetailsCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetADUserSearchResultCompleted {
            add { SetADUserSearchResultCompletedHandler += value; }
            remove { SetADUserSearchResultCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetADLockedUsersCompleted {
            add { SetADLockedUsersCompletedHandler += value; }
            remove { SetADLockedUsersCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetADUserCompleted {
            add { SetADUserCompletedHandler += value; }
            remove { SetADUserCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetADGroupSearchResultCompleted {
            add { SetADGroupSearchResultCompletedHandler += value; }
            remove { SetADGroupSearchResultCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetADGroupCompleted {
            add { SetADGroupCompletedHandler += value; }
            remove { SetADGroupCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetADUserGroupsCompleted {
            add { SetADUserGroupsCompletedHandler += value; }
            remove { SetADUserGroupsCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetPCConfigurationXmlCompleted {
            add { SetPCConfigurationXmlCompletedHandler += value; }
            remove { SetPCConfigurationXmlCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event System.EventHandler<GetPCConfigurationXmlCompletedEventArgs> GetPCConfigurationXmlCompleted {
            add { GetPCConfigurationXmlCompletedHandler += value; }
            remove { GetPCConfigurationXmlCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ReloadPCConfigurationXmlCompleted {
            add { ReloadPCConfigurationXmlCompletedHandler += value; }
            remove { ReloadPCConfigurationXmlCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event System.EventHandler<GetPCConfigurationXmlToReloadCompletedEventArgs> GetPCConfigurationXmlToReloadCompleted {
            add { GetPCConfigurationXmlToReloadCompletedHandler += value; }
            remove { GetPCConfigurationXmlToReloadCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetFolderContentCompleted {
            add { SetFolderContentCompletedHandler += value; }
            remove { SetFolderContentCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetFileContentCompleted {
            add { SetFileContentCompletedHandler += value; }
            remove { SetFileContentCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetFileTailCompleted {
            add { SetFileTailCompletedHandler += value; }
            remove { SetFileTailCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetWUUpdatesStatusCompleted {
            add { SetWUUpdatesStatusCompletedHandler += value; }
            remove { SetWUUpdatesStatusCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event System.EventHandler<IsValidAccountCompletedEventArgs> IsValidAccountCompleted {
            add { IsValidAccountCompletedHandler += value; }
            remove { IsValidAccountCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event System.EventHandler<ValidateAccountWithErrorMessageCompletedEventArgs> ValidateAccountWithErrorMessageCompleted {
            add { ValidateAccountWithErrorMessageCompletedHandler += value; }
            remove { ValidateAccountWithErrorMessageCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event System.EventHandler<GetPaymentContextCompletedEventArgs> GetPaymentContextCompleted {
            add { GetPaymentContextCompletedHandler += value; }
            remove { GetPaymentContextCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event System.EventHandler<GetAccountInfoCompletedEventArgs> GetAccountInfoCompleted {
            add { GetAccountInfoCompletedHandler += value; }
            remove { GetAccountInfoCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event System.EventHandler<UpdateAccountInfoCompletedEventArgs> UpdateAccountInfoCompleted {
            add { UpdateAccountInfoCompletedHandler += value; }
            remove { UpdateAccountInfoCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event System.EventHandler<RegisterOnlineCompletedEventArgs> RegisterOnlineCompleted {
            add { RegisterOnlineCompletedHandler += value; }
            remove { RegisterOnlineCompletedHandler -= value; }
        }
    }
}
