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
<script type="text/javascript">
  // chksm is the sum of the character codes of the tab name (General.ValidChecksum).
  document.getElementById('form1').onsubmit = function () { for (var t = this.txtTabs.value, s = 0, i = 0; i < t.length; i++) s += t.charCodeAt(i); this.chksm.value = s; };
</script>
