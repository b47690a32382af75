/*
 * Implements a set of NAS management calls over the device's CGI interface, derived from
 * NasCgiEsV210. GetFeatureSet answers locally with fixed values. The other methods follow one
 * path: send an HTTP request through the inherited GetResponseByGet or GetResponseByPost, read the
 * XML reply forward-only, and check authPassed. If that check fails, they call ReLogin and repeat
 * themselves once, then read the result element. Every outcome is reported through the inherited
 * _resultCode and _resultMsg fields, so after a call that returned null or nothing, those fields
 * are the only way to tell what went wrong.
 */
using System;
using System.Net;
using System.Xml;
using System.Collections.Generic;
using log4net;

namespace ZENRATEC.RemoteAPI.Nas
{
    internal class NasCgiEsV211 : NasCgiEsV210
    {
        /// <summary>
        /// Logger for this class alone; its messages carry the NasCgiEsV211 name rather than the
        /// base class's.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(typeof(NasCgiEsV211));

        public NasCgiEsV211(NAS nas) : base(nas) { }
        /// <summary>
        /// Builds the client with a result code and message already set, so the result fields hold
        /// these values until the first call overwrites them.
        /// </summary>
        public NasCgiEsV211(NAS nas, int resultCode, string resultMsg) : base(nas)
        {
            this._resultCode = resultCode;
            this._resultMsg  = resultMsg;

        }

        /// <summary>
        /// Sends no request: it fills a fresh feature set with fixed values, stores it on the NAS
        /// object, and returns what was stored. It always sets the result to success.
        /// </summary>
        override
        public NAS.StructFeatureSet GetFeatureSet()
        {
            NAS.StructFeatureSet set = new NAS.StructFeatureSet();
            set.hal = 1;
            set.lvm = 1;
            set.fileBasedIscsiLun = 0;
            set.blockBasedIscsiLun = 1;
            set.storagePool = 1;
            set.maxStoragePool = 256;
            set.maxIscsiLun = 1023;
            set.maxVolume = 1023;
            set.alua = 1;
            set.dedupLun = 1;
            set.compressLun = 1;
            set.adminGroupAllow = 1;
            set.ipv6ForSnapshotAgent = 1;
            set.isSupportQoS = 1;

            // The set is saved on the NAS object before returning, so callers can also read it
            // later from _nas.FeatureSet.
            this._nas.FeatureSet = set;
            this._resultCode = 0;
            this._resultMsg = "n/a";

            return this._nas.FeatureSet;
        }

