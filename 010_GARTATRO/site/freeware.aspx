<%@ Page Language="C#" MasterPageFile="~/MainMaster.master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
  <p id="freeware">This feature is not available in the free edition of Ralvorix.</p>
</asp:Content>
