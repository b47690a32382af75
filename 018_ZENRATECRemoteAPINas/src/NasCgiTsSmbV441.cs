/*
 * Manages Fibre Channel targets, port groups, LUN mapping, LUN ACLs and block-based LUN creation
 * on a NAS through its CGI endpoints, and adds a wait for LUN mapping in the derived class. Each
 * remote method builds a func string and parameter string, sends them with GetResponseByPost or
 * GetResponseByGet, and reads the XML reply forward-only: authPassed first, then the data, then
 * result. Outcomes are reported through the shared _resultCode and _resultMsg fields; return
 * values are null, -1 or nothing on failure, so callers read those fields after every call. When
 * authPassed is not "1", ReLogin is tried and on success the method calls itself with the same
 * arguments, clearing _reLogin in a finally. GetFeatureSet returns fixed capabilities without
 * contacting the device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using System.Net;
using System.Xml;
using System.IO;
using System.Threading;

namespace ZENRATEC.RemoteAPI.Nas
{
    /// <summary>
    /// Overrides the V430 behaviour with fixed capabilities and with requests to fc_target.cgi and
    /// iscsi_lun_setting.cgi; every method reports through the result fields inherited from the
    /// base class.
    /// </summary>
    class NasCgiTsSmbV441 : NasCgiTsSmbV430
    {
        /// <summary>
        /// Logger named after this class; the catch blocks and the non-zero result paths below
        /// write to it.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(typeof(NasCgiTsSmbV441));

        public NasCgiTsSmbV441(NAS nas) : base(nas) { }

        /// <summary>
        /// Lets a caller carry an earlier result code and message into the new object; they are
        /// assigned after the base constructor has run, so they replace anything it set.
        /// </summary>
        public NasCgiTsSmbV441(NAS nas, int resultCode, string resultMsg) : base(nas)
        {
            _resultCode = resultCode;
            _resultMsg = resultMsg;
        }


        /// <summary>
        /// Get feature set of TS series.
        /// </summary>
        /// <returns>Feature set.</returns>
        public override NAS.StructFeatureSet GetFeatureSet()
        {
            // No request is sent: the values are fixed here. Flags use 1 for supported and 0 for
            // not supported, and the max fields are upper limits, e.g. 256 storage pools and 1023
            // LUNs or volumes.
            NAS.StructFeatureSet fs = new NAS.StructFeatureSet();
            fs.hal = 1;
            fs.lvm = 1;
            fs.fileBasedIscsiLun = 1;
            fs.blockBasedIscsiLun = 1;
            fs.storagePool = 1;
            fs.maxStoragePool = 256;
            fs.maxIscsiLun = 1023;
            fs.maxVolume = 1023;
            fs.alua = 0;
            fs.dedupLun = 0;
            fs.compressLun = 0;
            fs.adminGroupAllow = 1;
            fs.ipv6ForSnapshotAgent = 1;
            fs.isSupportQoS = 0; //0 indicates not support QoS for file and iSCSI based LUN.

            // The set is stored on the shared NAS object before it is returned, so other code
            // reading _nas.FeatureSet sees the same values, and the result fields are reset to
            // success because nothing here can fail.
            _nas.FeatureSet = fs;
            _resultCode = 0;
            _resultMsg = "n/a";
            return _nas.FeatureSet;
        }

        /// <summary>
        /// This function will get FC target port list
        /// </summary>
        /// <param name="timeout">timeout value (ms) Default is 30 seconds</param>
        /// <returns>a list of FC target port</returns>
        public override List<NAS.FcTargetPortInfo> GetFcTargetPortList(int timeout = 30000)
        {
            // Any exception, including a FormatException from int.Parse on a missing or
            // non-numeric element, ends in the catch below and yields null with
            // ERROR_MISC_UNKNOWN.
            try
            {
                //---------- setup web request
                string baseUrl = @"/cgi-bin/disk/fc_target.cgi";
                // Here the store string is empty and func travels in the item string, while most
                // FC calls below put func in the store string instead.
                string thisStore = "";
                string thisStoreItem = "func=" + "get_target_list";

                // The recursive call after a re-login runs inside these using blocks, so this
                // first response and reader stay open until the repeated request has finished.
                using (HttpWebResponse response = GetResponseByPost(baseUrl, thisStore, thisStoreItem, timeout))
                {
                    // A null response stops the method before the stream is touched.
                    if (response == null)
                    {
                        _resultCode = ERROR_MISC_CGI_NULL_RESPONSE;
                        _resultMsg = "null response of request.";
                        return null;
                    }

                    string strb = "";
                    using (XmlReader reader = XmlReader.Create(response.GetResponseStream()))
                    {
                        #region parsing XML File
                        //---------- Parse the file and display each of the nodes.
                        reader.ReadToFollowing("authPassed");
                        // If authPassed is absent, ReadToFollowing leaves the reader at end of
                        // file and ReadString returns an empty string, which takes the same path
                        // as a failed login.
                        strb = reader.ReadString();
                        // After a successful login the whole request is sent once more and its list
                        // is returned; if authPassed is still not "1", that gives null with
                        // ERROR_MISC_LOGIN. If login fails, null is returned and the result fields
                        // keep whatever Login left in them.
                        if (strb != "1")
                        {
                            //Re-login and re-send the last request.
                            if (ReLogin())
                                try { return GetFcTargetPortList(timeout); } finally { _reLogin = false; }
                            return null;
                        }

                        // If TargetList is missing, or the later result is negative, control falls
                        // through to the final return null without changing the result fields.
                        if (reader.ReadToFollowing("TargetList"))
                        {
                            List<NAS.FcTargetPortInfo> targetList = new List<NAS.FcTargetPortInfo>();

                            // The subtree reader limits the TargetInfo search to TargetList;
                            // closing it afterwards moves the outer reader to the end of
                            // TargetList, so the result search starts after the list.
                            XmlReader subReader = reader.ReadSubtree();
                            while (subReader.ReadToFollowing("TargetInfo"))
                            {
                                XmlReader subReaderNode = subReader.ReadSubtree();
                                var port = new NAS.FcTargetPortInfo();
                                // ReadToFollowing only moves forward, so TargetIndex must come
                                // before TargetWWPN inside each TargetInfo; with the order
                                // reversed the index is still found but the WWPN search runs off
                                // the end of the subtree and Wwpn becomes an empty string.
                                subReaderNode.ReadToFollowing("TargetIndex");
                                // A missing or non-numeric index throws here and aborts the whole
                                // list, not just this entry.
                                port.Index = int.Parse(subReaderNode.ReadString());

                                subReaderNode.ReadToFollowing("TargetWWPN");
                                port.Wwpn = subReaderNode.ReadString();

                                targetList.Add(port);
                                // Closing the node reader advances subReader past this TargetInfo,
                                // so the next ReadToFollowing finds the following entry.
                                subReaderNode.Close();
                            }
                            subReader.Close();
                            reader.ReadToFollowing("result");
                            // Any non-negative result counts as success here, whereas the other FC
                            // calls accept exactly 0. Example: result 2 returns the list; result
                            // -1 returns null with the result fields unchanged.
                            if (int.Parse(reader.ReadString()) >= 0)
                            {
                                _resultCode = 0;
                                _resultMsg = "N/A";
                                return targetList;
                            }
                        }
                        #endregion
                    }//End, using (XmlReader reader = ...
                }//End, using (HttpWebResponse response = ...
            }//End, try
            catch (Exception e)
            {
                // The full exception text goes only to the log; callers see just the generic code
                // and message.
                _log.Error(e.ToString());
                _resultCode = ERROR_MISC_UNKNOWN;
                _resultMsg = "Unknown Error";
            }

            return null;
        }

        /// <summary>
        /// This function will create a FC port group.
        /// </summary>
        /// <param name="name">FC port group name</param>
        /// <param name="timeout">timeout value (ms) Default is 30 seconds</param>
        public override void CreateFcPortGroup(string name, int timeout = 30000)
        {
            // Sends func=add_target_group with the group name and reads only the result element;
            // the group index shown in the sample reply is not read. With no return value, success
            // or failure is visible only through the result fields.
            try
            {
                //---------- setup web request
                string baseUrl = @"/cgi-bin/disk/fc_target.cgi";
                string thisStore = "func=" + "add_target_group";
                string thisStoreItem = "trgtGName=" + name;

                // Unlike GetFcTargetPortList, func goes in the store string and the parameters in
                // the item string.
                using (HttpWebResponse response = GetResponseByPost(baseUrl, thisStore, thisStoreItem, timeout))
                {
                    if (response == null)
                    {
                        _resultCode = ERROR_MISC_CGI_NULL_RESPONSE;
                        _resultMsg = "null response of request.";
                        return;
                    }

                    string strb = "";
                    using (XmlReader reader = XmlReader.Create(response.GetResponseStream()))
                    {
                        #region parsing XML File
                        //---------- Parse the file and display each of the nodes.
                        reader.ReadToFollowing("authPassed");
                        strb = reader.ReadString();
                        if (strb != "1")
                        {
                            //Re-login and re-send the last request.
                            if (ReLogin())
                                try { CreateFcPortGroup(name, timeout); } finally { _reLogin = false; }
                            // Reached after a failed re-login and also after the repeated call
                            // returns; in the latter case the repeated call has already set the
                            // result fields.
                            return;
                        }

                        //<CreateTarGrp><index>1</index><result>0</result></CreateTarGrp>
                        reader.ReadToFollowing("result");
                        // Only exactly 0 is success; any other number sets
                        // ERROR_FC_CREATE_PORT_GROUP and is logged. A missing result element makes
                        // int.Parse throw, which the catch turns into ERROR_MISC_UNKNOWN.
                        if (int.Parse(reader.ReadString()) == 0)
                        {
                            _resultCode = 0;
                            _resultMsg = "N/A";
                            return;
                        }
                        _resultCode = ERROR_FC_CREATE_PORT_GROUP;
                        _resultMsg = "Fail to create FC port group.";
                        _log.Error(_resultMsg);

                        #endregion
                    }//End, using (XmlReader reader = ...
                }//End, using (HttpWebResponse response = ...
            }//End, try
            catch (Exception e)
            {
                _log.Error(e.ToString());
                _resultCode = ERROR_MISC_UNKNOWN;
                _resultMsg = "Unknown Error";
            }
        }

        /// <summary>
        /// This function will add FC target port to FC port Group.
        /// </summary>
        /// <param name="groupName">FC port group name</param>
        /// <param name="wwpn">FC Target Port WWPN</param>
        /// <param name="timeout">timeout value (ms) Default is 30 seconds</param>
        public override void AddFcTargetToGroup(string groupName, string wwpn, int timeout = 30000)
        {
            // Adds one target port, identified by its WWPN such as those returned by
            // GetFcTargetPortList, to a named group.
            try
            {
                //---------- setup web request
                string baseUrl = @"/cgi-bin/disk/fc_target.cgi";
                string thisStore = "func=" + "add_target_to_group";
                // Both values are joined with &. Example: groupName "grp" and wwpn "w1" give
                // "trgtGName=grp&trgtWWPN=w1".
                string thisStoreItem = string.Format("trgtGName={0}&trgtWWPN={1}", groupName, wwpn);

                using (HttpWebResponse response = GetResponseByPost(baseUrl, thisStore, thisStoreItem, timeout))
                {
                    if (response == null)
                    {
                        _resultCode = ERROR_MISC_CGI_NULL_RESPONSE;
                        _resultMsg = "null response of request.";
                        return;
                    }

                    string strb = "";
                    using (XmlReader reader = XmlReader.Create(response.GetResponseStream()))
                    {
                        #region parsing XML File
                        //---------- Parse the file and display each of the nodes.
                        reader.ReadToFollowing("authPassed");
                        strb = reader.ReadString();
                        if (strb != "1")
                        {
                            //Re-login and re-send the last request.
                            if (ReLogin())
                                try { AddFcTargetToGroup(groupName, wwpn, timeout); } finally { _reLogin = false; }
                            return;
                        }

                        //<CreateTarGrp><index>1</index><result>0</result></CreateTarGrp>
                        reader.ReadToFollowing("result");
                        // Same rule as CreateFcPortGroup: only a result of 0 clears the result
                        // fields to success; other values set ERROR_FC_ADD_TARGET_TO_GROUP.
                        if (int.Parse(reader.ReadString()) == 0)
                        {
                            _resultCode = 0;
                            _resultMsg = "N/A";
                            return;
                        }
                        _resultCode = ERROR_FC_ADD_TARGET_TO_GROUP;
                        _resultMsg = "Fail to add FC target to group.";
                        _log.Error(_resultMsg);

                        #endregion
                    }//End, using (XmlReader reader = ...
                }//End, using (HttpWebResponse response = ...
            }//End, try
            catch (Exception e)
            {
                _log.Error(e.ToString());
                _resultCode = ERROR_MISC_UNKNOWN;
                _resultMsg = "Unknown Error";
            }
        }

        /// <summary>
        /// Asks iscsi_lun_setting.cgi to create a block-based LUN in a storage pool and returns the
        /// number the device puts in result, or -1 when no usable reply arrives. A negative device
        /// value is returned as is together with ERROR_ISCSI_LUN_INDEX, so callers should check
        /// both the value and _resultCode.
        /// </summary>
        public override int CreateBlockBasedLun(int allocatedType, string name, int capacity, string poolId, string sectorSize, int ssdCache, int compress, int dedup, int timeout = 30000)
        {
            try
            {
                //---------- setup web request
                string baseUrl = @"/cgi-bin/disk/iscsi_lun_setting.cgi";
                string thisStore = "func=" + "add_lun";
                // The name fills both LUNName and LUNPath, lv_threshold is fixed at 80 and FileIO
                // at no, and only ssdCache 1 maps to yes. Example: allocatedType 1, name "lun1",
                // capacity 100, poolId "1", sectorSize "512", ssdCache 0 give
                // LUNThinAllocate=1&LUNName=lun1&LUNPath=lun1&LUNCapacity=100&poolID=1&LUNSectorSize=512&lv_threshold=80&lv_ifssd=no&FileIO=no.
                string thisStoreItem = string.Format(
                    "LUNThinAllocate={0}&LUNName={1}&LUNPath={1}&LUNCapacity={2}&poolID={3}&LUNSectorSize={4}&lv_threshold=80&lv_ifssd={5}&FileIO=no",
                    allocatedType, name, capacity, poolId, sectorSize,
                    (ssdCache == 1) ? "yes" : "no");

                using (HttpWebResponse response = GetResponseByPost(baseUrl, thisStore, thisStoreItem, timeout))
                {
                    if (response == null)
                    {
                        _resultCode = ERROR_MISC_CGI_NULL_RESPONSE;
                        _resultMsg = "null response of request.";
                        return -1;
                    }

                    string strb = "";
                    using (XmlReader reader = XmlReader.Create(response.GetResponseStream()))
                    {
                        #region parsing XML File
                        //---------- Parse the file and display each of the nodes.
                        reader.ReadToFollowing("authPassed");
                        strb = reader.ReadString();
                        if (strb != "1")
                        {
                            //Re-login and re-send the last request.
                            if (ReLogin())
                                try { return CreateBlockBasedLun(allocatedType, name, capacity, poolId, sectorSize, ssdCache, compress, dedup, timeout); } finally { _reLogin = false; }
                            // -1 is also the value for a null response and for an exception, so
                            // the return value alone doesn't tell these cases apart; _resultCode
                            // does.
                            return -1;
                        }
                        reader.ReadToFollowing("result");
                        // Here result carries the new LUN index rather than a status. Example: a
                        // reply of 3 returns 3 with code 0; a reply of -2 returns -2 with
                        // ERROR_ISCSI_LUN_INDEX.
                        int index = int.Parse(reader.ReadString());
                        if (index < 0)
                        {
                            _resultCode = ERROR_ISCSI_LUN_INDEX;
                            _resultMsg = "error LUN index.";
                        }
                        else
                        {
                            _resultCode = 0;
                            _resultMsg = "n/a";
                        }
                        return index;
                        #endregion
                    }//End, using (XmlReader reader = ...
                }//End, using (HttpWebResponse response = ...
            }//End, try
            catch (Exception e)
            {
                _log.Error(e);
                _resultCode = ERROR_MISC_UNKNOWN;
                _resultMsg = "unknow error";
            }

            return -1;
        }

        /// <summary>
        /// This function will map LUN to FC port group.
        /// </summary>
        /// <param name="lunName">LUN name</param>
        /// <param name="groupName">Fc port group name</param>
        /// <param name="timeout">timeout</param>
        public override void MapLunToFcGroup(string lunName, string groupName, int timeout = 30000)
        {
            // Sends map_lun_target_group with the group and LUN names; whether they exist is
            // decided by the device and shows up only as a non-zero result.
            try
            {
                //---------- setup web request
                string baseUrl = @"/cgi-bin/disk/fc_target.cgi";
                string thisStore = "func=" + "map_lun_target_group";
                // The string lists the group first and the LUN second, the reverse of this
                // method's argument order. Example: lunName "L" and groupName "G" give
                // "trgtGName=G&LUNName=L".
                string thisStoreItem = string.Format("trgtGName={0}&LUNName={1}", groupName, lunName);

                using (HttpWebResponse response = GetResponseByPost(baseUrl, thisStore, thisStoreItem, timeout))
                {
                    if (response == null)
                    {
                        _resultCode = ERROR_MISC_CGI_NULL_RESPONSE;
                        _resultMsg = "null response of request.";
                        return;
                    }

                    string strb = "";
                    using (XmlReader reader = XmlReader.Create(response.GetResponseStream()))
                    {
                        #region parsing XML File
                        //---------- Parse the file and display each of the nodes.
                        reader.ReadToFollowing("authPassed");
                        strb = reader.ReadString();
                        if (strb != "1")
                        {
                            //Re-login and re-send the last request.
                            if (ReLogin())
                                try { this.MapLunToFcGroup(lunName, groupName, timeout); } finally { _reLogin = false; }
                            return;
                        }

                        //<CreateTarGrp><index>1</index><result>0</result></CreateTarGrp>
                        reader.ReadToFollowing("result");
                        // Only 0 is success; any other value sets ERROR_FC_MAP_LUN_TO_GROUP and is
                        // logged.
                        if (int.Parse(reader.ReadString()) == 0)
                        {
                            _resultCode = 0;
                            _resultMsg = "N/A";
                            return;
                        }
                        _resultCode = ERROR_FC_MAP_LUN_TO_GROUP;
                        _resultMsg = "Fail to map LUN to FC group.";
                        _log.Error(_resultMsg);

                        #endregion
                    }//End, using (XmlReader reader = ...
                }//End, using (HttpWebResponse response = ...
            }//End, try
            catch (Exception e)
            {
                _log.Error(e);
                _resultCode = ERROR_MISC_UNKNOWN;
                _resultMsg = "unknow error";
            }
        }

        /// <summary>
        /// This function will add LUN FC ACL with initiator WWPN and make LAD access available.
        /// </summary>
        /// <param name="lunName">LUN Name</param>
        /// <param name="initiatorWwpn">Initiator WWPN</param>
        /// <param name="timeout">timeout value (ms) Default is 30 seconds</param>
        public override void AddLunFcAcl(string lunName, string initiatorWwpn, int timeout = 30000)
        {
            // Grants an initiator WWPN access to a LUN through func=add_lun_acl.
            try
            {
                //---------- setup web request
                string baseUrl = @"/cgi-bin/disk/fc_target.cgi";
                string thisStore = "func=" + "add_lun_acl";
                // accessMode is always sent as 1, so every entry added here has that same mode.
                // Example: initiatorWwpn "i1" and lunName "L" give
                // "initWWPN=i1&LUNName=L&accessMode=1".
                string thisStoreItem = string.Format("initWWPN={0}&LUNName={1}&accessMode=1", initiatorWwpn, lunName);

                using (HttpWebResponse response = GetResponseByPost(baseUrl, thisStore, thisStoreItem, timeout))
                {
                    if (response == null)
                    {
                        _resultCode = ERROR_MISC_CGI_NULL_RESPONSE;
                        _resultMsg = "null response of request.";
                        return;
                    }

                    string strb = "";
                    using (XmlReader reader = XmlReader.Create(response.GetResponseStream()))
                    {
                        #region parsing XML File
                        //---------- Parse the file and display each of the nodes.
                        reader.ReadToFollowing("authPassed");
                        strb = reader.ReadString();
                        if (strb != "1")
                        {
                            //Re-login and re-send the last request.
                            if (ReLogin())
                                try { AddLunFcAcl(lunName, initiatorWwpn, timeout); } finally { _reLogin = false; }
                            return;
                        }

                        //<CreateTarGrp><index>1</index><result>0</result></CreateTarGrp>
                        reader.ReadToFollowing("result");
                        // A non-zero result sets ERROR_FC_ADD_LUN_FC_ACL and is logged.
                        if (int.Parse(reader.ReadString()) == 0)
                        {
                            _resultCode = 0;
                            _resultMsg = "N/A";
                            return;
                        }
                        _resultCode = ERROR_FC_ADD_LUN_FC_ACL;
                        _resultMsg = "Fail to add initiator WWPN to LUN FC ACL";
                        _log.Error(_resultMsg);

                        #endregion
                    }//End, using (XmlReader reader = ...
                }//End, using (HttpWebResponse response = ...
            }//End, try
            catch (Exception e)
            {
                _log.Error(e);
                _resultCode = ERROR_MISC_UNKNOWN;
                _resultMsg = "unknow error";
            }
        }

        /// <summary>
        /// This function will enable / disable fc lun.
        /// </summary>
        /// <param name="lunName">LUN name</param>
        /// <param name="groupName">Group name</param>
        /// <param name="enabled">True to enable, False to disable</param>
        /// <param name="timeout">timeout</param>
        public override void EditFcLunStatus(string groupName, string lunName, bool enabled, int timeout = 30000)
        {
            // One method covers both directions: enabled chooses the func value while the
            // parameter string stays the same.
            try
            {
                //---------- setup web request
                string baseUrl = @"/cgi-bin/disk/fc_target.cgi";
                // Example: enabled false, lunName "L", groupName "G" send func=disable_lun with
                // "LUNName=L&trgtGName=G".
                string thisStore = "func=" + (enabled ? "enable_lun" : "disable_lun");
                string thisStoreItem = string.Format("LUNName={0}&trgtGName={1}", lunName, groupName);

                using (HttpWebResponse response = GetResponseByPost(baseUrl, thisStore, thisStoreItem, timeout))
                {
                    if (response == null)
                    {
                        _resultCode = ERROR_MISC_CGI_NULL_RESPONSE;
                        _resultMsg = "null response of request.";
                        return;
                    }

                    string strb = "";
                    using (XmlReader reader = XmlReader.Create(response.GetResponseStream()))
                    {
                        #region parsing XML File
                        //---------- Parse the file and display each of the nodes.
                        reader.ReadToFollowing("authPassed");
                        strb = reader.ReadString();
                        if (strb != "1")
                        {
                            //Re-login and re-send the last request.
                            if (ReLogin())
                                try { this.EditFcLunStatus(groupName, lunName, enabled, timeout); } finally { _reLogin = false; }
                            return;
                        }

                        //<CreateTarGrp><index>1</index><result>0</result></CreateTarGrp>
                        reader.ReadToFollowing("result");
                        if (int.Parse(reader.ReadString()) == 0)
                        {
                            _resultCode = 0;
                            _resultMsg = "N/A";
                            return;
                        }
                        _resultCode = ERROR_FC_EDIT_LUN_STATUS;
                        // The message names the direction that failed, e.g. "Fail to disable FC
                        // LUN" when enabled is false.
                        _resultMsg = "Fail to " + (enabled ? "enable" : "disable") + " FC LUN";
                        _log.Error(_resultMsg);

                        #endregion
                    }//End, using (XmlReader reader = ...
                }//End, using (HttpWebResponse response = ...
            }//End, try
            catch (Exception e)
            {
                _log.Error(e);
                _resultCode = ERROR_MISC_UNKNOWN;
                _resultMsg = "unknow error";
            }
        }

        /// <summary>
        /// This function will unmap LUN from FC port group.
        /// </summary>
        /// <param name="groupName">Fc port group name</param>
        /// <param name="lunName">LUN name</param>
        /// <param name="timeout">timeout</param>
        public override void UnmapLunFromFcGroup(string groupName, string lunName, int timeout = 30000)
        {
            // Reverses MapLunToFcGroup with the same parameter string and
            // func=unmap_lun_target_group; here the arguments are group first and LUN second,
            // opposite to MapLunToFcGroup, so callers must not swap them.
            try
            {
                //---------- setup web request
                string baseUrl = @"/cgi-bin/disk/fc_target.cgi";
                string thisStore = "func=" + "unmap_lun_target_group";
                string thisStoreItem = string.Format("trgtGName={0}&LUNName={1}", groupName, lunName);

                using (HttpWebResponse response = GetResponseByPost(baseUrl, thisStore, thisStoreItem, timeout))
                {
                    if (response == null)
                    {
                        _resultCode = ERROR_MISC_CGI_NULL_RESPONSE;
                        _resultMsg = "null response of request.";
                        return;
                    }

                    string strb = "";
                    using (XmlReader reader = XmlReader.Create(response.GetResponseStream()))
                    {
                        #region parsing XML File
                        //---------- Parse the file and display each of the nodes.
                        reader.ReadToFollowing("authPassed");
                        strb = reader.ReadString();
                        if (strb != "1")
                        {
                            //Re-login and re-send the last request.
                            if (ReLogin())
                                try { this.UnmapLunFromFcGroup(groupName, lunName, timeout); } finally { _reLogin = false; }
                            return;
                        }

                        //<CreateTarGrp><index>1</index><result>0</result></CreateTarGrp>
                        reader.ReadToFollowing("result");
                        // A non-zero result sets ERROR_FC_UNMAP_LUN_FROM_GROUP and is logged.
                        if (int.Parse(reader.ReadString()) == 0)
                        {
                            _resultCode = 0;
                            _resultMsg = "N/A";
                            return;
                        }
                        _resultCode = ERROR_FC_UNMAP_LUN_FROM_GROUP;
                        _resultMsg = "Fail to unmap LUN from FC group.";
                        _log.Error(_resultMsg);

                        #endregion
                    }//End, using (XmlReader reader = ...
                }//End, using (HttpWebResponse response = ...
            }//End, try
            catch (Exception e)
            {
                _log.Error(e);
                _resultCode = ERROR_MISC_UNKNOWN;
                _resultMsg = "unknow error";
            }
        }

        /// <summary>
        /// This function will remove FC port group.
        /// </summary>
        /// <param name="name">FC port group name to be removed.</param>
        /// <param name="timeout">timeout value (ms) Default is 30 seconds</param>
        public override void RemoveFcPortGroup(string name, int timeout = 30000)
        {
            // Sends func=remove_target_group with the group name; success again means a result of
            // exactly 0.
            try
            {
                //---------- setup web request
                string baseUrl = @"/cgi-bin/disk/fc_target.cgi";
                string thisStore = "func=" + "remove_target_group";
                string thisStoreItem = "trgtGName=" + name;

                using (HttpWebResponse response = GetResponseByPost(baseUrl, thisStore, thisStoreItem, timeout))
                {
                    if (response == null)
                    {
                        _resultCode = ERROR_MISC_CGI_NULL_RESPONSE;
                        _resultMsg = "null response of request.";
                        return;
                    }

                    string strb = "";
                    using (XmlReader reader = XmlReader.Create(response.GetResponseStream()))
                    {
                        #region parsing XML File
                        //---------- Parse the file and display each of the nodes.
                        reader.ReadToFollowing("authPassed");
                        strb = reader.ReadString();
                        if (strb != "1")
                        {
                            //Re-login and re-send the last request.
                            if (ReLogin())
                                try { RemoveFcPortGroup(name, timeout); } finally { _reLogin = false; }
                            return;
                        }

                        //<CreateTarGrp><index>1</index><result>0</result></CreateTarGrp>
                        reader.ReadToFollowing("result");
                        if (int.Parse(reader.ReadString()) == 0)
                        {
                            _resultCode = 0;
                            _resultMsg = "N/A";
                            return;
                        }
                        _resultCode = ERROR_FC_CREATE_PORT_GROUP;
                        _resultMsg = "Fail to create FC port group.";
                        _log.Error(_resultMsg);

                        #endregion
                    }//End, using (XmlReader reader = ...
                }//End, using (HttpWebResponse response = ...
            }//End, try
            catch (Exception e)
            {
                _log.Error(e.ToString());
                _resultCode = ERROR_MISC_UNKNOWN;
                _resultMsg = "Unknown Error";
            }
        }

        /// <summary>
        /// This function will get FC group list.
        /// </summary>
        /// <param name="timeout">timeout value (ms) Default is 30 seconds</param>
        /// <returns>FC group list</returns>
        public override List<NAS.FcGroupInfo> GetFcGroupList(int timeout = 30000)
        {
            // Reads every FC port group with its member target ports and mapped LUN indexes. This
            // is the only method here that uses GetResponseByGet, so the func string is the whole
            // query and no store string is passed.
            try
            {
                //---------- setup web request
                string baseUrl = @"/cgi-bin/disk/fc_target.cgi";
                string thisStoreItem = "func=" + "get_target_group_list";

                using (HttpWebResponse response = GetResponseByGet(baseUrl, thisStoreItem, timeout))
                {
                    if (response == null)
                    {
                        _resultCode = ERROR_MISC_CGI_NULL_RESPONSE;
                        _resultMsg = "null response of request";
                        return null;
                    }

                    string strb = "";
                    using (XmlReader reader = XmlReader.Create(response.GetResponseStream()))
                    {
                        #region parsing XML File
                        //---------- Parse the file and display each of the nodes.
                        reader.ReadToFollowing("authPassed");
                        strb = reader.ReadString();
                        if (strb != "1")
                        {
                            //Re-login and re-send the last request.
                            if (ReLogin())
                                try { return GetFcGroupList(timeout); } finally { _reLogin = false; }
                            return null;
                        }

                        /*
                        <GetTarGList>
                            <TargetGroupList>
                                <TargetGroupInfo>
                                    <TargetGroupIndex>1</TargetGroupIndex>
                                    <TargetGroupName>FC Port Group</TargetGroupName>
                                    <TargetGroupStatus>1</TargetGroupStatus>
                                    <TargetGroupTargetNum>0</TargetGroupTargetNum>
                                    <TargetGroupTargetList />
                                    <TargetGroupLUNNum>0</TargetGroupLUNNum>
                                    <TargetGroupLUNList />
                                </TargetGroupInfo>
                                <TargetGroupInfo>...</TargetGroupInfo>
                            </TargetGroupList>
                            <result>0</result>
                        </GetTarGList>
                         */

                        reader.ReadToFollowing("TargetGroupList");
                        // The list is filled before result is checked; it is returned only when
                        // result is 0, otherwise it is dropped and null is returned.
                        List<NAS.FcGroupInfo> groupList = new List<NAS.FcGroupInfo>();

                        XmlReader subReader = reader.ReadSubtree();
                        // Each TargetGroupInfo gets its own subtree reader, so elements that
                        // repeat in every group, such as TargetIndex, cannot be picked up from a
                        // neighbouring group.
                        while (subReader.ReadToFollowing("TargetGroupInfo"))
                        {
                            XmlReader subReaderNode = subReader.ReadSubtree();
                            NAS.FcGroupInfo groupInfo = new NAS.FcGroupInfo();
                            // Walks every element in the group in document order and dispatches on
                            // its name, so fields may come in any order; elements not listed, such
                            // as TargetGroupStatus and the two count elements, are skipped, and
                            // counts follow from the list lengths instead.
                            while (subReaderNode.Read())
                            {
                                if (subReaderNode.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReaderNode.Name)
                                    {
                                        case "TargetGroupIndex":
                                            groupInfo.index = int.Parse(subReaderNode.ReadString());
                                            break;

                                        case "TargetGroupName":
                                            groupInfo.name = subReaderNode.ReadString();
                                            break;

                                        case "TargetGroupTargetList":
                                            // An empty <TargetGroupTargetList /> gives a subtree
                                            // with no TargetInfo, leaving targetList as it was
                                            // constructed.
                                            XmlReader tmpTargetReader = subReaderNode.ReadSubtree();
                                            while (tmpTargetReader.ReadToFollowing("TargetInfo"))
                                            {
                                                XmlReader targetReaderNode = tmpTargetReader.ReadSubtree();
                                                NAS.FcTargetInfo targetInfo = new NAS.FcTargetInfo();
                                                // Within a TargetInfo, TargetIndex and TargetWWPN
                                                // may come in either order here, unlike
                                                // GetFcTargetPortList, which expects the index
                                                // first.
                                                while (targetReaderNode.Read())
                                                {
                                                    if (targetReaderNode.NodeType == XmlNodeType.Element)
                                                    {
                                                        switch (targetReaderNode.Name)
                                                        {
                                                            case "TargetIndex":
                                                                targetInfo.index = int.Parse(targetReaderNode.ReadString());
                                                                break;

                                                            case "TargetWWPN":
                                                                targetInfo.wwpn = targetReaderNode.ReadString();
                                                                break;
                                                        }
                                                    }
                                                }

                                                // Each TargetInfo adds one entry even if neither
                                                // field was present, in which case it keeps the
                                                // values FcTargetInfo starts with.
                                                groupInfo.targetList.Add(targetInfo);
                                            }
                                            break;

                                        case "TargetGroupLUNList":
                                            XmlReader lunReader = subReaderNode.ReadSubtree();
                                            // Every LUNIndex under TargetGroupLUNList becomes one
                                            // int in lunList. Example:
                                            // <LUNIndex>0</LUNIndex><LUNIndex>4</LUNIndex> gives
                                            // [0, 4].
                                            while (lunReader.ReadToFollowing("LUNIndex"))
                                            {
                                                groupInfo.lunList.Add(int.Parse(lunReader.ReadString()));
                                            }
                                            break;

                                    }
                                }
                            }
                            groupList.Add(groupInfo);
                            subReaderNode.Close();
                        }
                        // Closing the group-list subtree moves the outer reader to the end of
                        // TargetGroupList, so the result search starts after all groups.
                        subReader.Close();

                        reader.ReadToFollowing("result");
                        if (int.Parse(reader.ReadString()) == 0)
                        {
                            _resultCode = 0;
                            _resultMsg = "N/A";
                            return groupList;
                        }
                        // A non-zero result is logged and falls through to the final return null.
                        _resultCode = ERROR_FC_GET_ADAPTER_PORT_LIST;
                        _resultMsg = "Fail to get fc adapter port list.";
                        _log.Error(_resultMsg);

                        #endregion
                    }//End, using (XmlReader reader = ...
                }//End, using (HttpWebResponse response = ...
            }//End, try
            catch (Exception e)
            {
                _log.Error(e.ToString());
                _resultCode = ERROR_MISC_UNKNOWN;
                _resultMsg = "Unknown Error";
            }

            return null;
        }

        /// <summary>
        /// This function will get the status of the ports on each FC adapter.
        /// </summary>
        /// <param name="timeout">timeout value (ms) Default is 30 seconds</param>
        /// <returns>FC adapter port info list</returns>
        public override List<NAS.FcAdapterPortInfo> GetFcAdapterList(int timeout = 30000)
        {
            /*
            <CgiRequest>
              <store>adapterList</store>
              <func>get_fc_adapter_info</func>
            </CgiRequest>
            RELAX string:
            <?xml version="1.0" encoding="UTF-8" ?>
            <GetAdptInfo>
            <AdptInfo>
            <Adapter>0</Adapter>
            <AdapterModuleName>QLogic ISP2532-based 8Gb Fibre Channel to PCI Express HBA</AdapterModuleName>
            <AdapterPortNum>2</AdapterPortNum>
            <AdapterFirmwareVer>3.07.02(04)</AdapterFirmwareVer>
            <AdapterDriverVer>8.04.06b15-d</AdapterDriverVer>
            <AdapterBIOSVer>2.43</AdapterBIOSVer>
            <AdptPortInfo>
            <AdptHBA>0</AdptHBA>
            <AdptPort>0</AdptPort>
            <AdptPortStatus>33</AdptPortStatus>
            <AdptWWPN>0x214c9802020230c0</AdptWWPN>
            <AdptFabricWWPN>0x201e000533339d9d</AdptFabricWWPN>
             */

            List<NAS.FcAdapterPortInfo> retPortInfos = null;

            // Returns one flat entry per FC port across all adapters. Adapter-level fields such as
            // module name and firmware are not read, and the adapter a port belongs to is kept
            // only through its Hba number. Example: two adapters with two ports each give four
            // entries.
            try
            {
                //---------- setup web request
                string baseUrl = @"/cgi-bin/disk/fc_target.cgi";
                // This request puts store=adapterList in the store string and func in the item
                // string.
                string thisStore = "store=adapterList";
                string thisStoreItem = "func=" + "get_fc_adapter_info";

                using (HttpWebResponse response = GetResponseByPost(baseUrl, thisStore, thisStoreItem, timeout))
                {
                    if (response == null)
                    {
                        _resultCode = ERROR_MISC_CGI_NULL_RESPONSE;
                        _resultMsg = "null response of request.";
                        return null;
                    }

                    string strb = "";
                    using (XmlReader reader = XmlReader.Create(response.GetResponseStream()))
                    {
                        #region parsing XML File
                        //---------- Parse the file and display each of the nodes.
                        reader.ReadToFollowing("authPassed");
                        strb = reader.ReadString();
                        if (strb != "1")
                        {
                            //Re-login and re-send the last request.
                            if (ReLogin())
                                try { return GetFcAdapterList(timeout); } finally { _reLogin = false; }
                            return null;
                        }

                        // The subtree of each AdptInfo element is read in turn. Port entries are
                        // collected from inside them.
                        reader.ReadToFollowing("AdptInfo");
                        // The loop expects the reader to be on the first AdptInfo; a do-while runs
                        // its body once before testing, so at least one adapter block is assumed.
                        retPortInfos = new List<NAS.FcAdapterPortInfo>();
                        do
                        {
                        var xmlSubReader = reader.ReadSubtree();
                        // Searching for AdptPortInfo inside the adapter subtree skips the
                        // adapter-level elements that precede the ports.
                        while (xmlSubReader.ReadToFollowing("AdptPortInfo"))
                        {
                            var portInfoReader = xmlSubReader.ReadSubtree();
                            var portInfo = new NAS.FcAdapterPortInfo();
                            // Fields are matched by name in any order. Each AdptFabricWWPN adds to
                            // ConnectedWwpns, so a port listing several fabric WWPNs gets all of
                            // them and a port with none keeps the list as constructed.
                            while (portInfoReader.Read())
                            {
                                if (portInfoReader.NodeType == XmlNodeType.Element)
                                {
                                    switch (portInfoReader.Name)
                                    {
                                        case "AdptHBA":
                                            portInfo.Hba = int.Parse(portInfoReader.ReadString());
                                            break;
                                        case "AdptPort":
                                            portInfo.Port = int.Parse(portInfoReader.ReadString());
                                            break;
                                        case "AdptPortStatus":
                                            // Status is kept as the raw integer from the device;
                                            // no mapping to names is done here.
                                            portInfo.Status = int.Parse(portInfoReader.ReadString());
                                            break;
                                        case "AdptWWPN":
                                            portInfo.Wwpn = portInfoReader.ReadString();
                                            break;
                                        case "AdptFabricWWPN":
                                            portInfo.ConnectedWwpns.Add(portInfoReader.ReadString());
                                            break;
                                    }
                                }
                            }
                            // The entry is added even if some fields were absent, keeping the
                            // values FcAdapterPortInfo starts with.
                            retPortInfos.Add(portInfo);
                            portInfoReader.Close();
                        }
                        xmlSubReader.Close();
                        // After Close the outer reader is on the AdptInfo end tag; Read steps past
                        // it and MoveToContent skips whitespace, so the loop condition looks at
                        // the next sibling and repeats only while it is another AdptInfo element.
                        reader.Read();
                        } while (reader.MoveToContent() == XmlNodeType.Element && reader.Name == "AdptInfo");

                        // ReadToFollowing looks only at nodes after the current one, so if the
                        // loop already stopped on result, calling it would skip that element and
                        // find none; the check avoids that.
                        if (reader.NodeType != XmlNodeType.Element || reader.Name != "result")
                            reader.ReadToFollowing("result");
                        // Only 0 returns the collected ports; any other value sets
                        // ERROR_FC_GET_ADAPTER_PORT_LIST, is logged and leads to the final return
                        // null.
                        if (int.Parse(reader.ReadString()) == 0)
                        {
                            _resultCode = 0;
                            _resultMsg = "N/A";
                            return retPortInfos;
                        }
                        _resultCode = ERROR_FC_GET_ADAPTER_PORT_LIST;
                        _resultMsg = "Fail to get fc adapter port list.";
                        _log.Error(_resultMsg);

                        #endregion
                    }//End, using (XmlReader reader = ...
                }//End, using (HttpWebResponse response = ...
            }//End, try
            catch (Exception e)
            {
                _log.Error(e.ToString());
                _resultCode = ERROR_MISC_UNKNOWN;
                _resultMsg = "Unknown Error";
            }

            return null;
        }

    }//End, class NasCgiTsSmbV441 : NasCgiTsSmbV430

    /// <summary>
    /// Adds only a polling WaitLunMapped on top of V441; every other request behaves as in the
    /// class above.
    /// </summary>
    class NasCgiTsSmbV450 : NasCgiTsSmbV441
    {
        private static readonly ILog _log = LogManager.GetLogger(typeof(NasCgiTsSmbV450));

        public NasCgiTsSmbV450(NAS nas) : base(nas) { }

        /// <summary>
        /// Carries an earlier result code and message into the new object, assigned after the base
        /// constructor runs.
        /// </summary>
        public NasCgiTsSmbV450(NAS nas, int resultCode, string resultMsg) : base(nas)
        {
            _resultCode = resultCode;
            _resultMsg = resultMsg;
        }

        /// <summary>
        /// Wait until the iSCSI or FC LUN is mapped.
        /// 
        /// The status is polled every 3 seconds and the check gives up after 10 minutes at most.
        /// </summary>
        /// <param name="lunIndex">LUN index</param>
        /// <param name="timeout">timeout</param>
        /// <returns>True if the LUN is mapped, otherwise false.</returns>
        public override bool WaitLunMapped(int lunIndex, int timeout = 30000)
        {
            // A negative index, such as the -1 CreateBlockBasedLun returns on failure, is rejected
            // before any polling; the previous _resultMsg is appended so the cause from the
            // earlier call is kept.
            if (lunIndex < 0)
            {
                _resultCode = ERROR_ISCSI_LUN_INDEX;
                _resultMsg = "LUN index is illegal. iLLEGE Details: " + _resultMsg;
                return false;
            }

            try
            {
                //ErrorMessage#3054
                DateTime start = DateTime.Now;
                // The loop only ends by returning: mapped, lookup failure, or deadline. The sleep
                // comes before each query, so the first check is about 3 seconds after the call
                // and even an already mapped LUN costs one wait.
                while (true)
                {
                    Thread.Sleep(3 * 1000);

                    // Each poll uses DEFAULT_TIMEOUT for its request; a null result ends the wait
                    // at once with ERROR_ISCSI_GET_LUN_INFO, keeping the message GetLunInfo left
                    // behind.
                    NAS.StructLunInfo lunInfo = GetLunInfo(lunIndex, false, DEFAULT_TIMEOUT);
                    if (lunInfo == null)
                    {
                        _resultCode = ERROR_ISCSI_GET_LUN_INFO;
                        _resultMsg = "Fail to get LUN information. Details: " + _resultMsg;
                        return false;
                    }

                    // Only a mapped state returns true; an unmapped LUN just goes on to the
                    // deadline check.
                    if (lunInfo.IsMapped == true)//SS#55179
                        return true;

                    DateTime now = DateTime.Now;
                    var timeSpan = now.Subtract(start);
                    // The deadline is checked after each poll, so the last poll can end past 600
                    // seconds. Example: ignoring request time, iterations end at about 3, 6, 9
                    // seconds and so on, and the 201st, at about 603 seconds, is the first to
                    // exceed 600 and return false.
                    if (timeSpan.TotalSeconds > 600)
                    {
                        _resultCode = ERROR_ISCSI_MAP_LUN;
                        _resultMsg = "Fail to map iSCSI lun due to taking too long: " + _resultMsg;
                        return false;
                    }
                }//End, while(true)
            }//End, try
            catch (Exception e)
            {
                // The code is set before the message is built, so the message shows the value of
                // ERROR_MISC_UNKNOWN, not the code from before the exception.
                _resultCode = ERROR_MISC_UNKNOWN;
                _resultMsg = string.Format("Unknow error: Result code: {0}, Exception: {1}", _resultCode, e.ToString());
            }

            // Reached only after an exception; every other path returns inside the loop.
            return false;
        }
    }
}
