/*
 * Adds another NAS CGI client on top of NasCgiEsV211. It overrides GetFeatureSet,
 * CreateNfsShareOnPool, GetFcGroupList and GetFcAdapterList, and inherits EditFcLunStatus
 * unchanged. Each overridden request follows the same path: send the request through an inherited
 * GET or POST helper and check authPassed in the XML reply. On failure it calls ReLogin and
 * repeats the call once, then reads the numeric result. Outcomes go into the shared _resultCode
 * and _resultMsg fields. A null return or an early return says only that something failed, and
 * those fields say what.
 */
using System;
using System.Net;
using System.Xml;
using System.Collections.Generic;
using log4net;

namespace ZENRATEC.RemoteAPI.Nas
{
    internal class NasCgiEsV220 : NasCgiEsV211
    {
        /// <summary>
        /// Gives this class its own logger, so messages are tagged NasCgiEsV220.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(typeof(NasCgiEsV220));

        public NasCgiEsV220(NAS nas) : base(nas) { }
        /// <summary>
        /// Presets the result fields. They keep these values until a call on this object sets new
        /// ones.
        /// </summary>
        public NasCgiEsV220(NAS nas, int resultCode, string resultMsg) : base(nas) {
            this._resultCode = resultCode;
            this._resultMsg  = resultMsg;

        }

        /// <summary>
        /// Builds the feature set from constants, with no device request, and stores it on the NAS
        /// object. The result is always success.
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

            // The stored copy on _nas is what is returned, so the NAS object and the caller see
            // the same set.
            this._nas.FeatureSet = set;
            this._resultCode = 0;
            this._resultMsg = "n/a";

            return this._nas.FeatureSet;
        }

        /// <summary>
        /// Sends a share-creation wizard request for an NFS-only share on the named pool. The
        /// outcome is left in the result fields, with 0 meaning the device accepted the share.
        /// </summary>
        override public  void CreateNfsShareOnPool(string shareName, string volcapacity, string poolname, int allocatedType, int ssdCache, int compress, string dedupType, string profile, int timeout = 30000)
        {
            try
            {
                // Rejects thick provisioning (allocatedType 0) unless dedupType is exactly "off".
                // The thrown exception is caught below, so the caller sees only
                // ERROR_MISC_UNKNOWN.
                if (allocatedType == 0  && !dedupType.Equals("off") )
                {
                    throw new Exception("Thick provision volumn is not allowed with dedup option");
                }
                
                // The compress flag is written as "on" only when it is 1. allocatedType fills
                // thin_pro, ssdCache fills cache, and profile fills performance_profile. Every
                // other protocol and the encryption fields are sent switched off.
                String postData = String.Format("vol_name={0}&vol_size={1}&pool_name={2}&thin_pro={3}&hidden=1&threshold=80&dedup={4}&compression={5}&cache={6}&nfs_enable=1&cifs_enable=0&afp_enable=0&ftp_enable=0&encryption=0&password=&password_save=0&comment=&oplocks=1&sync=always&wizard_filter=&user_wizard_filter=&userd_len=0&userw_len=0&useno_len=0&access_r=setup_users&img_file_path=&path_type=auto&recycle_bin=1&recycle_bin_administrators_only=0&performance_profile={7}", shareName,  volcapacity,  poolname ,  allocatedType,  dedupType,(compress == 1) ? "on": "off",  ssdCache,  profile);

                using (HttpWebResponse response = GetResponseByPost("/cgi-bin/wizReq.cgi", "wiz_func=share_create&action=add_share", postData, timeout))
                {
                    // Without a response there is nothing to parse, so the method stops with the
                    // null-response code.
                    if (null == response)
                    {
                        this._resultCode = ERROR_MISC_CGI_NULL_RESPONSE;
                        this._resultMsg = "null response of request.";
                        return;
                    }

                    using (XmlReader xmlRead = XmlReader.Create(response.GetResponseStream()))
                    {
                        // The authentication flag comes first in the reply and is read first. Any
                        // value but "1" leads to a new login.
                        xmlRead.ReadToFollowing("authPassed");
                        if ("1" != xmlRead.ReadString())
                        {
                            if (ReLogin())
                            {
                                // The one retry after login uses DEFAULT_TIMEOUT, not timeout;
                                // refused again, it ends with ERROR_MISC_LOGIN.
                                try { CreateNfsShareOnPool(shareName, volcapacity, poolname, allocatedType, ssdCache, compress, dedupType, profile, DEFAULT_TIMEOUT); } finally { this._reLogin = false; }
                            }
                            return;
                        }

                        // Success is a result of exactly 0; a refused share (name taken, no such
                        // pool) is reported as ERROR_MISC_UNKNOWN.
                        xmlRead.ReadToFollowing("result");
                        // A missing or non-numeric result makes int.Parse throw, and the catch
                        // reports it as an unknown error.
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
                // The exception is written to the console rather than logged. The result is always
                // ERROR_MISC_UNKNOWN with a fixed message.
                Console.Write(exc);
                this._resultCode = ERROR_MISC_UNKNOWN;
                this._resultMsg = "unknow error";
                return;
            }

        }

        /// <summary>
        /// Reads the FC target groups with their index, name, targets and LUN indexes. The list is
        /// returned only on result 0; in any other case the return is null and the result fields
        /// explain why.
        /// </summary>
        override
        public List<NAS.FcGroupInfo> GetFcGroupList(int timeout = 30000)
        {
            try
            {
                string apiPath = "/cgi-bin/disk/fc_target.cgi";
                string command = "func=get_target_group_list";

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
                            if (ReLogin())
                            {
                                // Logs in again and retries once with the same timeout; refused
                                // again, it ends with ERROR_MISC_LOGIN.
                                try { return GetFcGroupList(timeout); } finally { this._reLogin = false; }
                            }
                            return null;
                        }

                        // Without a TargetGroupList element, ReadSubtree throws because the reader
                        // is not on an element. The method then returns null with
                        // ERROR_MISC_UNKNOWN.
                        xmlRead.ReadToFollowing("TargetGroupList");
                        List<NAS.FcGroupInfo> grpInfos = new List<NAS.FcGroupInfo>();
                        // Nested subtree readers keep each loop inside its own element. Closing
                        // one moves its parent to the end of that element, ready for the next
                        // sibling search.
                        XmlReader xmlGs = xmlRead.ReadSubtree();
                        while (xmlGs.ReadToFollowing("TargetGroupInfo"))
                        {
                            XmlReader xmlGroup = xmlGs.ReadSubtree();
                            NAS.FcGroupInfo gInfo = new NAS.FcGroupInfo();
                            // Reads every element in the group subtree; elements not named in the
                            // switch are left alone.
                            while (xmlGroup.Read())
                            {
                                if (xmlGroup.NodeType == XmlNodeType.Element)
                                {
                                    switch (xmlGroup.Name)
                                    {
                                        case "TargetGroupIndex":
                                            gInfo.index = int.Parse(xmlRead.ReadString());
                                            break;
                                        case "TargetGroupName":
                                            gInfo.name = xmlRead.ReadString();
                                            break;
                                        case "TargetGroupTargetList":
                                            { XmlReader xmlTs = xmlGroup.ReadSubtree();
                                                // One FcTargetInfo is added for each TargetInfo
                                                // element, whether or not its fields are present.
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
                                            // Collects every LUNIndex in the list in document
                                            // order. For example, indexes 2 and 5 give [2, 5].
                                            while( xmlLs.ReadToFollowing("LUNIndex") )
                                            {
                                                gInfo.lunList.Add( int.Parse(xmlLs.ReadString()) );
                                            }
                                            }
                                            break;
                                    }// switch in group
                                }
                            }// for each group

                            // Each group is added once its subtree is fully read. Fields missing
                            // from the reply keep their default values.
                            grpInfos.Add(gInfo);

                            xmlGroup.Close();
                        }// out group

                        // Closing the outer subtree reader places the main reader after
                        // TargetGroupList, which is where the result search starts.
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
                            // On a nonzero result the parsed groups are dropped, null is returned,
                            // and the error is logged as ERROR_FC_GET_ADAPTER_PORT_LIST.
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
                // Any failure while requesting or parsing ends here and returns null with
                // ERROR_MISC_UNKNOWN.
                _log.Error(exc.ToString());
                this._resultCode = ERROR_MISC_UNKNOWN;
                this._resultMsg = "Unknown Error";
            }

            return null;
        }

        /// <summary>
        /// Flattens the ports of every AdptInfo block into one list. The list is returned only when
        /// the device's result is 0.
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

                // "store=adapterList" is passed where the command normally goes, and
                // "func=get_fc_adapter_info" as the POST body.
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
                            // A failed authentication leads to one new login and a repeat of this
                            // call with the same timeout. The finally resets _reLogin even if that
                            // repeat throws.
                            if (ReLogin())
                            {
                                try { return GetFcAdapterList(timeout); } finally { this._reLogin = false; }
                            }
                            return null;
                        }

