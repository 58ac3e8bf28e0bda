/*
 * Starts the WinForms application with MainForm after installing a message filter that turns an F1
 * key press into a help request on the current form.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace SrLovNS {
    public static class Program {
        internal const string Version = "SR-Lov 1.0";

        [STAThread]
        static void Main() {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The filter sees each message of the UI thread before the control it is meant for.
            Application.AddMessageFilter(new HelpKeyFilter());
            Application.Run(new MainForm());
        }

        /// <summary>
        /// Mono's WinForms raises no HelpRequested for F1, so the key raises it on the form of the focused control.
        /// </summary>
        sealed class HelpKeyFilter : IMessageFilter {
            const int WM_KEYDOWN = 0x100;
            public bool PreFilterMessage(ref Message m) {
                Control control = Control.FromChildHandle(m.HWnd);
                Form form = control == null ? null : control.FindForm();
                // Returning false passes every other message on; only F1 on a control inside a
                // form is consumed.
                if (m.Msg != WM_KEYDOWN || (Keys)(int)m.WParam != Keys.F1 || form == null)
                    return false;
                // OnHelpRequested is protected, so it is reached by reflection; it raises the
                // form's HelpRequested event at the mouse position.
                typeof(Control).GetMethod("OnHelpRequested", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(form, new object[] { new HelpEventArgs(Control.MousePosition) });
                return true;
            }
        }
    }
}
