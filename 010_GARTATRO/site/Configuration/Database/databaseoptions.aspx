<%@ Page Language="C#" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.IO" %>
<%@ Import Namespace="System.Collections.Generic" %>
<script runat="server">
  DataTable dsTableSpace = new DataTable();
  Dictionary<string, long> size = new Dictionary<string, long>();

  void Page_Load(object sender, EventArgs e)
  {
    // The asset import's CSV file, kept in the session for its validate and import steps.
    if (fileCSV.HasFile) Session["IACSV"] = GARTATRO.General.ParseCSV(fileCSV.PostedFile.InputStream);
    GARTATRO.CF.Databaseoptions.Load(ref dsTableSpace, ref size);
  }
</script>
<!DOCTYPE html>
<html><head runat="server"><title>Ralvorix configuration</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
  <table id="dsTableSpace"><% foreach (DataRow r in dsTableSpace.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <asp:FileUpload ID="fileCSV" runat="server" />
  <asp:Literal ID="litData" runat="server" />
  <ul id="size"><% foreach (var v in size) { %><li><%= HttpUtility.HtmlEncode(v) %></li><% } %></ul>
</form>
</body></html>
