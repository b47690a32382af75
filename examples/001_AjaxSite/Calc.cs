using Selrelia.Library.Web.Ajax;

namespace AjaxSite
{
    /// <summary>
    /// Methods the browser calls through WAjax.aspx (script from AjaxTool.axd: Calc.as.js).
    /// </summary>
    public class Calc
    {
        [AjaxMethod]
        public int Add(int a, int b)
        {
            return a + b;
        }

        [AjaxMethod]
        public Sum Describe(int a, int b)
        {
            return new Sum { A = a, B = b, Total = a + b };
        }

        [AjaxMethod("Greet", HttpRequestType.POST)]
        public string Greet(string name)
        {
            return "Hello, " + name;
        }
    }

    public class Sum
    {
        public int A;
        public int B;
        public int Total;
    }
}