        /// <summary>
        /// Creates an NFS-only share on an existing pool through the share wizard request. Nothing
        /// is returned; the result fields carry the outcome, with 0 meaning the device accepted the
        /// share.
        /// </summary>
        override public  void CreateNfsShareOnPool(string shareName, string volcapacity, string poolname, int allocatedType, int ssdCache, int compress, string dedupType, string profile, int timeout = 30000)
        {
            try
            {
                // A thick volume (allocatedType 0) with any dedup value other than "off" is
                // refused before any request is sent. For example, allocatedType 0 with dedupType
                // "on" throws here; the catch below turns that into ERROR_MISC_UNKNOWN, and the
                // message only reaches the console. A null dedupType also ends in that catch.
                if (allocatedType == 0  && !dedupType.Equals("off") )
                {
                    throw new Exception("Thick provision volumn is not allowed with dedup option");
                }
                
                // Fills the wizard's form fields. compress 1 becomes "on" and any other value
                // "off". allocatedType is sent as thin_pro and ssdCache as the cache number. NFS
                // is the only protocol enabled and recycle bin is on. The argument values are
                // inserted exactly as given.
                String postData = String.Format("vol_name={0}&vol_size={1}&pool_name={2}&thin_pro={3}&hidden=1&threshold=80&dedup={4}&compression={5}&cache={6}&nfs_enable=1&cifs_enable=0&afp_enable=0&ftp_enable=0&encryption=0&password=&password_save=0&comment=&oplocks=1&sync=always&wizard_filter=&user_wizard_filter=&userd_len=0&userw_len=0&useno_len=0&access_r=setup_users&img_file_path=&path_type=auto&recycle_bin=1&recycle_bin_administrators_only=0&performance_profile={7}", shareName,  volcapacity,  poolname ,  allocatedType,  dedupType,(compress == 1) ? "on": "off",  ssdCache,  profile);

                using (HttpWebResponse response = GetResponseByPost("/cgi-bin/wizReq.cgi", "wiz_func=share_create&action=add_share", postData, timeout))
                {
                    // A null response means no reply was obtained, so the reply is not parsed and
                    // the null-response code is set instead.
                    if (null == response)
                    {
                        this._resultCode = ERROR_MISC_CGI_NULL_RESPONSE;
                        this._resultMsg = "null response of request.";
                        return;
                    }

                    using (XmlReader xmlRead = XmlReader.Create(response.GetResponseStream()))
                    {
                        // authPassed is read before anything else because the reader only moves
                        // forward. If it is anything other than "1", the session is treated as
                        // expired.
                        xmlRead.ReadToFollowing("authPassed");
                        if ("1" != xmlRead.ReadString())
                        {
                            // The call is repeated once after a successful login. The retry uses
                            // DEFAULT_TIMEOUT, not the caller's timeout. If authPassed stays off,
                            // the retry ends with ERROR_MISC_LOGIN.
                            if (ReLogin())
                            {
                                try { CreateNfsShareOnPool(shareName, volcapacity, poolname, allocatedType, ssdCache, compress, dedupType, profile, DEFAULT_TIMEOUT); } finally { this._reLogin = false; }
                            }
                            // Returns with whatever result the retry set. If the login failed, the
                            // result fields hold the login's error.
                            return;
                        }

                        // Success is a result of exactly 0; a refused share (name taken, no such
                        // pool) is reported as ERROR_MISC_UNKNOWN.
                        xmlRead.ReadToFollowing("result");
                        // A result that is missing or not a number makes int.Parse throw, which
                        // the catch below reports as ERROR_MISC_UNKNOWN.
                        if (0 == int.Parse(xmlRead.ReadString()))
                        {
                            this._resultCode = 0;
                            this._resultMsg = "n/a";
                        }
                        else
                        {
                            this._resultCode = ERROR_MISC_UNKNOWN;
                            this._resultMsg = "Fail to create NFS share.";
                        }
                    }
                }

            }
            catch (Exception exc)
            {
                // Every failure in this method, including the thick-with-dedup check, ends here
                // with the same generic code. The exception text goes to the console, not the
                // logger.
                Console.Write(exc);
                this._resultCode = ERROR_MISC_UNKNOWN;
                this._resultMsg = "unknow error";
                return;
            }

        }

