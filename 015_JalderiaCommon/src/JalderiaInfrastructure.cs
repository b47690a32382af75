/*
 * Connects a client to the Jalderia component manager and hands out typed access to the services
 * it hosts, and also formats trace lines. Static helpers reach a component manager over TCP by
 * host and port, or over IPC (or through an in-process instance) when no host is given. An
 * instance registers a shared TCP channel, connects to a component manager, and then fetches the
 * directory, task, event and storage attendant components on first use, caching each one. Policy,
 * storage, search and per-storage data interfaces are casts of those same remote objects. A nested
 * sponsor keeps registered remote objects' leases alive until they are unregistered or cleared.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Remoting;
using System.Collections;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Channels;
using System.Runtime.Serialization.Formatters;
using System.Diagnostics;
using System.Threading;

namespace Jalderia.Common
{
    ///this class is an infrastructure for JALDERIA 
    ///it establishes the connection with component manager
    ///provides the connectivity to the JALDERIA infrastructure facility
    public class JalderiaInfrastructure
    {
        /// <summary>
        /// Set a componentManager in local host
        /// </summary>
        public static IJalderiaComponentManager LocalComponentManager { get; set; }

        public static IJalderiaComponentManager GetComponentManager(String name, int port)
        {
            // Port 0 stands for "use the default", so callers can pass 0 instead of knowing the
            // port.
            if (port == 0)
            {
                port = 60543;
            }
            IJalderiaComponentManager componentManager = (IJalderiaComponentManager)Activator.GetObject(typeof(IJalderiaComponentManager), string.Format("tcp://{0}:{1}/componentManager", name, port));
            if (componentManager == null) throw new ApplicationException(string.Format("cannot connect to the server name = {0}, port = {1}", name, port));
            return componentManager;
        }

        public static IJalderiaComponentManager GetComponentManager()
        {
            // An in-process manager set through LocalComponentManager takes priority. Only when it
            // is null does the code go through the local IPC endpoint.
            IJalderiaComponentManager componentManager = LocalComponentManager == null ?
                (IJalderiaComponentManager)Activator.GetObject(typeof(IJalderiaComponentManager), "ipc://JalderiaService/componentManager"):LocalComponentManager;
            if (componentManager == null) throw new ApplicationException("cannot connect to the local server");
            return componentManager;
        }

        public static string FormatMessage(JalderiaEventType type, String message, params object[] parameters)
        {
            // Information and any type not listed below keep the default letter "I".
            String eventType = "I";
            switch (type)
            {
                case JalderiaEventType.Warning:
                    eventType = "W";
                    break;
                case JalderiaEventType.Error:
                    eventType = "E";
                    break;
                case JalderiaEventType.Debug:
                    eventType = "D";
                    break;
            }
            String eventTime = (DateTime.Now).ToString("yyyy-MM-dd HH:mm:ss.fff");

            // When there are no parameters, the message is not passed through string.Format, so
            // literal braces in it are kept as they are.
            String messageText = (parameters == null || parameters.Length == 0) ? message : string.Format(message, parameters);

            // Produces one CSV-like line: timestamp, type letter, then process id and managed
            // thread id separated by a space, then the quoted text. For example, Warning with
            // "x={0}" and 5 in process 1200, thread 7, gives "<time>,W,1200 7,"x=5"".
            return string.Format("{0},{1},{2} {3},\"{4}\"", eventTime, eventType, Process.GetCurrentProcess().Id, Thread.CurrentThread.ManagedThreadId, messageText);
        }

        public static string FormatException(Exception e, String message, params object[] parameters)
        {
            // CRLF in the exception text is replaced by spaces so the stack trace stays on one
            // trace line. The suffix is added only when message is non-null, and it always goes
            // through string.Format, so braces in it must be escaped even when there are no
            // parameters.
            return string.Format("exception {0}{1}", e.ToString().Replace("\r\n", " "), message != null ? string.Format("; {0}", string.Format(message, parameters)) : "");
        }

        public static void TraceMessage(String message, params object[] parameters)
        {
            Trace.WriteLine(FormatMessage(JalderiaEventType.Information, message, parameters));
        }

        public static void TraceException(Exception e, String message, params object[] parameters)
        {
            // The combined exception text is passed as the message with no parameters, so
            // FormatMessage does not format it a second time and braces in the stack trace cannot
            // break it.
            Trace.WriteLine(FormatMessage(JalderiaEventType.Error, FormatException(e, message, parameters)));
        }

        public string ServerName { get; internal set; }

        //constructor
        public JalderiaInfrastructure(String name, int port) //name or an ip address for accessing the server name on default port
        {
            ServerName = name;
            //get a component manager object
            String channel_name = "TpcBinary";
            // The channel is registered once per AppDomain under this name. Later instances reuse
            // it, which avoids the error RegisterChannel raises for a duplicate channel name.
            if (ChannelServices.GetChannel(channel_name) == null)
            {
                Hashtable channelProperties = new Hashtable();
                channelProperties["name"] = channel_name;
                // Port 0 makes the TCP channel also listen on a system-chosen port, so the server
                // can call back into objects passed from this process, such as the sponsor.
                channelProperties["port"] = 0;

                //configuring binary formatter sink
                BinaryClientFormatterSinkProvider clientFormatterProvider = new BinaryClientFormatterSinkProvider();
                BinaryServerFormatterSinkProvider serverFormatterProvider = new BinaryServerFormatterSinkProvider();
                // Full filter level lets incoming calls on this channel carry types, such as
                // object references, that the default Low level would reject during
                // deserialization.
                serverFormatterProvider.TypeFilterLevel = TypeFilterLevel.Full;

                ChannelServices.RegisterChannel(new TcpChannel(channelProperties, clientFormatterProvider, serverFormatterProvider), false);
            }

            //we are now continue our work and query the remote object to get a hold on services
            componentManager = GetComponentManager(name, port);
        }

        //constructor
        public JalderiaInfrastructure()                  //default
            : this("127.0.0.1", 0)
        {
        }

        //handling IPRMComponentManager interface
        public IJalderiaComponentManager ComponentManager
        {
            get { return componentManager; }
        }

        //handling IPRMPolicyManager interface
        public IJalderiaPolicyManager PolicyManager
        {
            // The policy manager is not fetched separately. The directory manager proxy is cast,
            // so this relies on the same remote object implementing that interface, and otherwise
            // throws InvalidCastException.
            get { return (IJalderiaPolicyManager) DirectoryManager; }
        }

        // IPRMStorageManager from a directory manager
        public IJalderiaStorageManager StorageManager
        {
            get { return (IJalderiaStorageManager) DirectoryManager; }
        }

        /// <summary>
        /// IPRSDirectoryManager_interface
        /// </summary>
        public IJalderiaDirectoryManager DirectoryManager
        {
            get
            {
                //get a handle of directory interface
                if (directoryManager == null)
                {
                    // Fetched on first access and then cached for the life of this instance, so
                    // later reads make no remote call to the component manager.
                    directoryManager = (IJalderiaDirectoryManager)ComponentManager.GetComponent(JalderiaComponentFlag.Directory);
                    if (directoryManager == null) throw new ApplicationException("cannot get directory manager");
                }
                return directoryManager;
            }
        }

        //handling task manager interface
        public IJalderiaTaskManager TaskManager
        {
            get
            {
                //get a task manager interface
                if (taskManager == null)
                {
                    // Same lazy pattern as DirectoryManager: a null from the component manager
                    // becomes an ApplicationException instead of a cached null.
                    taskManager = (IJalderiaTaskManager)ComponentManager.GetComponent(JalderiaComponentFlag.TaskManager);
                    if (taskManager == null) throw new ApplicationException("cannot get task manager");
                }
                return taskManager;
            }
        }

        /// <summary>
        /// JALDERIAEventManager_interface
        /// </summary>
        public IJalderiaEventManager EventManager
        {
            get
            {
                if (eventManager == null)
                {
                    // Same lazy, cached lookup, keyed by the EventManager component flag.
                    eventManager = (IJalderiaEventManager)ComponentManager.GetComponent(JalderiaComponentFlag.EventManager);
                    if (eventManager == null) throw new ApplicationException("cannot get event manager");
                }
                return eventManager;
            }
        }

        //JALDERIAStorageAttendant interface
        public IJalderiaStorageAttendant StorageAttendant
        {
            get
            {
                if (storageAttendant == null)
                {
                    // Same lazy, cached lookup. The storage-specific methods below all go through
                    // this attendant.
                    storageAttendant = (IJalderiaStorageAttendant)ComponentManager.GetComponent(JalderiaComponentFlag.StorageAttendant);
                    if (storageAttendant == null) throw new ApplicationException("cannot get storage attendant");
                }
                return storageAttendant;
            }
        }
        public IJalderiaStorage GetStorage(Guid storageId)
        {
            // Storages are not cached: every call, including the three casts below, asks the
            // attendant again for the given id.
            return StorageAttendant.GetStorage(storageId);
        }

        // IPRSDataSessionManager from a storage
        public IJalderiaDataSessionManager GetDataSessionManager(Guid storageId)
        {
            // The session, item and stream managers are all views of one storage object, obtained
            // by casting what GetStorage returns.
            return (IJalderiaDataSessionManager)GetStorage(storageId);
        }

        // IPRSDataItemManager from a storage
        public IJalderiaDataItemManager GetDataItemManager(Guid storageId)
        {
            return (IJalderiaDataItemManager)GetStorage(storageId);
        }

        // IPRSDataStreamManager from a storage
        public IJalderiaDataStreamManager GetDataStreamManager(Guid storageId)
        {
            return (IJalderiaDataStreamManager)GetStorage(storageId);
        }

        // Directory as a searchable object
        public IJalderiaSearchable JalderiaSearchable
        {
            // Searching is done on the directory manager object itself, through a cast like the
            // policy and storage managers.
            get { return (IJalderiaSearchable) DirectoryManager; }
        }

        /// <summary>
        /// private members of JALDERIAInfrastructure_class
        /// </summary>
        IJalderiaComponentManager componentManager;  //interface to component manager
        IJalderiaDirectoryManager directoryManager;  //interface to directory manage
        IJalderiaEventManager eventManager;          //interface to event manage
        IJalderiaTaskManager taskManager;            //interface to task manage
        IJalderiaStorageAttendant storageAttendant;  //interface to attendant for storage


        #region sponsor
        /// <summary>
        /// One sponsor per infrastructure instance. The register, unregister and clear calls only
        /// forward to it.
        /// </summary>
        JalderiaSponsor theSponsor = new JalderiaSponsor();
        public void Register2Sponsor(MarshalByRefObject obj)
        {
            theSponsor.Register(obj);
        }
        public void Unregister2Sponsor(MarshalByRefObject obj)
        {
            theSponsor.Unregister(obj);
        }
        public void ClearSponsor()
        {
            theSponsor.Clear();
        }

        /// <summary>
        /// provide sponsor service infrastructure for remote objects
        /// monitoring remote object using remote callback service
        /// </summary>
        class JalderiaSponsor : MarshalByRefObject, ISponsor
        {
            /// <summary>
            /// Holds the objects whose leases this sponsor is registered with. Every access is
            /// under a lock on this list, so calls from several threads do not interleave.
            /// </summary>
            List<MarshalByRefObject> registered_lst = new List<MarshalByRefObject>();

            public JalderiaSponsor()
            {
            }

            /// <summary>
            /// Detaches from all leases when the sponsor is collected, so remote leases no longer
            /// try to call back to a dead sponsor.
            /// </summary>
            ~JalderiaSponsor()
            {
                Clear();
            }

            public override object InitializeLifetimeService()
            {
                // Returning null gives the sponsor an unlimited lease, so it is not disconnected
                // while remote leases still call its Renewal.
                return null;
            }

            /// <summary>
            /// Register the concerned remote object
            /// </summary>
            /// <param name="obj"></param>
            public void Register(MarshalByRefObject obj)
            {
                int index;
                if (null != obj)
                {
                    lock (registered_lst)
                    {
                        index = registered_lst.IndexOf(obj);
                        // IndexOf prevents registering with the same lease twice, so a repeated
                        // Register is a no-op.
                        if (-1 == index)    //not included yet
                        {
                            ILease lease = (ILease)RemotingServices.GetLifetimeService(obj);
                            // Registering this sponsor makes the lease call Renewal when it is
                            // about to expire.
                            lease.Register(this);
                            registered_lst.Add(obj);
                        }
                    }
                }
            }

            /// <summary>
            /// Unregister the concerned remote object
            /// </summary>
            /// <param name="obj"></param>
            public void Unregister(MarshalByRefObject obj)
            {
                int index;
                if (null != obj)
                {
                    lock (registered_lst)
                    {
                        index = registered_lst.IndexOf(obj);
                        // Unregistering an object that was never registered, or passing null, does
                        // nothing.
                        if (-1 != index)    //already included
                        {
                            ILease lease = (ILease)RemotingServices.GetLifetimeService(obj);
                            lease.Unregister(this);
                            registered_lst.RemoveAt(index);
                        }
                    }
                }
            }

            /// <summary>
            /// Clear all concerned remote objects
            /// </summary>
            public void Clear()
            {
                lock (registered_lst)
                {
                    foreach (MarshalByRefObject obj in registered_lst)
                    {
                        // Errors are swallowed per object, for example when a remote object is
                        // already disconnected, so one failure does not stop the rest being
                        // detached or the list being emptied.
                        try
                        {
                            ILease lease = (ILease)RemotingServices.GetLifetimeService(obj);
                            lease.Unregister(this);
                        }
                        catch
                        {
                        }
                    }
                    registered_lst.Clear();
                }
            }

            //callback
            public TimeSpan Renewal(ILease lease)
            {
                // Extends the lease by its initial lease time each time it runs out, so registered
                // objects live as long as they stay in the list.
                TimeSpan ts = lease.InitialLeaseTime;
                return ts;
            }
        }
        #endregion
    }

}
