/*
 * Handles the product key table in TsysSerials through requests that are answered by writing to
 * the response. Load dispatches on the exact, case-sensitive action parameter. Non-postback
 * requests edit a row's text, toggle a flag column, set the serial type or delete a row, and a
 * postback adds a new row. Each handler stamps Productkeys in tsysupdate after its TsysSerials
 * write. Edit answers with JSON, and add does so when its three text fields are filled. The flag,
 * type and delete handlers write no body. Duplicate product names from SQL Server or SQL Server
 * Compact get one readable message.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GARTATRO.WS.Exclude;
namespace GARTATRO.CF
{
  /// <summary>
  /// Summary description for ProductKeys
  /// </summary>
  public static class ProductKeysActions
  {
    /// <summary>
    /// An action with no matching case, including a missing one, does nothing.
    /// </summary>
    public static void Load(object sender, EventArgs e)
    {
      var page = (Page)HttpContext.Current.Handler;
      var context = HttpContext.Current;
      if (page.IsPostBack == false)
      {
        switch (context.Request["action"])
        {
          case "editTsysSerials":
            actEditProductKey();
            break;

          case "CHKeditTsysSerials":
            editProductKey();
            break;

          case "SELECTeditTsysSerials":
            SelectproductKey();
            break;

          case "delTsysSerials":
            delProductKey();
            break;
        }
      }
      else
      {
        switch (context.Request["action"])
        {
          case "actproductkeyadd":
            actAddProductKey();
            break;
        }
      }
    }
    /// <summary>
    /// Deletes every row whose Product equals the posted name; a name that matches no row still
    /// stamps the update time.
    /// </summary>
    static void delProductKey()
    {
      var page = (Page)HttpContext.Current.Handler;
      var context = HttpContext.Current;
      string productname = context.Request["Product"];
      string sQL = "DELETE FROM TsysSerials WHERE Product=@p1";
      DB.ExecuteNonQuery(sQL, DB.NewDBParameter("@p1", productname));
      DB.ExecuteNonQuery("UPDATE tsysupdate SET Productkeys=getdate() WHERE Config=1", new object[0]);
    }
    /// <summary>
    /// SerialID must parse as an integer; a missing or non-numeric value throws from int.Parse
    /// before any update.
    /// </summary>
    static void SelectproductKey()
    {
      var page = (Page)HttpContext.Current.Handler;
      var context = HttpContext.Current;
      string productname = context.Request["Product"];
      int item = int.Parse(context.Request["SerialID"]);
      string sQL = "UPDATE TsysSerials  SET SerialID=@p2 WHERE Product=@p1";
      DB.ExecuteNonQuery(sQL, DB.NewDBParameter("@p1", productname), DB.NewDBParameter("@p2", item));
      DB.ExecuteNonQuery("UPDATE tsysupdate SET Productkeys=getdate() WHERE Config=1", new object[0]);
    }
    /// <summary>
    /// Sets one bit column from the posted flag. Variations is checked first, so it wins when both
    /// are posted. Any value but "1" stores 0, so Enabled=true stores 0.
    /// </summary>
    static void editProductKey()
    {
      var page = (Page)HttpContext.Current.Handler;
      var context = HttpContext.Current;
      // The product name is HTML-decoded before it is matched, unlike the other handlers here.
      string productname = HttpUtility.HtmlDecode(context.Request["Product"]);
      string query = "";
      int bit = 0;
      if (context.Request["Variations"] != null)
      {
        query = "UPDATE TsysSerials SET Variations=@p1 WHERE Product=@p2";
        bit = context.Request["Variations"] == "1" ? 1 : 0;
      }
      else if (context.Request["Enabled"] != null)
      {
        query = "UPDATE TsysSerials SET Enabled=@p1 WHERE Product=@p2";
        bit = context.Request["Enabled"] == "1" ? 1 : 0;
      }
      DB.ExecuteNonQuery(query, DB.NewDBParameter("@p1", bit), DB.NewDBParameter("@p2", productname));
      DB.ExecuteNonQuery("UPDATE tsysupdate SET Productkeys=getdate() WHERE Config=1", new object[0]);
    }

    /// <summary>
    /// Works in two modes. With a Product field, the whole row is edited and keyed by that same
    /// name. Without it, an inline rename posts value and originalvalue, and only the Product
    /// column changes from originalvalue to value.
    /// </summary>
    static void actEditProductKey()
    {
      var page = (Page)HttpContext.Current.Handler;
      var context = HttpContext.Current;
      var o = new JsReturnObject();
      try
      {
        string productname = context.Request["Product"] ?? context.Request["value"];
        string product = context.Request["Product"] ?? context.Request["originalvalue"];
        string regkey = context.Request["Regkey"] ?? context.Request["value"];
        string value = context.Request["TValue"] ?? context.Request["value"];
        string sql = "UPDATE TsysSerials SET Product=@p2,Regkey=@p3,Value=@p4  WHERE Product=@p1";
        if (context.Request["Product"] == null)
          DB.ExecuteNonQuery("UPDATE TsysSerials SET Product=@p2 WHERE Product=@p1", DB.NewDBParameter("@p1", product), DB.NewDBParameter("@p2", productname));
        else
          DB.ExecuteNonQuery(sql, DB.NewDBParameter("@p1", product), DB.NewDBParameter("@p2", productname), DB.NewDBParameter("@p3", regkey), DB.NewDBParameter("@p4", value));
        DB.ExecuteNonQuery("UPDATE tsysupdate SET Productkeys=getdate() WHERE Config=1", new object[0]);
        // Success echoes the encoded new value, while each catch below echoes originalvalue, so
        // every path returns one cell value.
        o.AddedRows.Add(new[] { HttpUtility.HtmlEncode(context.Request["value"]) });
      }
      catch (SqlException ex)
      {
        o.AddedRows.Add(new[] { HttpUtility.HtmlEncode(context.Request["originalvalue"]) });
        o.Error = true;
        // These error numbers are the ones the code treats as a duplicate product name; any other
        // SQL error is reported with its code and message.
        if (ex.Errors[0].Number == 2601 || ex.Errors[0].Number == 2627)
          o.Emsg = "This Productname already exists! \n Please enter a unique Productname.";
        else
          o.Emsg = ex.ErrorCode + ": " + ex.Message;
      }
      catch (SqlCeException ex)
      {
        o.AddedRows.Add(new[] { HttpUtility.HtmlEncode(context.Request["originalvalue"]) });
        o.Error = true;
        // This SQL Server Compact native error gets the same duplicate-name message as above.
        if (ex.Errors[0].NativeError == 25016)
          o.Emsg = "This Productname already exists! \n Please enter a unique Productname.";
        else
          o.Emsg = ex.ErrorCode + ": " + ex.Message;
      }
      catch (Exception e1)
      {
        o.Error = true;
        o.Emsg = e1.Message;
        o.AddedRows.Add(new[] { HttpUtility.HtmlEncode(context.Request["originalvalue"]) });
      }
      page.Response.Write(o.GetJson());
    }
    /// <summary>
    /// Ticked checkboxes post "on", which maps to 1; anything else maps to 0. Type is parsed before
    /// the try, so a missing or non-numeric type throws uncaught. When product, key or value is
    /// empty, nothing is written, not even a JSON response.
    /// </summary>
    static void actAddProductKey()
    {
      var page = (Page)HttpContext.Current.Handler;
      var context = HttpContext.Current;
      var o = new JsReturnObject();
      int chkEnabled = context.Request["Enabled"] == "on" ? 1 : 0;
      int chkVariations = context.Request["Variations"] == "on" ? 1 : 0;
      int cmbSerialType = int.Parse(context.Request["Type"]);
      string txtProductname = context.Request["Product"];
      string txtRegkey = context.Request["Regkey"];
      string txtTValue = context.Request["value"];
      if (txtProductname != "" && txtRegkey != "" && txtTValue != "")
      {
        try
        {
          // The checksum covers product, key and value concatenated in that order. When it does
          // not match, no row is added, but the result object is still written with no added rows.
          if (General.ValidChecksum(context.Request["chksm"], txtProductname + txtRegkey + txtTValue))
          {
            string sql = "INSERT INTO TsysSerials(Enabled,Variations,SerialID,Product,Regkey,Value) VALUES(@p1,@p2,@p3,@p4,@p5,@p6)";
            DB.ExecuteDataset(sql, DB.NewDBParameter("@p1", chkEnabled), DB.NewDBParameter("@p2", chkVariations), DB.NewDBParameter("@p3", cmbSerialType), DB.NewDBParameter("@p4", txtProductname), DB.NewDBParameter("@p5", txtRegkey), DB.NewDBParameter("@p6", txtTValue));
            DB.ExecuteNonQuery("UPDATE tsysupdate SET Productkeys=getdate() WHERE Config=1", new object[0]);

            // Marks the option that matches the stored type. For example, Type=2 puts
            // selected='selected' on the Adobe option and leaves the other two unmarked; a type
            // outside 1 to 3 marks none.
            string MSD = cmbSerialType.ToString(CultureInfo.InvariantCulture) == "1" ? "selected='selected'" : "";
            string ADB = cmbSerialType.ToString(CultureInfo.InvariantCulture) == "2" ? "selected='selected'" : "";
            string Mtext = cmbSerialType.ToString(CultureInfo.InvariantCulture) == "3" ? "selected='selected'" : "";

            string sltxt = "<select name='SerialID' id='SerialID' title='SerialID'><option value='1' " + MSD + " >Microsoft</option><option value='2' " + ADB + " >Adobe</option><option value='3' " + Mtext + " >Plain Text</option></select>";
            // The returned cells are, in order: enabled checkbox, product, key, value, type select
            // and variations checkbox, with the user text HTML-encoded.
            var res = new[]{
              "<input type='checkbox' " + chk(chkEnabled)+ " title='Enabled'/>",
                         HttpUtility.HtmlEncode(txtProductname),
                         HttpUtility.HtmlEncode(txtRegkey),
                         HttpUtility.HtmlEncode(txtTValue),
                         sltxt,
                         "<input type='checkbox' "+chk(chkVariations)+" title='Enabled'/>"
                        };
            o.AddedRows.Add(res);
          }
        }
        catch (SqlException ex)
        {
          o.AddedRows.Add(new[] {HttpUtility.HtmlEncode(context.Request["originalvalue"])});
          o.Error = true;
          if (ex.Errors[0].Number == 2601 || ex.Errors[0].Number == 2627)
            o.Emsg = "This Productname already exists! \n Please enter a unique Productname.";
          else
            o.Emsg = ex.ErrorCode + ": " + ex.Message;
        }
        catch (SqlCeException ex)
        {
          o.AddedRows.Add(new[] { HttpUtility.HtmlEncode(context.Request["originalvalue"]) });
          o.Error = true;
          if (ex.Errors[0].NativeError == 25016)
            o.Emsg = "This Productname already exists! \n Please enter a unique Productname.";
          else
            o.Emsg = ex.ErrorCode + ": " + ex.Message;
        }
        catch (Exception e1)
        {
          o.Error = true;
          o.Emsg = e1.Message;
          o.AddedRows.Add(new[] { HttpUtility.HtmlEncode(context.Request["originalvalue"]) });
        }
        page.Response.Write(o.GetJson());
      }
    }
    /// <summary>
    /// Returns the checked attribute only for 1; 0 or any other number yields an empty string.
    /// </summary>
    static string chk(int checkboxval)
    {
      if (checkboxval == 1)
        return "checked='checked'";
      return "";
    }
  }

}
