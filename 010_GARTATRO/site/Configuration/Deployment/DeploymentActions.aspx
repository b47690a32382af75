<%@ Page Language="C#" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.IO" %>
<%@ Import Namespace="System.Collections.Generic" %>
<script runat="server">
  DataTable stepTypes = new DataTable();
  DataTable packages = new DataTable();
  DataTable steps = new DataTable();
  DataTable stepConditions = new DataTable();
  DataRow currentStep;
  DataRow currentPackage;
  DataTable conditionTypes = new DataTable();
  Dictionary<int, DataTable> conditionNames = new Dictionary<int, DataTable>();
  DataTable software = new DataTable();
  DataTable servers = new DataTable();

  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.CF.DeploymentActions.Load(ref stepTypes, ref packages, ref steps, ref stepConditions, ref currentStep, ref currentPackage, ref conditionTypes, ref conditionNames, ref software, ref servers);
  }
</script>
<!DOCTYPE html>
<html><head runat="server"><title>Ralvorix configuration</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
  <table id="stepTypes"><% foreach (DataRow r in stepTypes.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="packages"><% foreach (DataRow r in packages.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="steps"><% foreach (DataRow r in steps.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="stepConditions"><% foreach (DataRow r in stepConditions.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <p id="currentStep"><% if (currentStep != null) foreach (object v in currentStep.ItemArray) { %><span><%= HttpUtility.HtmlEncode(v) %></span> <% } %></p>
  <p id="currentPackage"><% if (currentPackage != null) foreach (object v in currentPackage.ItemArray) { %><span><%= HttpUtility.HtmlEncode(v) %></span> <% } %></p>
  <table id="conditionTypes"><% foreach (DataRow r in conditionTypes.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <ul id="conditionNames"><% foreach (var v in conditionNames) { %><li><%= HttpUtility.HtmlEncode(v) %></li><% } %></ul>
  <table id="software"><% foreach (DataRow r in software.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="servers"><% foreach (DataRow r in servers.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
</form>
</body></html>
