<%@ Page Language="C#" %>
<%-- The generated client script (<Class>.as.js) calls here; the request goes to the Ajax handler. --%>
<% new Selrelia.Library.Web.Ajax.WAjaxHttpHandler().ProcessRequest(Context); %>
