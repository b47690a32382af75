/*
 * Runs datastore searches through a host datastore browser. Each method builds a search spec,
 * starts the server task, blocks until the helper reports the task done, and then reads the result
 * from a task wrapper made by the helper. SearchDatastore_Task returns the paths it found;
 * SearchDatastoreSubFolders_Task only waits for completion.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using AppUtil;
using log4net;
using Vim25Api;

namespace ZENRATEC.Util.VSphere.V51v {
    internal class VsHostDatastoreBrowser : ZENRATEC.Util.VSphere.VsHostDatastoreBrowser {
        public VsHostDatastoreBrowser(VsUtil vsUtil, Vim25Api.ManagedObjectReference vimMor) : base(vsUtil, vimMor) {
        }

        public override List<string> SearchDatastore_Task(string datastore)
        {
            List<string> results = new List<string>();
            // A single FolderFileQuery limits the matches to folders, so the returned paths are
            // folder entries under the given datastore path.
            Vim25Api.HostDatastoreBrowserSearchSpec spec = new Vim25Api.HostDatastoreBrowserSearchSpec
            {
                query = new Vim25Api.FileQuery[]{new Vim25Api.FolderFileQuery()}
            };
            Vim25Api.ManagedObjectReference taskMor = _vsUtil.VimSvc.SearchDatastore_Task(this.VimMor, datastore, spec);
            // The server runs the search as a task; its result is read from the task info once the
            // task has ended.
            _vsUtil.WaitForTaskDone(taskMor);
            VsTask task = (VsTask)_vsUtil.CreateVsTask(taskMor);
            Vim25Api.HostDatastoreBrowserSearchResults searchResults = (Vim25Api.HostDatastoreBrowserSearchResults)task.TaskInfo.result;
            // Only each entry's path is kept, in the order the server returned the entries.
            foreach(Vim25Api.FileInfo fileInfo in searchResults.file) {
                results.Add(fileInfo.path);
            }
            return results;
        }

        public override void SearchDatastoreSubFolders_Task(string datastore) {
            // The spec is left empty, unlike the FolderFileQuery spec used by
            // SearchDatastore_Task.
            Vim25Api.HostDatastoreBrowserSearchSpec spec = new Vim25Api.HostDatastoreBrowserSearchSpec();
            Vim25Api.ManagedObjectReference taskMor = _vsUtil.VimSvc.SearchDatastoreSubFolders_Task(this.VimMor, datastore, spec);
            _vsUtil.WaitForTaskDone(taskMor);
            VsTask task = (VsTask)_vsUtil.CreateVsTask(taskMor);
            // The search results, one per folder searched, are fetched but not returned or stored.
            Vim25Api.HostDatastoreBrowserSearchResults[] searchResults = (Vim25Api.HostDatastoreBrowserSearchResults[])task.TaskInfo.result;
        }
    }
}
