// Stand-in for ServiceUtilV25 of VMware's vSphere SDK sample library AppUtil: property reads,
// inventory searches and task waits through the property collector of the 023 proxy.
using System;
using System.Collections;
using Vim25Api;

namespace AppUtil
{
    public class ServiceUtilV25
    {
        private SvcConnectionV25 _connection;

        public ServiceUtilV25(SvcConnectionV25 connection)
        {
            _connection = connection;
        }

        public ObjectContent[] GetObjectProperties(ManagedObjectReference collector,
            ManagedObjectReference mobj, string[] properties)
        {
            if (mobj == null)
            {
                return null;
            }
            PropertySpec pSpec = new PropertySpec();
            pSpec.type = mobj.type;
            pSpec.all = properties == null || properties.Length == 0;
            pSpec.allSpecified = true;
            pSpec.pathSet = properties;
            ObjectSpec oSpec = new ObjectSpec();
            oSpec.obj = mobj;
            PropertyFilterSpec spec = new PropertyFilterSpec();
            spec.propSet = new PropertySpec[] { pSpec };
            spec.objectSet = new ObjectSpec[] { oSpec };
            return _connection._service.RetrieveProperties(collector ?? _connection._sic.propertyCollector,
                new PropertyFilterSpec[] { spec });
        }

        public object GetDynamicProperty(ManagedObjectReference mor, string propertyName)
        {
            ObjectContent[] ocs = GetObjectProperties(null, mor, new string[] { propertyName });
            if (ocs != null && ocs.Length > 0 && ocs[0].propSet != null)
            {
                foreach (DynamicProperty dp in ocs[0].propSet)
                {
                    if (dp.name == propertyName)
                    {
                        return dp.val;
                    }
                }
            }
            return null;
        }

        public ManagedObjectReference GetMoRefProp(ManagedObjectReference objMor, string propName)
        {
            return (ManagedObjectReference)GetDynamicProperty(objMor, propName);
        }

        private static SelectionSpec Select(string name)
        {
            SelectionSpec s = new SelectionSpec();
            s.name = name;
            return s;
        }

        private static TraversalSpec Traversal(string name, string type, string path, params string[] next)
        {
            TraversalSpec ts = new TraversalSpec();
            ts.name = name;
            ts.type = type;
            ts.path = path;
            ts.selectSet = Array.ConvertAll(next, Select);
            return ts;
        }

        /// <summary>Traversal through folders, datacenters, compute resources and resource pools.</summary>
        private static SelectionSpec[] BuildFullTraversal()
        {
            return new SelectionSpec[] {
                Traversal("visitFolders", "Folder", "childEntity",
                    "visitFolders", "dcToHf", "dcToVmf", "dcToDs", "crToH", "crToRp", "rpToRp", "rpToVm"),
                Traversal("dcToHf", "Datacenter", "hostFolder", "visitFolders"),
                Traversal("dcToVmf", "Datacenter", "vmFolder", "visitFolders"),
                Traversal("dcToDs", "Datacenter", "datastore"),
                Traversal("crToH", "ComputeResource", "host"),
                Traversal("crToRp", "ComputeResource", "resourcePool", "rpToRp", "rpToVm"),
                Traversal("rpToRp", "ResourcePool", "resourcePool", "rpToRp", "rpToVm"),
                Traversal("rpToVm", "ResourcePool", "vm")
            };
        }

        private ObjectContent[] FindDecendents(ManagedObjectReference root, string type, string[] props)
        {
            PropertySpec pSpec = new PropertySpec();
            pSpec.type = type;
            pSpec.pathSet = props;
            ObjectSpec oSpec = new ObjectSpec();
            oSpec.obj = root ?? _connection._sic.rootFolder;
            oSpec.selectSet = BuildFullTraversal();
            PropertyFilterSpec spec = new PropertyFilterSpec();
            spec.propSet = new PropertySpec[] { pSpec };
            spec.objectSet = new ObjectSpec[] { oSpec };
            return _connection._service.RetrieveProperties(_connection._sic.propertyCollector,
                new PropertyFilterSpec[] { spec }) ?? new ObjectContent[0];
        }

