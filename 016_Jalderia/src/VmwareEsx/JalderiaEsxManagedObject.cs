using System;
using System.Collections;
using System.Threading;
using Vim25Api;

namespace Jalderia.VmwareEsx
{
    /// <summary>
    /// Property collector helpers: reading properties of managed objects, finding the inventory
    /// objects below a root, and waiting for a task to end.
    /// </summary>
    public static class JalderiaEsxManagedObject
    {
        /// <summary>
        /// Returns the values of the named properties in the order asked; a property the object
        /// does not have is null.
        /// </summary>
        public static object[] getProperties(VimService svc, ServiceContent sc, ManagedObjectReference mor, string[] properties)
        {
            PropertySpec propSpec = new PropertySpec();
            propSpec.type = mor.type;
            propSpec.pathSet = properties;
            ObjectSpec objSpec = new ObjectSpec();
            objSpec.obj = mor;
            PropertyFilterSpec spec = new PropertyFilterSpec();
            spec.propSet = new PropertySpec[] { propSpec };
            spec.objectSet = new ObjectSpec[] { objSpec };
            ObjectContent[] ocs = svc.RetrieveProperties(sc.propertyCollector, new PropertyFilterSpec[] { spec });

            object[] result = new object[properties.Length];
            if (ocs != null && ocs.Length > 0 && ocs[0].propSet != null)
            {
                foreach (DynamicProperty dp in ocs[0].propSet)
                {
                    int index = Array.IndexOf(properties, dp.name);
                    if (index >= 0)
                    {
                        result[index] = dp.val;
                    }
                }
            }
            return result;
        }

        public static object GetDynamicProperty(VimService svc, ManagedObjectReference propCol, ManagedObjectReference mor, string propName)
        {
            ServiceContent sc = new ServiceContent();
            sc.propertyCollector = propCol;
            return getProperties(svc, sc, mor, new string[] { propName })[0];
        }

        public static ManagedObjectReference GetMoRefProp(VimService svc, ManagedObjectReference propCol, ManagedObjectReference mor, string propName)
        {
            return (ManagedObjectReference)GetDynamicProperty(svc, propCol, mor, propName);
        }

        static TraversalSpec Traversal(string name, string type, string path, params string[] next)
        {
            TraversalSpec ts = new TraversalSpec();
            ts.name = name;
            ts.type = type;
            ts.path = path;
            ts.skip = false;
            ts.selectSet = Array.ConvertAll(next, n => { SelectionSpec s = new SelectionSpec(); s.name = n; return s; });
            return ts;
        }

        /// <summary>
        /// Objects of the given type (with their names) below root, or below the root folder when
        /// root is null: folders, datacenters, compute resources, hosts, resource pools and VMs.
        /// </summary>
        static ObjectContent[] GetDecendents(VimService svc, ManagedObjectReference propCol, ManagedObjectReference rootFolder, ManagedObjectReference root, string type)
        {
            PropertySpec propSpec = new PropertySpec();
            propSpec.type = type;
            propSpec.pathSet = new string[] { "name" };
            ObjectSpec objSpec = new ObjectSpec();
            objSpec.obj = root ?? rootFolder;
            objSpec.skip = true;
            objSpec.selectSet = new SelectionSpec[] {
                Traversal("visitFolders", "Folder", "childEntity", "visitFolders", "dcToHf", "dcToVmf", "crToH", "crToRp", "rpToRp", "rpToVm"),
                Traversal("dcToHf", "Datacenter", "hostFolder", "visitFolders"),
                Traversal("dcToVmf", "Datacenter", "vmFolder", "visitFolders"),
                Traversal("crToH", "ComputeResource", "host"),
                Traversal("crToRp", "ComputeResource", "resourcePool", "rpToRp", "rpToVm"),
                Traversal("rpToRp", "ResourcePool", "resourcePool", "rpToRp", "rpToVm"),
                Traversal("rpToVm", "ResourcePool", "vm")
            };
            PropertyFilterSpec spec = new PropertyFilterSpec();
            spec.propSet = new PropertySpec[] { propSpec };
            spec.objectSet = new ObjectSpec[] { objSpec };
            return svc.RetrieveProperties(propCol, new PropertyFilterSpec[] { spec }) ?? new ObjectContent[0];
        }

        public static ArrayList GetDecendentMoRefs(VimService svc, ManagedObjectReference propCol, ManagedObjectReference rootFolder, ManagedObjectReference root, string type)
        {
            ArrayList mors = new ArrayList();
            foreach (ObjectContent oc in GetDecendents(svc, propCol, rootFolder, root, type))
            {
                mors.Add(oc.obj);
            }
            return mors;
        }

        public static ArrayList GetDecendentMoRefs1(VimService svc, ManagedObjectReference propCol, ManagedObjectReference rootFolder, ManagedObjectReference root, string type)
        {
            return GetDecendentMoRefs(svc, propCol, rootFolder, root, type);
        }

        public static ManagedObjectReference GetFirstDecendentMoRef(VimService svc, ManagedObjectReference propCol, ManagedObjectReference rootFolder, ManagedObjectReference root, string type)
        {
            ArrayList mors = GetDecendentMoRefs(svc, propCol, rootFolder, root, type);
            return mors.Count > 0 ? (ManagedObjectReference)mors[0] : null;
        }

        /// <summary>
        /// The object of the given type and name below root; null when there is none.
        /// </summary>
        public static ManagedObjectReference GetDecendentMoRef(VimService svc, ManagedObjectReference propCol, ManagedObjectReference rootFolder, ManagedObjectReference root, string type, string name)
        {
            foreach (ObjectContent oc in GetDecendents(svc, propCol, rootFolder, root, type))
            {
                if (oc.propSet != null && oc.propSet.Length > 0 && name != null && name.Equals(oc.propSet[0].val))
                {
                    return oc.obj;
                }
            }
            return null;
        }

        /// <summary>
        /// Waits until the task has ended and returns its state: "success" or "error".
        /// </summary>
        public static string WaitForTask(VimService svc, ManagedObjectReference propCol, ManagedObjectReference task)
        {
            while (true)
            {
                TaskInfo info = (TaskInfo)GetDynamicProperty(svc, propCol, task, "info");
                if (info.state == TaskInfoState.success || info.state == TaskInfoState.error)
                {
                    return info.state.ToString();
                }
                Thread.Sleep(500);
            }
        }
    }
}
