<%@ Page Language="C#" %>
<script runat="server">
  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.WS.AddTabs.Load(sender, e, txtTabs, isGlobalParam);
  }
</script>
<form id="form1" runat="server">
  <asp:TextBox ID="txtTabs" runat="server" /> <asp:CheckBox ID="isGlobalParam" runat="server" Text="Global tab" />
  <input type="hidden" name="chksm" />
</form>
