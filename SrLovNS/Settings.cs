/*
 * Reads and writes program settings in the SrLov section of SrLov.ini, beside the executable,
 * through IniFile. Each property goes to the file on every get and set, with no cache, so the next
 * read sees a change at once. Folders are built from the executable's base folder. Text settings
 * fall back to a default when the stored value is empty.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using IniFileNs;

namespace SrLovNS {
    /// <summary>Program settings, kept in SrLov.ini in the program's folder.</summary>
    public static class Settings {
        const string Sekce = "SrLov";
        /// <summary>
        /// Built from SrlFolder, a computed property, so the path does not depend on the order in
        /// which static fields are initialized.
        /// </summary>
        static readonly IniFile ini = new IniFile(Path.Combine(SrlFolder, "SrLov.ini"));

        internal static String SrlFolder => AppDomain.CurrentDomain.BaseDirectory;
        internal static String SystemFolder => Path.Combine(SrlFolder, "system");
        /// <summary>
        /// If WorkFolderShort is empty, Path.Combine returns the base folder itself.
        /// </summary>
        internal static String WorkFolder => Path.Combine(SrlFolder, WorkFolderShort);

        internal static String WorkFolderShort {
            get { return ini.ReadString(Sekce, "WorkFolderShort"); }
            set { ini.WriteString(Sekce, "WorkFolderShort", value); }
        }
        internal static String Klub {
            get { return ini.ReadString(Sekce, "Klub"); }
            set { ini.WriteString(Sekce, "Klub", value); }
        }
        internal static String FileManager {
            get { return Default(ini.ReadString(Sekce, "FileManager"), "explorer.exe"); }
            set { ini.WriteString(Sekce, "FileManager", value); }
        }
        internal static String KartFile {
            get { return Default(ini.ReadString(Sekce, "KartFile"), "LU"); }
            set { ini.WriteString(Sekce, "KartFile", value); }
        }
        internal static String DefaultPrinter {
            // With no stored printer, a new PrinterSettings supplies the system default printer's
            // name.
            get { return Default(ini.ReadString(Sekce, "DefaultPrinter"), new PrinterSettings().PrinterName); }
            set { ini.WriteString(Sekce, "DefaultPrinter", value); }
        }
        internal static float XTisk {
            get { return ini.ReadFloat(Sekce, "XTisk"); }
            set { ini.WriteFloat(Sekce, "XTisk", value); }
        }
        internal static float YTisk {
            get { return ini.ReadFloat(Sekce, "YTisk"); }
            set { ini.WriteFloat(Sekce, "YTisk", value); }
        }
        internal static bool ContinuousPrint {
            get { return ini.ReadBool(Sekce, "ContinuousPrint"); }
            set { ini.WriteBool(Sekce, "ContinuousPrint", value); }
        }
        internal static bool LimitniZnamky {
            get { return ini.ReadBool(Sekce, "LimitniZnamky"); }
            set { ini.WriteBool(Sekce, "LimitniZnamky", value); }
        }
        internal static bool CheckPZ {
            get { return ini.ReadBool(Sekce, "CheckPZ"); }
            set { ini.WriteBool(Sekce, "CheckPZ", value); }
        }
        internal static bool PrintPZ {
            get { return ini.ReadBool(Sekce, "PrintPZ"); }
            set { ini.WriteBool(Sekce, "PrintPZ", value); }
        }
        internal static bool Updating {
            get { return ini.ReadBool(Sekce, "Updating"); }
            set { ini.WriteBool(Sekce, "Updating", value); }
        }
        internal static Font EditorFont {
            get {
                String text = ini.ReadString(Sekce, "EditorFont");
                // The font is stored in invariant form so that it reads back the same under any
                // culture. With nothing stored, a 10-point monospace font is used.
                return String.IsNullOrEmpty(text) ? new Font(FontFamily.GenericMonospace, 10) : (Font)new FontConverter().ConvertFromInvariantString(text);
            }
            set { ini.WriteString(Sekce, "EditorFont", new FontConverter().ConvertToInvariantString(value)); }
        }

        static String Default(String value, String defaultValue) {
            // Null and empty both count as unset.
            return String.IsNullOrEmpty(value) ? defaultValue : value;
        }
    }
}
