/*
 * Loads the data for the widget admin page. It reads custom widgets (IsDefault 0 or null) and
 * standard widgets (IsDefault 1) from tsysWebcontrols into the caller's tables. It then refills
 * the icons list with every file name in ~/WidgetsCustom/images except Thumbs.db.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Web;
using System.Web.UI;


namespace GARTATRO.CF
{
	public static class Widgets
    {

        public static void Load(ref List<string> icons, ref DataTable standardWidgets, ref DataTable widgets)
        {
            // A null icons argument throws, yet the list is then replaced by a new instance, so
            // the caller's reference ends up pointing at a fresh list.
            if (icons == null) throw new ArgumentNullException("icons");

            widgets = DB.ExecuteDataset("SELECT * FROM tsysWebcontrols WHERE IsDefault=0 OR IsDefault IS Null", new object[0]);
            standardWidgets = DB.ExecuteDataset("SELECT * FROM tsysWebcontrols WHERE IsDefault=1", new object[0]);


			icons = new List<string>();
			DirectoryInfo iconsdirectory = new DirectoryInfo(HttpContext.Current.Server.MapPath("~/WidgetsCustom/images"));
			FileInfo[] files = iconsdirectory.GetFiles();
			foreach (FileInfo ficon in files)
			{
				if (ficon.Name != "Thumbs.db")
				{
					icons.Add(ficon.Name);
				}
			}

        }
		
    }
}
