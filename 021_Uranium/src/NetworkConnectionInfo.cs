/*
 * Wraps a Windows API Code Pack network connection and passes each query straight to it, except
 * GetNetwork, which wraps the returned network in a NetworkInfo.
 */
using System;

internal sealed class NetworkConnectionInfo
{
    readonly Microsoft.WindowsAPICodePack.Net.INetworkConnection connection;

    /// <summary>
    /// The connection is stored as given, and every method dereferences it, so it must not be null.
    /// </summary>
    internal NetworkConnectionInfo(Microsoft.WindowsAPICodePack.Net.INetworkConnection a)
    {
        connection = a;
    }

    public NetworkInfo GetNetwork()
    {
        return new NetworkInfo(connection.GetNetwork());
    }

    public Guid GetAdapterId()
    {
        return connection.GetAdapterId();
    }

    public Guid GetConnectionId()
    {
        return connection.GetConnectionId();
    }

    public ConnectivityLevel GetConnectivity()
    {
        return connection.GetConnectivity();
    }

    public DomainType GetDomainType()
    {
        return connection.GetDomainType();
    }

    public bool HasInternetAccess()
    {
        // This reports internet reachability, while HasConnection reports any connectivity.
        return connection.IsConnectedToInternet;
    }

    public bool HasConnection()
    {
        return connection.IsConnected;
    }

}
