/*
 * Runs system_profiler over SSH for one data type and turns its XML property-list output into flat
 * name/value rows. scanMac connects, logs in and calls getItemsFromXml. That method cuts the shell
 * output down to the XML, loads it, and has CleanupXMLDocument rename each value element after its
 * preceding key. scanMac then collects, for every child of each items element, that child's
 * element names and texts into one dictionary. Failures come back as a row with Error and, when
 * captured, the raw output under XML.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;
using Rebex.Net;
using Rebex.TerminalEmulation;

namespace TesterCore_SSH
{
    public class MacScanning
    {
        private class ResourceBundle
        {
            private Hashtable innerTable;
            private Encoding sshEncoding;

            public ResourceBundle(Hashtable table, Encoding sshEncoding)
            {
                innerTable = table;

                try
                {
                    this.sshEncoding = Encoding.GetEncoding(sshEncoding.BodyName);
                }
                catch (Exception e)
                {
                    this.sshEncoding = sshEncoding;
                }
            }

            public String this[String s]
            {
                get
                {
                    if (innerTable.Contains(s))
                    {
                        if (string.IsNullOrWhiteSpace((string)innerTable[s]) || ((string)innerTable[s]).ToLowerInvariant() == "empty")
                        {
                            //HACKfix empty string
                            return "";
                        }
                        return (String)innerTable[s];
                    }
                    s = Encoding.UTF8.GetString(sshEncoding.GetBytes(s));
                    return s;
                }
                set { innerTable[s] = value; }
            }

        }

        /// <summary>
        /// Returns one dictionary per entry under each items element. On failure it appends a row
        /// with Error, plus XML when getItemsFromXml attached the raw output, instead of throwing;
        /// the connection is disposed in either case.
        /// </summary>
        public static List<Dictionary<string, string>> scanMac(string hostname, string dataType, string login, String password, int timeout)
        {
            List<Dictionary<string, string>> res = new List<Dictionary<string, string>>();

            Ssh MyShell = null;
            try
            {
                MyShell = new Ssh();
                MyShell.Timeout = timeout;
                MyShell.Connect(hostname);

                MyShell.Login(login, password);


                XmlNodeList nodes = getItemsFromXml(dataType, MyShell);

                foreach (XmlNode node in nodes)
                {
                    foreach (XmlNode child in node.ChildNodes)
                    {
                        Dictionary<string, string> subres = new Dictionary<string, string>();

                        foreach (XmlNode subChild in child.ChildNodes)
                        {
                            // Nested items arrays and the leftover key elements are not values, so
                            // they are skipped; a name seen twice keeps its last text.
                            if (subChild.Name == "items" || subChild.Name == "key") continue;

                            subres[subChild.Name] = subChild.InnerText;
                        }

                        // Entries with no value children add no row.
                        if (subres.Count > 0)
                        {
                            res.Add(subres);
                        }
                    }
                }

                return res;
            }
            catch (Exception e)
            {
                Dictionary<string, string> subres = new Dictionary<string, string>();
                subres["Error"] = e.Message;
                if (e.Data.Contains("xml"))
                {
                    subres["XML"] = e.Data["xml"].ToString();

                }
                res.Add(subres);

                return res;
            }
            finally
            {
                if (MyShell != null)
                {
                    MyShell.Dispose();
                }
            }
        }

        /// <summary>
        /// Runs system_profiler for dataType in XML form through an interactive shell and returns
        /// every items element of the parsed, key-renamed document. Any failure is rethrown with
        /// the raw shell output stored under Data["xml"].
        /// </summary>
        private static XmlNodeList getItemsFromXml(string dataType, Ssh MyShell)
        {

            Shell sh = MyShell.StartShell(ShellMode.WellKnownShell);


            sh.Encoding = Encoding.UTF8;
            XmlReaderSettings settings = new XmlReaderSettings();

            // With CheckCharacters off, characters invalid in XML pass through instead of failing
            // the load; any DOCTYPE is ignored rather than processed.
            settings.CheckCharacters = false;
            settings.DtdProcessing = DtdProcessing.Ignore;

            sh.SendCommand("system_profiler " + dataType + " -xml -detailLevel full");

            string str = sh.ReadAll();

            try
            {
                // Shell output before the XML declaration is cut off. Without a declaration, the
                // error message quotes the first 20 characters with line breaks flattened.
                int pos = str.IndexOf("<?xml", StringComparison.Ordinal);
                if (pos < 0)
                {
                    var oneline = str.Replace('\n', ' ').Replace("\r", "");
                    throw new Exception("Invalid XML for '" + dataType + "', first 20 chars: '" + oneline.Remove(Math.Min(20, oneline.Length)));
                }
                str = str.Substring(pos, str.Length - pos);

                XmlDocument xml = new XmlDocument();
                // A null resolver stops the document from fetching any external resource while
                // loading.
                xml.XmlResolver = null;

                xml.Load(XmlReader.Create(new StringReader(str), settings));
                CleanupXMLDocument(xml);

                XmlNodeList allItems = xml.GetElementsByTagName("items");

                return allItems;

            }
            catch (Exception e)
            {
                // The raw output travels on the exception so scanMac can return it under XML.
                e.Data["xml"] = str;
                throw e;
            }
        }

        /// <summary>
        /// Renames the element after every key to the key's text, with spaces turned into
        /// underscores and leading underscores removed. Examples: "_name" becomes name, and
        /// "Ethernet Address" becomes Ethernet_Address. A key text that is not a valid XML name
        /// makes CreateElement throw, which getItemsFromXml reports as an error.
        /// </summary>
        private static void CleanupXMLDocument(XmlDocument xmldoc)
        {
            XmlNodeList nodeKeys = xmldoc.SelectNodes("//key");
            if (nodeKeys != null)
            {
                foreach (XmlNode node in nodeKeys)
                {
                    XmlNode cpupciNode = node.NextSibling;
                    String value = node.InnerText.Trim().Replace(' ', '_');

                    //Strip first underscores
                    value = value.TrimStart('_');

                    RenameNode(cpupciNode, "", value);
                }
            }
        }

        /// <summary>
        /// DOM elements cannot be renamed in place, so a new element is created and the attributes
        /// and children are moved across. Each AppendChild of FirstChild detaches that node from
        /// the old element, which ends the loop. Non-element nodes are left unchanged and null is
        /// returned.
        /// </summary>
        private static XmlNode RenameNode(XmlNode node, string namespaceURI, string qualifiedName)
        {
            if (node.NodeType == XmlNodeType.Element)
            {
                XmlElement oldElem = (XmlElement)node;
                XmlElement newElem = oldElem.OwnerDocument.CreateElement(qualifiedName, namespaceURI);

                while (oldElem.HasAttributes)
                    newElem.SetAttributeNode(oldElem.RemoveAttributeNode(oldElem.Attributes[0]));

                while (oldElem.HasChildNodes)
                    newElem.AppendChild(oldElem.FirstChild);
                if (oldElem.ParentNode != null)
                {
                    oldElem.ParentNode.ReplaceChild(newElem, oldElem);
                }

                return newElem;
            }
            else
                return null;
        }

        private static ResourceBundle GetResourceBundle(String datatype, ref Ssh MyShell, String language)
        {
            Hashtable myResult = new Hashtable();
            try
            {
                string str = MyShell.RunCommand("cat /System/Library/SystemProfiler/" + datatype + ".spreporter/Contents/Resources/" + language + ".lproj/Localizable.strings");

                String[] lines = str.Split('\n');

                foreach (String line in lines)
                {
                    if (line.Contains(" = "))
                    {
                        String val0 = line.Substring(0, line.IndexOf('=') - 1);
                        String val1 = line.Substring(line.IndexOf('=') + 3, line.Length - 5 - line.IndexOf('='));
                        if (val0.IndexOf("\"") == 0)
                        {
                            val0 = val0.Substring(1, val0.Length - 1);
                        }
                        myResult.Add(val0, val1);
                    }
                }
            }

            catch (Exception e)
            {
            }

            return new ResourceBundle(myResult, MyShell.Encoding);
        }
    }
}
