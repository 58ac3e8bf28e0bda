using System;
using System.Windows.Forms;

namespace SrLovNS {
    public static class Program {
        internal const string Version = "SR-Lov 1.0";

        [STAThread]
        static void Main() {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