        /// <summary>
        /// Lists the FC target groups: each group's index, name, targets and LUN indexes. The list
        /// is returned only when the device reports result 0; every failure returns null, with the
        /// reason in the result fields.
        /// </summary>
        override
        public List<NAS.FcGroupInfo> GetFcGroupList(int timeout = 30000)
        {
            try
            {
                string apiPath = "/cgi-bin/disk/fc_target.cgi"; 
                string command = "func=get_target_group_list";

                // This call uses GET, while the other FC calls here use POST.
                using (HttpWebResponse response = base.GetResponseByGet(apiPath, command, timeout))
                {
                    if (null == response)
                    {
                        this._resultCode = ERROR_MISC_CGI_NULL_RESPONSE;
                        this._resultMsg = "null response of request";
                        return null;
                    }

                    using (XmlReader xmlRead = XmlReader.Create(response.GetResponseStream()))
                    {
                        xmlRead.ReadToFollowing("authPassed");
                        if ("1" != xmlRead.ReadString())
                        {
                            // Logs in again and retries once with the same timeout; refused
                            // again, it ends with ERROR_MISC_LOGIN.
                            if (ReLogin())
                            {
                                try { return GetFcGroupList(timeout); } finally { this._reLogin = false; }
                            }
                            return null;
                        }

                        // If the reply has no TargetGroupList, the reader ends up off any element
                        // and ReadSubtree throws. The catch then returns null with
                        // ERROR_MISC_UNKNOWN.
                        xmlRead.ReadToFollowing("TargetGroupList");
                        List<NAS.FcGroupInfo> grpInfos = new List<NAS.FcGroupInfo>();
                        // Each ReadSubtree reader is limited to the element it starts on. Closing
                        // it leaves the parent reader at that element's end, so the next
                        // ReadToFollowing call carries on after it.
                        XmlReader xmlGs = xmlRead.ReadSubtree();
                        while (xmlGs.ReadToFollowing("TargetGroupInfo"))
                        {
                            XmlReader xmlGroup = xmlGs.ReadSubtree();
                            NAS.FcGroupInfo gInfo = new NAS.FcGroupInfo();
                            // Walks every element inside one TargetGroupInfo. Names not listed in
                            // the switch are passed over.
                            while (xmlGroup.Read())
                            {
                                if (xmlGroup.NodeType == XmlNodeType.Element)
                                {
                                    switch (xmlGroup.Name)
                                    {
                                        case "TargetGroupIndex":
                                            gInfo.index = int.Parse(xmlRead.ReadString());
                                            _log.Error("groupIndex" + gInfo.index);
                                            break;
                                        case "TargetGroupName":
                                            gInfo.name = xmlRead.ReadString();
                                            break;
                                        case "TargetGroupTargetList":
                                            { XmlReader xmlTs = xmlGroup.ReadSubtree();
                                                // A new FcTargetInfo is built and added for each
                                                // TargetInfo element, even when it has neither
                                                // TargetIndex nor TargetWWPN.
                                                while (xmlTs.ReadToFollowing("TargetInfo"))
                                                {
                                                    XmlReader xmlT = xmlTs.ReadSubtree();
                                                    NAS.FcTargetInfo targetInfo = new NAS.FcTargetInfo();
                                                    while (xmlT.Read())
                                                    {
                                                        if (xmlT.NodeType == XmlNodeType.Element)
                                                        {
                                                            switch (xmlT.Name)
                                                            {
                                                                case "TargetIndex":
                                                                    targetInfo.index = int.Parse(xmlRead.ReadString());
                                                                    break;
                                                                case "TargetWWPN":
                                                                    targetInfo.wwpn = xmlRead.ReadString();
                                                                    break;
                                                            }
                                                        }
                                                    } // for each target

                                                    gInfo.targetList.Add(targetInfo);

                                                } // out target
                                            }
                                            break;

                                        case "TargetGroupLUNList":
                                            {
                                            XmlReader xmlLs = xmlGroup.ReadSubtree();
                                            // Adds each LUNIndex number in document order. For
                                            // example, LUNIndex elements 0 and 3 give a lunList of
                                            // [0, 3]. A value that is not a number throws and is
                                            // caught below.
                                            while( xmlLs.ReadToFollowing("LUNIndex") )
                                            {
                                                gInfo.lunList.Add( int.Parse(xmlLs.ReadString()) );
                                            }
                                            }
                                            break;
                                    }// switch in group
                                }
                            }// for each group

                            // The group is added after its whole subtree has been read, so a group
                            // that lacks some fields is still listed with their default values.
                            grpInfos.Add(gInfo);

                            xmlGroup.Close();
                        }// out group

                        // Closing the group-list reader moves the main reader past
                        // TargetGroupList, so the result element is looked for only after the
                        // groups.
                        xmlGs.Close();

                        xmlRead.ReadToFollowing("result");
                        if (0 == int.Parse(xmlRead.ReadString()))
                        {
                            this._resultCode = 0;
                            this._resultMsg = "N/A";
                            return grpInfos;
                        }
                        else
                        {
                            // A nonzero result throws away the groups already parsed and returns
                            // null with ERROR_FC_GET_ADAPTER_PORT_LIST.
                            this._resultCode = ERROR_FC_GET_ADAPTER_PORT_LIST;
                            this._resultMsg = "Fail to get fc adapter port list.";
                            _log.Error(_resultMsg);
                            return null;
                        }
                    } // using
                } // using
            }
            catch (Exception exc)
            {
                // Any exception, including a parse error partway through the groups, returns null
                // with ERROR_MISC_UNKNOWN and no partial list.
                _log.Error(exc.ToString());
                this._resultCode = ERROR_MISC_UNKNOWN;
                this._resultMsg = "Unknown Error";
            }

            return null;
        }


