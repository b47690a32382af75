<%@ Page Language="C#" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.IO" %>
<%@ Import Namespace="System.Collections.Generic" %>
<script runat="server">
  DataTable scanservers = new DataTable();
  bool multipleServers = false;
  bool customReports = false;

  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.CF.UpdateConfig.Load(ref scanservers, ref multipleServers, ref customReports);
  }
</script>
<!DOCTYPE html>
<html><head runat="server"><title>Ralvorix configuration</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
  <table id="scanservers"><% foreach (DataRow r in scanservers.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <span id="multipleServers"><%= HttpUtility.HtmlEncode(multipleServers) %></span>
  <span id="customReports"><%= HttpUtility.HtmlEncode(customReports) %></span>
  <asp:FileUpload ID="FileXML" runat="server" />
  <select id="newServer" runat="server"></select>
  <select id="oldServer" runat="server"></select>
  <input type="checkbox" id="chkOverwrite" runat="server" />
  <input type="checkbox" id="chkCustomReports" runat="server" />
  <input type="checkbox" id="chkServers" runat="server" />
  <input type="hidden" id="servernrs" runat="server" />
  <input type="checkbox" id="Checkbox1" runat="server" /> <input type="checkbox" id="Checkbox2" runat="server" /> <input type="checkbox" id="Checkbox3" runat="server" /> <input type="checkbox" id="Checkbox4" runat="server" /> <input type="checkbox" id="Checkbox5" runat="server" /> <input type="checkbox" id="Checkbox6" runat="server" /> <input type="checkbox" id="Checkbox7" runat="server" /> <input type="checkbox" id="Checkbox8" runat="server" /> <input type="checkbox" id="Checkbox9" runat="server" /> <input type="checkbox" id="Checkbox10" runat="server" /> <input type="checkbox" id="Checkbox11" runat="server" /> <input type="checkbox" id="Checkbox12" runat="server" /> <input type="checkbox" id="Checkbox13" runat="server" /> <input type="checkbox" id="Checkbox14" runat="server" /> <input type="checkbox" id="Checkbox15" runat="server" /> <input type="checkbox" id="Checkbox16" runat="server" /> <input type="checkbox" id="Checkbox17" runat="server" /> <input type="checkbox" id="Checkbox18" runat="server" /> <input type="checkbox" id="Checkbox19" runat="server" />
</form>
</body></html>
