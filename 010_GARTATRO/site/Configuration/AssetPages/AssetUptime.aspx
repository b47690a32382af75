<%@ Page Language="C#" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.IO" %>
<%@ Import Namespace="System.Collections.Generic" %>
<script runat="server">
  int[,] dsUptimeData;
  int[] dsMinutesOn;
  List<KeyValuePair<string, DateTime>> dsDateList = new List<KeyValuePair<string, DateTime>>();
  int minuteInterval = 60;
  string lastSeen = "";
  int[] averageDaysOn;
  int weekdays = 0;
  int weekdaysontotal = 0;

  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.CF.AssetUptime.Load(sender, e, ref dsUptimeData, ref dsMinutesOn, ref dsDateList, minuteInterval, lastSeen, ref averageDaysOn, ref weekdays, ref weekdaysontotal);
  }
</script>
<!DOCTYPE html>
<html><head runat="server"><title>Ralvorix configuration</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
  <ul id="dsDateList"><% foreach (var v in dsDateList) { %><li><%= HttpUtility.HtmlEncode(v) %></li><% } %></ul>
  <span id="minuteInterval"><%= HttpUtility.HtmlEncode(minuteInterval) %></span>
  <span id="lastSeen"><%= HttpUtility.HtmlEncode(lastSeen) %></span>
  <span id="weekdays"><%= HttpUtility.HtmlEncode(weekdays) %></span>
  <span id="weekdaysontotal"><%= HttpUtility.HtmlEncode(weekdaysontotal) %></span>
</form>
</body></html>