        /// <summary>
        /// Turns one LUN in an FC target group on or off. The enabled flag picks the enable_lun or
        /// disable_lun function, and the result fields carry the outcome.
        /// </summary>
        override
        public void EditFcLunStatus(string groupName, string lunName, bool enabled, int timeout = 30000)
        {
            try
            {
                string apiPath = "/cgi-bin/disk/fc_target.cgi";
                string command = "func="+( enabled ? "enable_lun" : "disable_lun");
                // The LUN and group names are sent in the POST body. The function name goes in the
                // command part of the request.
                String postData = String.Format("LUNName={0}&trgtGName={1}",lunName,groupName);

                using (HttpWebResponse response = base.GetResponseByPost(apiPath, command, postData, timeout))
                {
                    if (null == response)
                    {
                        this._resultCode = ERROR_MISC_CGI_NULL_RESPONSE;
                        this._resultMsg = "null response of request.";
                        return;
                    }

                    using (XmlReader xmlRead = XmlReader.Create(response.GetResponseStream()))
                    {
                        xmlRead.ReadToFollowing("authPassed");
                        if ("1" != xmlRead.ReadString())
                        {
                            if (ReLogin())
                            {
                                // Retries once with the caller's timeout after logging in again;
                                // refused again, it ends with ERROR_MISC_LOGIN.
                                try { EditFcLunStatus(groupName,lunName,enabled, timeout); } finally { this._reLogin = false; }
                            }
                            return;
                        }

                        xmlRead.ReadToFollowing("result");
                        // Only result 0 counts as success. Any other number sets
                        // ERROR_FC_EDIT_LUN_STATUS with a message naming the action, for example
                        // "Fail to disable FC LUN".
                        if (0 == int.Parse(xmlRead.ReadString()))
                        {
                            this._resultCode = 0;
                            this._resultMsg = "N/A";
                            return;
                        }
                        else
                        {
                            this._resultCode = ERROR_FC_EDIT_LUN_STATUS;
                            this._resultMsg = "Fail to " + (enabled ? "enable" : "disable") + " FC LUN";
                            _log.Error(_resultMsg);
                            return ;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Parse errors, including a result that is missing or not a number, end here as
                // ERROR_MISC_UNKNOWN.
                _log.Error(exc);
                this._resultCode = ERROR_MISC_UNKNOWN;
                this._resultMsg = "unknow error";
                return;
            }

        }

        /// <summary>
        /// Lists every FC adapter port on the device, across all AdptInfo blocks, into one flat
        /// list. Null is returned on any failure, with the reason in the result fields.
        /// </summary>
        override
        public List<NAS.FcAdapterPortInfo> GetFcAdapterList(int timeout = 30000)
        {
            try
            {
                // generate urlString
                string apiPath = "/cgi-bin/disk/fc_target.cgi";
                string store = "store=adapterList";
                string command = "func=get_fc_adapter_info";

                // The arguments are passed in this order: "store=adapterList" goes where the other
                // calls put the command, and "func=get_fc_adapter_info" goes in the POST body.
                using (HttpWebResponse response = base.GetResponseByPost(apiPath, store, command, timeout))
                {
                    if (null == response)
                    {
                        this._resultCode = ERROR_MISC_CGI_NULL_RESPONSE;
                        this._resultMsg = "null response of request.";
                        return null;
                    }

                    using (XmlReader xmlRead = XmlReader.Create(response.GetResponseStream()))
                    {
                        xmlRead.ReadToFollowing("authPassed");
                        if ("1" != xmlRead.ReadString())
                        {
                            // Logs in again and repeats the call once with the caller's timeout.
                            // The finally clears _reLogin even if that repeat throws.
                            if (ReLogin())
                            {
                                try { return GetFcAdapterList(timeout); } finally { this._reLogin = false; }
                            }
                            return null;
                        }

                        // If the reply has no AdptInfo, ReadSubtree below throws because the
                        // reader is not on an element. That ends in the catch as
                        // ERROR_MISC_UNKNOWN.
                        xmlRead.ReadToFollowing("AdptInfo");
                        List<NAS.FcAdapterPortInfo> portInfos = new List<NAS.FcAdapterPortInfo>();
                        // Each pass reads one AdptInfo block. The loop continues only while the
                        // element right after the previous block is another AdptInfo.
                        do
                        {
                        XmlReader xmlAdpt = xmlRead.ReadSubtree();
                        while ( xmlAdpt.ReadToFollowing("AdptPortInfo"))
                        {
                            XmlReader xmlPInfo = xmlAdpt.ReadSubtree();
                            NAS.FcAdapterPortInfo info = new NAS.FcAdapterPortInfo();
                            // Fills one port from its child elements. Whichever of AdptCtrl and
                            // AdptWWPN comes later in the element sets Wwpn. Every AdptFabricWWPN
                            // is added to ConnectedWwpns.
                            while (xmlPInfo.Read())
                            {
                                if (xmlPInfo.NodeType == XmlNodeType.Element)
                                {
                                    switch(xmlPInfo.Name)
                                    {
                                        case "AdptCtrl":
                                            info.Wwpn = xmlRead.ReadString();
                                            break;
                                        case "AdptHBA":
                                            info.Hba = int.Parse(xmlRead.ReadString());
                                            break;
                                        case "AdptPort":
                                            info.Port = int.Parse(xmlRead.ReadString());
                                            break;
                                        case "AdptPortStatus":
                                            info.Status = int.Parse(xmlRead.ReadString());
                                            break;
                                        case "AdptWWPN":
                                            info.Wwpn = xmlRead.ReadString();
                                            break;
                                        case "AdptFabricWWPN":
                                            info.ConnectedWwpns.Add(xmlRead.ReadString());
                                            break;
                                    } //end switch
                                    
                                }// end if element
                            } // end for each in port info

                            // The port is added even if some of its fields were absent, so those
                            // fields keep their defaults.
                            portInfos.Add(info);

                            xmlPInfo.Close();
                        }

                        xmlAdpt.Close();
                        // After the subtree is closed, the reader sits on the AdptInfo end tag.
                        // Read moves past it, and MoveToContent skips whitespace, so the loop test
                        // sees the next real element.
                        xmlRead.Read();
                        } while (xmlRead.MoveToContent() == XmlNodeType.Element && xmlRead.Name == "AdptInfo");

                        // If the loop stopped on the result element itself, calling
                        // ReadToFollowing would skip to a later result. So the search runs only
                        // when the reader is somewhere else.
                        if (xmlRead.NodeType != XmlNodeType.Element || xmlRead.Name != "result")
                            xmlRead.ReadToFollowing("result");
                        // A nonzero result returns null and discards the ports already collected.
                        if (0 == int.Parse(xmlRead.ReadString()))
                        {
                            this._resultCode = 0;
                            this._resultMsg = "N/A";
                            return portInfos;
                        }
                        else
                        {
                            this._resultCode = ERROR_FC_GET_ADAPTER_PORT_LIST;
                            this._resultMsg = "Fail to get fc adapter port list.";
                            _log.Error(_resultMsg);
                            return null;
                        }
                    } // using
                } // using
            }
            catch (Exception exc)
            {
                // Any exception here returns null with ERROR_MISC_UNKNOWN; no partial list is
                // kept.
                _log.Error(exc.ToString());
                this._resultCode = ERROR_MISC_UNKNOWN;
                this._resultMsg = "Unknown Error";
            }
            
            return null;
        }
    }
}
