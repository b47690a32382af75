<%@ Page Language="C#" MasterPageFile="~/MainMaster.master" %>
<script runat="server">
  string reporttitle = "", lastsaved = "", lastsavedby = "", prevlink = "", SQL = "";
  bool showTitle = true;

  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.WS.EditReport.Load(sender, e, ref reporttitle, ref lastsaved, ref lastsavedby, out prevlink, ref showTitle, ref SQL);
  }
</script>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
  <h1><% if (showTitle) { %><%= HttpUtility.HtmlEncode(reporttitle) %><% } %></h1>
  <p>Last saved <%= HttpUtility.HtmlEncode(lastsaved) %> by <%= HttpUtility.HtmlEncode(lastsavedby) %> <a href="<%= HttpUtility.HtmlAttributeEncode(prevlink) %>">back</a></p>
  <textarea id="SQL" name="SQL" rows="20" cols="100"><%= HttpUtility.HtmlEncode(SQL) %></textarea>
</asp:Content>
