using System.Linq;
using System.Web;
using System.Configuration;
using System.Data.SqlClient;
using System.Data.SqlServerCe;

namespace GARTATRO
{
    public static class App
    {

        /// <summary>
        /// Connectionstring from the application variables - if not found is taken from the web config file
        /// </summary>
        public static string ConnectionString()
        {
            // Read from config once and then cached in Application state for the process. A
            // missing "ralvorix" entry throws here.
            if (HttpContext.Current.Application["connectionstring"] == null)
                HttpContext.Current.Application["connectionstring"] = ConfigurationManager.ConnectionStrings["ralvorix"].ConnectionString;

            return HttpContext.Current.Application["connectionstring"].ToString();
        }

        public static bool IsSQLServer()
        {
            // The flag must already be in Application state; if it is missing, the unboxing cast
            // throws.
            return (bool)HttpContext.Current.Application["IsSqlServer"];
        }

    }
}
