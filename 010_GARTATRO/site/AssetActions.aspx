<%@ Page Language="C#" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
  string OUTcomment = "";
  DataTable customFieldValues = new DataTable();

  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.WS.AssetActions.Load(sender, e, fileup, txtdocname, out OUTcomment, ref customFieldValues);
  }

  // An action answers with what the code writes (a document, JSON); only the document upload form and a comment are shown.
  protected override void Render(HtmlTextWriter writer)
  {
    if (!IsPostBack && (Request["action"] == "addDoc" || Request["action"] == "editcomment")) base.Render(writer);
  }
</script>
<form id="form1" runat="server" enctype="multipart/form-data">
  <asp:FileUpload ID="fileup" runat="server" /> <asp:TextBox ID="txtdocname" runat="server" /> <asp:FileUpload ID="FileText" runat="server" />
</form>
<div id="comment"><%= OUTcomment %></div>
