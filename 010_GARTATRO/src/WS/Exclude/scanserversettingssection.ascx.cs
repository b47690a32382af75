/*
 * Plain JSON data holders: two classes that carry only an integer Status, and one that collects a
 * scan server's name, running flag, scan counts and recent scan targets.
 */
using System.Collections.Generic;

namespace GARTATRO.WS.Exclude {
  public class JsonPing {
    public JsonPing() {
    }
    public int Status { get; set; }
  }

  public class MyJsonStatus {
    public MyJsonStatus() {
    }
    public int Status { get; set; }
  }

  public class Scanserverinfo {
    /// <summary>
    /// Readonly and created in the constructor, so callers add to this list and cannot replace it.
    /// </summary>
    public readonly List<string> lastscans;
    public bool Isrunning;
    public string Scanserver;
    public int TotalScans;
    public int Totalscanproc;
    public int Totalscanqueue;

    public Scanserverinfo() {
      lastscans = new List<string>();
    }
  }

}
