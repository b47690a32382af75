/*
 * Manages the asset relation types in tsysAssetRelationTypes. RelationalMapping.Load returns them
 * all sorted by name. RelationalMappingActions.Load dispatches requests on the action parameter:
 * editing a type's name, reverse name and icons, removing a type and, on a postback only, adding
 * one. Standard types cannot be edited, and a type still used by asset or asset-user relations
 * cannot be removed. New types get an ID of at least 200. Edit and add answer with JSON, while
 * removal answers only on failure, with status 500 and the message.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using GARTATRO.WS.Exclude;

namespace GARTATRO.CF
{
  /// <summary>
  /// Summary description for RelationalMapping
  /// </summary>
  public static class RelationalMapping
  {
    public static void Load(ref DataTable relationTypes)
    {
      DataTable tbl = DB.ExecuteDataset("SELECT * FROM tsysAssetRelationTypes ORDER BY Name", new object[0]);
      relationTypes = tbl;
    }
  }

  public static class RelationalMappingActions
  {
    public static void Load(object sender, EventArgs e)
    {
      var page = (Page)HttpContext.Current.Handler;
      var context = HttpContext.Current;


      // The edit and remove actions run whether or not the request is a postback; add is only
      // reached from a postback below. The action names differ, so one request runs at most one
      // handler.
      switch (context.Request["action"])
      {

        case "relationtypestable":
          RelationTypes();
          break;
        case "removerelationtype":
          removeRelationType();
          break;
      }


      if (page.IsPostBack)
      {
        switch (context.Request["action"])
        {
          case "addrelationtype":
            AddRealtionTypes();
            break;
        }
      }
    }

    static void removeRelationType()
    {
      int x;
      int relationtypeid;
      var page = (Page)HttpContext.Current.Handler;
      var context = HttpContext.Current;
      try
      {
        // A missing or non-numeric RelationType throws here and is reported like any other
        // failure.
        relationtypeid = int.Parse(context.Request["RelationType"]);
        x = (int)DB.ExecuteScalar("SELECT Count(RelationID) FROM tblAssetRelations WHERE Type=@p1", DB.NewDBParameter("@p1", relationtypeid));
        x = x + (int)DB.ExecuteScalar("SELECT Count(RelationID) FROM tblAssetUserRelations WHERE Type=@p1", DB.NewDBParameter("@p1", relationtypeid));
        // The two counts are summed. For example, 3 asset relations and 2 asset-user relations
        // give 5 and block the delete; only a total of 0 lets it go ahead.
        if (x != 0)
        {
          throw new Exception("There are still " + x + " Assets using this relation type. Please assign another relation type to these Assets first.");
        }
        DB.ExecuteNonQuery("DELETE FROM tsysAssetRelationTypes WHERE RelationTypeID=@p1", DB.NewDBParameter("@p1", relationtypeid));
      }
      catch (Exception e)
      {
        // Failure is signalled by HTTP status 500 with the plain message as the body; success
        // writes nothing.
        page.Response.StatusCode = 500;
        page.Response.Write(e.Message);
      }
    }

    static void RelationTypes()
    {
      var context = HttpContext.Current;
      JsReturnObject o = new JsReturnObject();
      int relationtypeid;
      string name;
      string reversename = "";
      string icon10 = "";
      string icon16 = "";
      try
      {
        relationtypeid = int.Parse(context.Request["RelationType"]);
        // Each field falls back to the value parameter when absent. An inline edit that posts only
        // value therefore sets name, reverse name and both icons to that same text.
        name = context.Request["RelationTypename"] ?? context.Request["value"];
        reversename = context.Request["RelationTypenameReverse"] ?? context.Request["value"];
        icon10 = context.Request["RelationTypeIcon10"] ?? context.Request["value"];
        icon16 = context.Request["RelationTypeIcon16"] ?? context.Request["value"];
        DataTable standard = DB.ExecuteDataset("SELECT Standard FROM tsysAssetRelationTypes WHERE RelationTypeID=@p1", DB.NewDBParameter("@p1", relationtypeid));
        // A Standard column whose text is "1" marks a locked row. An unknown ID returns no row,
        // and Rows[0] then throws into the catch.
        if (standard.Rows[0][0].ToString() == "1")
        {
          throw new Exception("This item is locked!!!");
        }
        DB.ExecuteNonQuery("UPDATE tsysAssetRelationTypes SET Name=@p2, RelationTypeIcon10=@p3, RelationTypeIcon16=@p4, ReverseName=@p6 WHERE RelationTypeID=@p1", DB.NewDBParameter("@p1", relationtypeid), DB.NewDBParameter("@p2", name), DB.NewDBParameter("@p3", icon10), DB.NewDBParameter("@p4", icon16), DB.NewDBParameter("@p6", reversename));
        o.AddedRows.Add(new[] { HttpUtility.HtmlEncode(context.Request["value"]) });
      }
      catch (Exception e1)
      {
        o.Error = true;
        o.Emsg = e1.Message;
        o.AddedRows.Add(new[] { HttpUtility.HtmlEncode(context.Request["originalvalue"]) });
      }
      var page = (Page)HttpContext.Current.Handler;
      page.Response.Write(o.GetJson());
    }

    static void AddRealtionTypes()
    {
      var context = HttpContext.Current;
      var jsro = new JsReturnObject();
      string icon10 = context.Request["icon10"];
      string icon16 = context.Request["icon16"];
      string name = context.Request["name"];
      string reversename = context.Request["reversename"];
      // Name and reverse name must be non-empty, or nothing is added and no response is written;
      // the icons may be empty.
      if (name != "" && reversename != "")
      {
        try
        {
          if (General.ValidChecksum(context.Request["chksm"],
            name + reversename + icon10 + icon16))
          {
            // The new ID is one past the current maximum, raised to 200 when lower. A maximum of
            // 57 gives 200, and a maximum of 210 gives 211.
            int newrelationtypemapid = (int)DB.ExecuteScalar("SELECT Max(RelationTypeID) FROM tsysAssetRelationTypes", new object[0]) + 1;
            if (newrelationtypemapid < 200)
            {
              newrelationtypemapid = 200;
            }
            DB.ExecuteNonQuery("INSERT INTO tsysAssetRelationTypes(RelationTypeID, Name, Standard, RelationTypeIcon10, RelationTypeIcon16, ReverseName) VALUES(@p1,@p2,0,@p3,@p4,@p6)", DB.NewDBParameter("@p1", newrelationtypemapid), DB.NewDBParameter("@p2", name), DB.NewDBParameter("@p3", icon10), DB.NewDBParameter("@p4", icon16), DB.NewDBParameter("@p6", reversename));
            // The returned cells are the icon image, name, reverse name, new ID and both icon
            // names, with the user text HTML-encoded.
            var res = new[]{
                        "<img src='"+General.PathPrefix()+"images/"+HttpUtility.HtmlEncode(icon16)+"'/>",
                         HttpUtility.HtmlEncode(name),
                         HttpUtility.HtmlEncode(reversename),
                         newrelationtypemapid.ToString() ,
                          HttpUtility.HtmlEncode(icon10) ,
                         HttpUtility.HtmlEncode(icon16)
                        };
            jsro.AddedRows.Add(res);
          }
        }
        catch (Exception e1)
        {
          jsro.Error = true;
          jsro.Emsg = e1.Message;
          jsro.AddedRows.Add(new[] { HttpUtility.HtmlEncode(context.Request["originalvalue"]) });
        }
        var page = (Page)HttpContext.Current.Handler;
        page.Response.Write(jsro.GetJson());
      }
    }
  }
}
