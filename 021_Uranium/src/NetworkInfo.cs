/*
 * Wraps a Windows API Code Pack network object and forwards each property read and write straight
 * to it, with no caching, so every call reflects the network's current state. The created and
 * connected times come from one call that returns two FILETIME values, each split into 32-bit
 * halves. Each time method makes that call afresh, keeps only its own pair and converts it to a
 * UTC DateTime. GetConnections wraps the returned enumeration in a new collection on every call.
 */
using Microsoft.WindowsAPICodePack.Net;
using System;


internal sealed class NetworkInfo
{
    private INetwork network;

    internal NetworkInfo(INetwork network)
    {
        // The network is not checked here; a null value fails on the first forwarded call.
        this.network = network;
    }

    public NetworkCategory GetCategory()
    {
        return network.GetCategory();
    }


    public void SetCategory(NetworkCategory value)
    {
        network.SetCategory(value);
    }


    public System.DateTime GetCreatedTime()
    {
        uint firstLow, firstHigh, secondLow, secondHigh;
        network.GetTimeCreatedAndConnected(out firstLow, out firstHigh, out secondLow, out secondHigh);
        // The first pair is the creation time: high << 32 | low gives a UTC FILETIME,
        // e.g. high 1, low 2 gives 4294967298.
        var fileTime = (long) firstHigh;
        fileTime = fileTime << 32;
        // The uint low half is zero-extended when combined with the long, so a low word with its
        // top bit set does not spill into the high half.
        fileTime |= firstLow;
        return System.DateTime.FromFileTimeUtc(fileTime);
    }


    public NetworkConnectionCollection GetConnections()
    {
        return new NetworkConnectionCollection(network.GetNetworkConnections());
    }


    public ConnectivityLevel GetConnectivity()
    {
        return network.GetConnectivity();
    }


    public System.DateTime GetConnectedTime()
    {
        uint firstLow, firstHigh, secondLow, secondHigh;
        network.GetTimeCreatedAndConnected(out firstLow, out firstHigh, out secondLow, out secondHigh);
        // The second pair is the last connected time, combined the same way.
        var fileTime = (long) secondHigh;
        fileTime = fileTime << 32;
        fileTime |= secondLow;
        return System.DateTime.FromFileTimeUtc(fileTime);
    }


    public string GetDescription()
    {
        return network.GetDescription();
    }


    public void SetDescription(string value)
    {
        network.SetDescription(value);
    }


    public DomainType GetDomainType()
    {
        return network.GetDomainType();
    }


    public bool IsConnected()
    {
        return network.IsConnected;
    }


    public bool IsConnectedToInternet()
    {
        return network.IsConnectedToInternet;
    }

    public string Name
    {
        get { return network.GetName(); }
        set { network.SetName(value); }
    }


    public System.Guid GetNetworkId()
    {
        return network.GetNetworkId();
    }
}
