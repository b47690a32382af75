<%@ Page Language="C#" EnableEventValidation="false" %>
<script runat="server">
  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.CF.ScanningServerActions.LoadSchedule(sender, e);
  }
</script>
<!DOCTYPE html>
<html><head runat="server"><title>Ralvorix configuration</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<asp:Panel ID="frmEditIpRangeSchedule" runat="server">
  <asp:HiddenField ID="ttype" runat="server" />
  <asp:HiddenField ID="att" runat="server" />
  <asp:HiddenField ID="ipstart" runat="server" />
  <asp:HiddenField ID="ipend" runat="server" />
  <asp:HiddenField ID="ScheduleID" runat="server" />
  <asp:HiddenField ID="assetgroupid" runat="server" />
  <asp:HiddenField ID="assetgroupscanid" runat="server" />
  <asp:HiddenField ID="servername" runat="server" />
  <asp:CheckBox ID="chMon" runat="server" /> <input type="text" id="txtMon" runat="server" />
  <asp:CheckBox ID="chTue" runat="server" /> <input type="text" id="txtTue" runat="server" />
  <asp:CheckBox ID="chWed" runat="server" /> <input type="text" id="txtWed" runat="server" />
  <asp:CheckBox ID="chThu" runat="server" /> <input type="text" id="txtThu" runat="server" />
  <asp:CheckBox ID="chFri" runat="server" /> <input type="text" id="txtFri" runat="server" />
  <asp:CheckBox ID="chSat" runat="server" /> <input type="text" id="txtSat" runat="server" />
  <asp:CheckBox ID="chSun" runat="server" /> <input type="text" id="txtSun" runat="server" />
  <input type="checkbox" id="chRecurring" runat="server" /> <input type="text" id="txtRecurringg" runat="server" />
  <select id="minhour" runat="server"><option>Minutes</option><option>Hour</option></select>
</asp:Panel>
</form>
</body></html>
