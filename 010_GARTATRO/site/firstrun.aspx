<%@ Page Language="C#" %>
<script runat="server">
  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.WS.FirstRun.Load();
  }
</script>
<!DOCTYPE html>
<html><head runat="server"><title>Welcome to Ralvorix</title></head>
<body>
  <h1>Welcome to Ralvorix</h1>
  <p>Set up scanning before the first use: <a id="startwizard" href="wizard.aspx">start the wizard</a>.</p>
</body></html>