                        // If no AdptInfo element exists, the first ReadSubtree throws and the
                        // catch returns null with ERROR_MISC_UNKNOWN.
                        xmlRead.ReadToFollowing("AdptInfo");
                        List<NAS.FcAdapterPortInfo> portInfos = new List<NAS.FcAdapterPortInfo>();
                        // Loops once per AdptInfo block. It stops as soon as the next element
                        // after a block has any other name.
                        do
                        {
                        XmlReader xmlAdpt = xmlRead.ReadSubtree();
                        while ( xmlAdpt.ReadToFollowing("AdptPortInfo"))
                        {
                            XmlReader xmlPInfo = xmlAdpt.ReadSubtree();
                            NAS.FcAdapterPortInfo info = new NAS.FcAdapterPortInfo();
                            // Sets each port field from its element. Wwpn takes whichever of
                            // AdptCtrl or AdptWWPN appears last, and every AdptFabricWWPN is added
                            // to ConnectedWwpns.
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

                            portInfos.Add(info);

                            xmlPInfo.Close();
                        }

                        xmlAdpt.Close();
                        // Moves off the AdptInfo end tag. MoveToContent then skips whitespace, so
                        // the loop condition tests the next element.
                        xmlRead.Read();
                        } while (xmlRead.MoveToContent() == XmlNodeType.Element && xmlRead.Name == "AdptInfo");

                        // When the loop already stopped on result, ReadToFollowing is skipped,
                        // because it would look past the current element for another one.
                        if (xmlRead.NodeType != XmlNodeType.Element || xmlRead.Name != "result")
                            xmlRead.ReadToFollowing("result");
                        // Only result 0 returns the collected ports. Any other number returns null
                        // with ERROR_FC_GET_ADAPTER_PORT_LIST.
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
                // Errors are logged with their full text. The method then returns null with
                // ERROR_MISC_UNKNOWN.
                _log.Error(exc.ToString());
                this._resultCode = ERROR_MISC_UNKNOWN;
                this._resultMsg = "Unknown Error";
            }
            
            return null;
        }
    }
}
