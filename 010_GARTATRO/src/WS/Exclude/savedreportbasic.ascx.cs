/*
 * Defines a result object that client script receives as JSON. It carries an action name, an error
 * flag with its type and message, and added rows together with column names and widths.
 */
using System;
using System.Collections.Generic;
using GARTATRO.WS;

namespace GARTATRO.WS.Exclude {
  public class JsReturnObject {
    /// <summary>
    /// Sets every string to empty and every list to empty, so a new object serialises without nulls
    /// in these members.
    /// </summary>
    public JsReturnObject() {
      // default empty string
      Action = "";

      Error = false;
      ErrorType = "";
      Emsg = "";
      AddedRows = new List<string[]>();
      Columns = new List<string>();
      Columnwid = new List<int>();
    }
    public string ErrorType { get; set; }
    public bool Error { get; set; }
    public string Emsg { get; set; }
    public List<string[]> AddedRows { get; set; }
    public List<string> Columns { get; set; }
    public List<int> Columnwid { get; set; }
    public string Action { get; set; }

    /// <summary>
    /// Serialises the whole object, including all its lists.
    /// </summary>
    public string GetJson() {
      return JSONHelper.ToJSON(this);
    }
  }
}
