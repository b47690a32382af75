using System;
using System.Windows.Forms;

namespace MonitorAgent.Framework.Utils.UI
{
	/// <summary>
	/// Keeps the columns of the added list views spread over the list's width when it is resized.
	/// </summary>
	public class ListViewAutoSize
	{
		public void Add(ListView listView)
		{
			listView.Resize += OnResize;
		}

		private void OnResize(object sender, EventArgs e)
		{
			ListView listView = (ListView)sender;
			if (listView.Columns.Count == 0)
			{
				return;
			}
			int width = listView.ClientSize.Width / listView.Columns.Count;
			foreach (ColumnHeader column in listView.Columns)
			{
				column.Width = width;
			}
		}
	}
}
