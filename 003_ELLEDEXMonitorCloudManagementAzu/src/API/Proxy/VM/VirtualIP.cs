/*
 * Maps a single Address element in the windowsazure namespace; Address stays null if that element
 * is missing.
 */
using System;
using System.Runtime.Serialization;

namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM
{
    [DataContract(Namespace = "http://schemas.microsoft.com/windowsazure", Name = "VirtualIP")]
    internal class VirtualIP
    {
        private String address;

        [DataMember(Order = 0, Name = "Address")]
        public String Address
        {
            get { return address; }
            set { address = value; }
        }
    }
}
