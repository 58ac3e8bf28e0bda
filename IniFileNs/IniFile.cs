/*
 * Stores and retrieves typed settings in an INI file through the Windows profile-string API. Each
 * IniFile remembers one file path, and every read or write passes that path to a Kernel32 call
 * declared in NativeMethods. Typed writes turn values into text with ToString. Typed reads fetch
 * text through ReadString and parse it, so missing or unparsable entries come back as false or
 * zero.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace IniFileNs
{
    public class IniFile
    {
        private string fileName;

        public IniFile(string fn)
        {
            fileName = fn;
        }

        public void WriteString(string section, string keyName, string value)
        {
            NativeMethods.WritePrivateProfileString(section, keyName, value, fileName);
        }

        public void WriteBool(string section, string keyName, bool value)
        {
            NativeMethods.WritePrivateProfileString(section, keyName, value.ToString(), fileName);
        }

        public void WriteInt(string section, string keyName, int value)
        {
            NativeMethods.WritePrivateProfileString(section, keyName, value.ToString(), fileName);
        }

        public void WriteFloat(string section, string keyName, float value)
        {
            NativeMethods.WritePrivateProfileString(section, keyName, value.ToString(), fileName);
        }

        public void WriteDouble(string section, string keyName, double value)
        {
            NativeMethods.WritePrivateProfileString(section, keyName, value.ToString(), fileName);
        }

        public string ReadString(string section, string keyName)
        {
            // The buffer holds at most 255 characters plus the terminating null, so longer stored
            // values come back cut to that length.
            StringBuilder temp = new StringBuilder(256);
            // With a null default, a missing section or key yields an empty string.
            NativeMethods.GetPrivateProfileString(section, keyName, null, temp, temp.Capacity, fileName);
            return temp.ToString();
        }

        public bool ReadBool(string section, string keyName)
        {
            bool res;
            // TryParse ignores case, so the "True" or "False" text from WriteBool reads back
            // correctly; any other text leaves res false.
            bool.TryParse(ReadString(section, keyName), out res);
            return res;
        }

        public int ReadInt(string section, string keyName)
        {
            int res;
            int.TryParse(ReadString(section, keyName), out res);
            return res;
        }

        public float ReadFloat(string section, string keyName)
        {
            float res;
            // WriteFloat's ToString and this TryParse both use the current culture's number
            // format.
            float.TryParse(ReadString(section, keyName), out res);
            return res;
        }

        public double ReadDouble(string section, string keyName)
        {
            double res;
            double.TryParse(ReadString(section, keyName), out res);
            return res;
        }
    }

    internal static class NativeMethods
    {
        /// <summary>
        /// CharSet.Unicode binds the wide-character forms of these Win32 functions.
        /// </summary>
        [DllImport("Kernel32", EntryPoint = "WritePrivateProfileString", CharSet = CharSet.Unicode)]
        internal static extern int WritePrivateProfileString(string lpApplicationName, string lpKeyName, string lpString, string lpFileName);

        [DllImport("Kernel32", EntryPoint = "GetPrivateProfileString", CharSet = CharSet.Unicode)]
        internal static extern int GetPrivateProfileString(string lpApplicationName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, int nSize, string lpFileName);
    }
}
