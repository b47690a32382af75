using System;
using Microsoft.WindowsAPICodePack.Net;
using Xunit;

namespace Microsoft.WindowsAPICodePack.Net
{
  // The members of the Code Pack's network list that NetworkInfo.cs (out of 021's build) calls,
  // with GetTimeCreatedAndConnected's pairs in the Windows order: created, then connected.
  public enum NetworkCategory { Public }
  public enum ConnectivityLevel { Disconnected }
  public enum DomainType { NonDomainNetwork }
  public class NetworkConnectionCollection { public NetworkConnectionCollection(object connections) { } }
  public interface INetwork
  {
    string GetName(); void SetName(string name); string GetDescription(); void SetDescription(string description);
    Guid GetNetworkId(); DomainType GetDomainType(); object GetNetworkConnections(); bool IsConnected { get; }
    bool IsConnectedToInternet { get; } ConnectivityLevel GetConnectivity();
    NetworkCategory GetCategory(); void SetCategory(NetworkCategory category);
    void GetTimeCreatedAndConnected(out uint createdLow, out uint createdHigh, out uint connectedLow, out uint connectedHigh);
  }
}

public class NetworkInfoTests
{
  class Network : INetwork
  {
    public long Created, Connected;
    public void GetTimeCreatedAndConnected(out uint createdLow, out uint createdHigh, out uint connectedLow, out uint connectedHigh)
    {
      createdLow = (uint)Created; createdHigh = (uint)(Created >> 32);
      connectedLow = (uint)Connected; connectedHigh = (uint)(Connected >> 32);
    }
    public string GetName() => null; public void SetName(string name) { } public string GetDescription() => null;
    public void SetDescription(string description) { } public Guid GetNetworkId() => Guid.Empty;
    public DomainType GetDomainType() => default; public object GetNetworkConnections() => null; public bool IsConnected => false;
    public bool IsConnectedToInternet => false; public ConnectivityLevel GetConnectivity() => default;
    public NetworkCategory GetCategory() => default; public void SetCategory(NetworkCategory category) { }
  }

  [Fact]
  public void CreatedAndConnectedTimes()
  {
    var created = new DateTime(2020, 1, 2, 3, 4, 5, DateTimeKind.Utc);
    var connected = new DateTime(2024, 6, 7, 8, 9, 10, DateTimeKind.Utc);
    var info = new NetworkInfo(new Network { Created = created.ToFileTimeUtc(), Connected = connected.ToFileTimeUtc() });
    Assert.Equal(created, info.GetCreatedTime());
    Assert.Equal(connected, info.GetConnectedTime());
  }
}