        /// <summary>Every object of the type below root, each as { reference }.</summary>
        public ArrayList GetDecendentMoRefs(ManagedObjectReference root, string type)
        {
            ArrayList mors = new ArrayList();
            foreach (ObjectContent oc in FindDecendents(root, type, new string[0]))
            {
                mors.Add(new object[] { oc.obj });
            }
            return mors;
        }

        /// <summary>The first object of the type below root with the given name, or null.</summary>
        public ManagedObjectReference GetDecendentMoRef(ManagedObjectReference root, string type, string name)
        {
            foreach (ObjectContent oc in FindDecendents(root, type, new string[] { "name" }))
            {
                if (oc.propSet != null && oc.propSet.Length > 0 && name.Equals(oc.propSet[0].val))
                {
                    return oc.obj;
                }
            }
            return null;
        }

        /// <summary>
        /// Waits on a property filter until one of the endWaitProps (matched by its last path
        /// element) takes one of its expected values; returns the last values of filterProps.
        /// </summary>
        public object[] WaitForValues(ManagedObjectReference objmor, string[] filterProps,
            string[] endWaitProps, object[][] expectedVals)
        {
            VimService service = _connection._service;
            ManagedObjectReference pc = _connection._sic.propertyCollector;
            object[] filterVals = new object[filterProps.Length];
            object[] endVals = new object[endWaitProps.Length];
            PropertySpec pSpec = new PropertySpec();
            pSpec.type = objmor.type;
            pSpec.pathSet = filterProps;
            ObjectSpec oSpec = new ObjectSpec();
            oSpec.obj = objmor;
            PropertyFilterSpec spec = new PropertyFilterSpec();
            spec.propSet = new PropertySpec[] { pSpec };
            spec.objectSet = new ObjectSpec[] { oSpec };
            ManagedObjectReference filter = service.CreateFilter(pc, spec, true);
            string version = "";
            bool reached = false;
            while (!reached)
            {
                UpdateSet updateset = service.WaitForUpdates(pc, version);
                version = updateset.version;
                if (updateset.filterSet == null)
                {
                    continue;
                }
                foreach (PropertyFilterUpdate pfu in updateset.filterSet)
                {
                    foreach (ObjectUpdate ou in pfu.objectSet ?? new ObjectUpdate[0])
                    {
                        foreach (PropertyChange pc2 in ou.changeSet ?? new PropertyChange[0])
                        {
                            for (int i = 0; i < filterProps.Length; i++)
                            {
                                if (pc2.name == filterProps[i])
                                {
                                    filterVals[i] = pc2.val;
                                }
                            }
                            for (int i = 0; i < endWaitProps.Length; i++)
                            {
                                if (pc2.name == endWaitProps[i] || pc2.name.EndsWith("." + endWaitProps[i]))
                                {
                                    endVals[i] = pc2.val;
                                }
                            }
                        }
                    }
                }
                for (int i = 0; i < endVals.Length && !reached; i++)
                {
                    reached = endVals[i] != null && Array.IndexOf(expectedVals[i], endVals[i]) >= 0;
                }
            }
            service.DestroyPropertyFilter(filter);
            return filterVals;
        }

        /// <summary>"SUCCESS" when the task ends in success, else "FAILURE".</summary>
        public string WaitForTask(ManagedObjectReference taskmor)
        {
            object[] result = WaitForValues(taskmor, new string[] { "info.state" }, new string[] { "state" },
                new object[][] { new object[] { TaskInfoState.success, TaskInfoState.error } });
            return TaskInfoState.success.Equals(result[0]) ? "SUCCESS" : "FAILURE";
        }
    }
}
