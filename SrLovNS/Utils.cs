/*
 * Shared helpers: message boxes and small modal dialogs, file checks and KEY=VALUE reading, the
 * built-in text editor, and starting outside programs. A failure that ends an action is thrown as
 * SrlException, usually after a message box. Outside programs run through Spust, which passes the
 * orientation last set by PageOrientation in the SRLOV_ORIENTATION variable. The orientation must
 * therefore be set before a print call; the print helpers do this themselves.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace SrLovNS {
    /// <summary>
    /// Dialogs, input files and the outside programs. Programs are started by name, as on Windows:
    /// Settings.FileManager opens documents and folders, rundll32.exe prints HTML, write.exe RTF.
    /// </summary>
    public static class Utils {
        /// <summary>
        /// Holds for every later Spust call until it is changed, not just for one call.
        /// </summary>
        static Boolean landscape;

        internal static Boolean Question(String text) {
            return MessageBox.Show(text, Program.Version, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        internal static DialogResult QuestionWithCancel(String text) {
            return MessageBox.Show(text, Program.Version, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        }

        internal static void Problem(String text) {
            MessageBox.Show(text, Program.Version, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        internal static DialogResult InputBox(String title, String prompt, ref String value) {
            // The form and text box are disposed when the dialog closes; the buttons and label go
            // with the form as its controls.
            using (var form = new Form { Text = title, ClientSize = new Size(300, 100), FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, MaximizeBox = false, MinimizeBox = false })
            using (var textBox = new TextBox { Text = value, Location = new Point(10, 35), Size = new Size(280, 20) }) {
                var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(130, 65) };
                var stornoButton = new Button { Text = "Storno", DialogResult = DialogResult.Cancel, Location = new Point(215, 65) };
                form.Controls.AddRange(new Control[] { new Label { Text = prompt, Location = new Point(10, 10), AutoSize = true }, textBox, okButton, stornoButton });
                form.AcceptButton = okButton;
                form.CancelButton = stornoButton;
                // Enter triggers OK and Esc triggers Storno. The value changes only on OK.
                DialogResult result = form.ShowDialog();
                if (result == DialogResult.OK)
                    value = textBox.Text;
                return result;
            }
        }

        /// <summary>Cancel or a non-number ends the action through an SrlException.</summary>
        internal static Int32 InputCopiesNumber(String title) {
            String value = "1";
            // Any result but OK, such as closing the window, cancels printing.
            if (InputBox(title, "Počet kopií", ref value) != DialogResult.OK)
                throw new SrlException("Tisk zrušen.");
            // Only the number form is checked; a count of zero or less passes, and the print loop
            // then prints nothing.
            if (!Int32.TryParse(value, out Int32 copies)) {
                Problem("'" + value + "' není číslo.");
                throw new SrlException("Chybný počet kopií.");
            }
            return copies;
        }

        /// <summary>A missing file ends the action, reported first when hlasit.</summary>
        internal static void CheckFile(String fileName, Boolean hlasit) {
            if (!File.Exists(fileName)) {
                String text = "Soubor '" + fileName + "' nebyl nalezen.";
                if (hlasit)
                    Problem(text);
                throw new SrlException(text);
            }
        }

        /// <summary>Hands each KEY=VALUE line of the file to the delegate.</summary>
        internal static void ProcessFileData(String fileName, Action<String, String> zpracuj) {
            CheckFile(fileName, true);
            foreach (String line in File.ReadAllLines(fileName, Encoding.Default)) {
                int ix = line.IndexOf('=');
                // ix > 0 skips lines without '=' and lines that start with it, which would have an
                // empty key. Keys and values are trimmed.
                if (ix > 0 && !line.IsComment())
                    zpracuj(line.Substring(0, ix).Trim(), line.Substring(ix + 1).Trim());
            }
        }

        /// <summary>Removes the ", " that ends a list.</summary>
        internal static void TrimComma(ref StringBuilder sb) {
            // Only the comma two places from the end is checked; the character after it is assumed
            // to be the space.
            if (sb.Length >= 2 && sb[sb.Length - 2] == ',')
                sb.Length -= 2;
        }

        /// <summary>Reports a fault of a dog's field; it does not throw.</summary>
        internal static void SrlError(String message, TUcastnik ucastnik, String key) {
            Problem(String.Format("{0}\r\nPes: {1}, položka {2} ({3}, řádek {4})", message, ucastnik.Jmeno, key, ucastnik.FileName, ucastnik.Radek(key)));
        }

        /// <summary>Copies the templates of Psi.txt and Zkousky.txt into the new work folder.</summary>
        internal static void MakeDataFiles() {
            // File.Copy throws if a target already exists, so this suits a work folder that has
            // neither file yet.
            File.Copy("Psi.txt".InSystemFolder(), "Psi.txt".InWorkFolder());
            File.Copy("Zkousky.txt".InSystemFolder(), "Zkousky.txt".InWorkFolder());
        }

        /// <summary>The program's own editor: the file, the caret at the line (1-based), the message.</summary>
        internal static void LaunchEditor(String fileName, Int32 line, String message) {
            using (var form = new Form { Text = fileName, ClientSize = new Size(700, 500), StartPosition = FormStartPosition.CenterParent })
            using (var textBox = new TextBox { Multiline = true, ScrollBars = ScrollBars.Both, WordWrap = false, AcceptsTab = true, Dock = DockStyle.Fill, Font = Settings.EditorFont, HideSelection = false }) {
                var panel = new Panel { Dock = DockStyle.Bottom, Height = 40 };
                var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(510, 8) };
                var stornoButton = new Button { Text = "Storno", DialogResult = DialogResult.Cancel, Location = new Point(600, 8) };
                panel.Controls.AddRange(new Control[] { okButton, stornoButton });
                form.Controls.AddRange(new Control[] { textBox, panel, new Label { Text = message, Dock = DockStyle.Top, ForeColor = Color.Red, Visible = message.Length > 0 } });
                form.CancelButton = stornoButton;
                // A missing file opens empty and is created on OK.
                if (File.Exists(fileName))
                    textBox.Lines = File.ReadAllLines(fileName, Encoding.Default);
                // The caret is placed once the form is shown, so ScrollToCaret has a visible box
                // to scroll.
                form.Shown += (o, e) => {
                    int start = textBox.GetFirstCharIndexFromLine(Math.Max(line - 1, 0));
                    textBox.Select(Math.Max(start, 0), 0);
                    textBox.ScrollToCaret();
                    textBox.Focus();
                };
                if (form.ShowDialog() == DialogResult.OK)
                    File.WriteAllLines(fileName, textBox.Lines, Encoding.Default);
            }
        }

        internal static void ViewHtmlFile(String fileName) {
            // Spust does not wait, so the program continues while the page is open.
            Spust(Settings.FileManager, Quote(fileName), false);
        }

        internal static void LaunchExplorer(String folder) {
            Spust(Settings.FileManager, Quote(folder), false);
        }

        /// <summary>A page of system/help, with an anchor such as "ar01s05.html#nastav".</summary>
        internal static void ShowHelp(String topic) {
            // An empty topic opens index.html.
            Spust(Settings.FileManager, Quote(Path.Combine(Settings.SystemFolder, "help", topic.Length == 0 ? "index.html" : topic)), false);
        }

        internal static void PrintHtmlFile(String fileName, Boolean landscape, Int32 copies) {
            PageOrientation(landscape);
            // One rundll32 run per copy, each awaited before the next starts.
            for (int i = 0; i < copies; i++)
                Spust("rundll32.exe", "mshtml.dll,PrintHTML " + Quote(fileName) + " " + Quote(Settings.DefaultPrinter), true);
        }

        internal static void PrintRtfFile(String fileName, Boolean landscape) {
            PageOrientation(landscape);
            Spust("write.exe", "/pt " + Quote(fileName) + " " + Quote(Settings.DefaultPrinter), true);
        }

        /// <summary>Orientation of the print jobs that follow, handed to the printing program.</summary>
        internal static void PageOrientation(Boolean landscape) {
            Utils.landscape = landscape;
        }

        static String Quote(String text) {
            return "\"" + text + "\"";
        }

        static void Spust(String program, String arguments, Boolean wait) {
            var startInfo = new ProcessStartInfo(program, arguments) { UseShellExecute = false };
            // The child process gets the orientation from the static field, not from a parameter.
            startInfo.EnvironmentVariables["SRLOV_ORIENTATION"] = landscape ? "landscape" : "portrait";
            try {
                // Disposing releases only the process handle; without wait, the started program
                // keeps running.
                using (Process process = Process.Start(startInfo)) {
                    if (wait)
                        process.WaitForExit();
                }
            }
            catch (Win32Exception ex) {
                // A program that can't be started is reported, nothing is thrown, and the action
                // goes on.
                Problem(program + ": " + ex.Message);
            }
        }
    }
}
