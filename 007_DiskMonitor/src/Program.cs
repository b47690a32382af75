using System;
using System.Windows.Forms;

namespace Disk_Monitor
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new DiskMonitor());
        }
    }
}
