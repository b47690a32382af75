using System;
using System.Collections;
using System.Net;
using Vim25Api;

/// <summary>
/// One session with an ESX or vCenter SOAP service: Url is the service address (".../sdk"),
/// ServiceUrl the address of its WSDL, which the datastore file URLs are built from.
/// </summary>
public sealed class SessionState
{
    public enum SessionStatus
    {
        sesDISCONNECTED,
        sesCONNECTED,
    }

    private VimService service;
    private ServiceContent content;
    private SessionStatus status = SessionStatus.sesDISCONNECTED;

    public string Url { get; set; }

    public string UserName { get; set; }

    public string Password { get; set; }

    public string ServiceUrl
    {
        get { return Url + "/vimService.wsdl"; }
    }

    public void Connect()
    {
        service = new VimService();
        service.Url = Url;
        service.CookieContainer = new CookieContainer();
        content = service.RetrieveServiceContent(new ManagedObjectReference { type = "ServiceInstance", Value = "ServiceInstance" });
        service.Login(content.sessionManager, UserName, Password, null);
        status = SessionStatus.sesCONNECTED;
    }

    public void Logoff()
    {
        status = SessionStatus.sesDISCONNECTED;
        service.Logout(content.sessionManager);
    }

    public ServiceContent GetServiceContent()
    {
        return content;
    }

    public VimService GetService()
    {
        return service;
    }

    public SessionStatus currentSession()
    {
        return status;
    }
}

/// <summary>Property reads and inventory searches through the session's property collector.</summary>
public sealed class VimClient
{
    private readonly SessionState session;

    public VimClient(SessionState session)
    {
        this.session = session;
    }

    /// <summary>The value of one property path of an object, or null when it has none.</summary>
    public object GetProperty(ManagedObjectReference mor, string path)
    {
        ObjectContent[] contents = Retrieve(new ObjectSpec { obj = mor }, mor.type, new string[] { path });
        if (contents == null || contents.Length == 0 || contents[0].propSet == null || contents[0].propSet.Length == 0)
        {
            return null;
        }
        return contents[0].propSet[0].val;
    }

    /// <summary>The first object of the type below root (null: the root folder) with the given name, or null.</summary>
    public ManagedObjectReference FindByName(ManagedObjectReference root, string type, string name)
    {
        foreach (object[] entry in FindAll(root, type))
        {
            if (name.Equals(entry[1]))
            {
                return (ManagedObjectReference)entry[0];
            }
        }
        return null;
    }

    /// <summary>Every object of the type below root (null: the root folder), each as { reference, name }.</summary>
    public ArrayList FindAll(ManagedObjectReference root, string type)
    {
        ObjectSpec spec = new ObjectSpec { obj = root ?? session.GetServiceContent().rootFolder, selectSet = InventoryTraversal() };
        ArrayList found = new ArrayList();
        foreach (ObjectContent content in Retrieve(spec, type, new string[] { "name" }) ?? new ObjectContent[0])
        {
            found.Add(new object[] { content.obj, content.propSet != null && content.propSet.Length > 0 ? content.propSet[0].val : null });
        }
        return found;
    }

    private ObjectContent[] Retrieve(ObjectSpec objectSpec, string type, string[] paths)
    {
        PropertyFilterSpec filter = new PropertyFilterSpec
        {
            propSet = new PropertySpec[] { new PropertySpec { type = type, pathSet = paths } },
            objectSet = new ObjectSpec[] { objectSpec },
        };
        return session.GetService().RetrieveProperties(session.GetServiceContent().propertyCollector, new PropertyFilterSpec[] { filter });
    }

    /// <summary>Folders, datacenters, compute resources, hosts, resource pools and their VMs.</summary>
    private static SelectionSpec[] InventoryTraversal()
    {
        string[] all = { "folder", "dcVm", "dcHost", "dcDs", "crHost", "crPool", "pool" };
        return new SelectionSpec[]
        {
            Step("folder", "Folder", "childEntity", all),
            Step("dcVm", "Datacenter", "vmFolder", "folder"),
            Step("dcHost", "Datacenter", "hostFolder", "folder"),
            Step("dcDs", "Datacenter", "datastore"),
            Step("crHost", "ComputeResource", "host"),
            Step("crPool", "ComputeResource", "resourcePool", "pool", "poolVm"),
            Step("pool", "ResourcePool", "resourcePool", "pool", "poolVm"),
            Step("poolVm", "ResourcePool", "vm"),
        };
    }

    private static TraversalSpec Step(string name, string type, string path, params string[] next)
    {
        return new TraversalSpec { name = name, type = type, path = path, selectSet = Array.ConvertAll(next, n => new SelectionSpec { name = n }) };
    }
}
