using Xunit;

namespace Selrelia.Library.Web.Ajax.Tests
{
    public class AjaxTests : IClassFixture<SiteFixture>
    {
        private const string Calc = "WAjax.aspx?__assembly=AjaxSite&__class=AjaxSite.Calc&";
        private const string Numbers = "&a=2%3A%3ASystem.Int32&b=3%3A%3ASystem.Int32";

        [Fact]
        public void Invoke_JsonResult()
        {
            var reply = SiteFixture.Send(Calc + "__method=Add&__returntype=json" + Numbers, null);
            Assert.Equal((200, "5"), (reply.Status, reply.Body));
        }

        [Fact]
        public void Invoke_XmlResult()
        {
            var reply = SiteFixture.Send(Calc + "__method=Describe&__returntype=xml" + Numbers, null);
            Assert.StartsWith("text/xml", reply.Headers["Content-Type"]);
            Assert.Contains("<Total>5</Total>", reply.Body);
        }

        [Fact]
        public void Invoke_TextResult_OfPostOnlyMethod_ByPost()
        {
            var reply = SiteFixture.Send("WAjax.aspx", "__assembly=AjaxSite&__class=AjaxSite.Calc&__method=Greet&__returntype=html&name=%22Ann%22%3A%3ASystem.String");
            Assert.Equal((200, "Hello, Ann"), (reply.Status, reply.Body));
        }

        [Fact]
        public void Invoke_PostOnlyMethod_ByGet_IsRefused()
        {
            var reply = SiteFixture.Send(Calc + "__method=Greet&__returntype=html&name=%22Ann%22%3A%3ASystem.String", null);
            Assert.Equal(500, reply.Status);
            Assert.StartsWith("System.InvalidOperationException", reply.Body);
        }

        [Fact]
        public void Invoke_ParameterTypeTheMethodDoesNotTake_IsRefusedUnread()
        {
            var reply = SiteFixture.Send("WAjax.aspx", "__assembly=AjaxSite&__class=AjaxSite.Calc&__method=Greet&__returntype=html&name=%22Ann%22%3A%3ASystem.Int32");
            Assert.Equal(500, reply.Status);
            Assert.StartsWith("System.InvalidOperationException", reply.Body);
        }

        [Fact]
        public void Invoke_UnknownAssemblyOrClass_Fails()
        {
            Assert.StartsWith("Selrelia.Library.Web.Ajax.Exceptions.ClassNotFoundException", SiteFixture.Send("WAjax.aspx?__assembly=NoSuch&__class=AjaxSite.Calc&__method=Add&__returntype=json", null).Body);
            Assert.StartsWith("Selrelia.Library.Web.Ajax.Exceptions.AssemblyNotFoundException", SiteFixture.Send("WAjax.aspx?__class=AjaxSite.Calc&__method=Add&__returntype=json", null).Body);
        }

        [Fact]
        public void ScriptGenerator_ListsAjaxMethods()
        {
            Assert.Contains("<form name='form1' method='post' action='/AjaxTool.axd'", SiteFixture.Send("AjaxTool.axd", null).Body);
            string page = SiteFixture.Send("AjaxTool.axd", "getType=1&txtClassName=AjaxSite.Calc").Body;
            Assert.Contains("value='Add'", page);
            Assert.Contains("public Sum Describe (Int32 a,Int32 b)", page);
            Assert.Contains("value='Greet'", page);
        }

        [Fact]
        public void ScriptGenerator_UnknownClass_Alerts()
        {
            Assert.Contains("onload=\"alert(&#39;类不存在&#39;);\"", SiteFixture.Send("AjaxTool.axd", "getType=1&txtClassName=AjaxSite.Nope").Body);
        }

        [Fact]
        public void ScriptGenerator_DownloadsClassScript()
        {
            var reply = SiteFixture.Send("AjaxTool.axd", "getType=2&txtClassName=AjaxSite.Calc&MethodName=Add&MethodName=Greet");
            Assert.Equal("attachment; filename=AjaxSite.Calc.as.js", reply.Headers["Content-Disposition"]);
            Assert.StartsWith("Utility.CreateClass('AjaxSite.Calc', {", reply.Body);
            Assert.Contains("Add: function (__a,__b,callback) {", reply.Body);
            Assert.Contains(",name: escape($.toJSON(__name)+'::System.String')", reply.Body);
            Assert.DoesNotContain("Describe", reply.Body);
        }
    }
}
