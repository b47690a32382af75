/*
 * Load does nothing but make one call to bu.ado with a fixed label and "1".
 */
using System.Web;
using System.Web.Caching;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using GARTATRO.WS;

namespace GARTATRO.WS
{
    public static class FirstRun
    {
    public static void Load() {
      bu.ado("Inno Setup CodeFile: FR", "1");
    }
  }
}
