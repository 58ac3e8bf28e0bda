/*
 * Checks that the Settings properties are stored in SrLov.ini in SrlFolder. It also checks how
 * IniFile deletes keys and whole sections and how it cuts long values.
 */
using System;
using System.Drawing;
using System.IO;
using IniFileNs;
using Xunit;

namespace SrLovNS.Tests {
    public class SettingsTests {
        [Fact]
        public void SettingsAreKeptInTheIniFile() {
            Settings.Klub = "Klub Šumava";
            Settings.XTisk = 2.5f;
            Settings.ContinuousPrint = true;
            Settings.EditorFont = new Font(FontFamily.GenericMonospace, 12);
            Settings.FileManager = "nautilus";
            Assert.Equal("Klub Šumava", Settings.Klub);
            Assert.Equal(2.5f, Settings.XTisk);
            Assert.True(Settings.ContinuousPrint);
            Assert.Equal(12, Settings.EditorFont.Size);
            // The value is in the file right after it is set.
            Assert.Contains("Klub=Klub Šumava", File.ReadAllText(Path.Combine(Settings.SrlFolder, "SrLov.ini")));
            Settings.FileManager = null;
            // Setting null brings back the default.
            Assert.Equal("explorer.exe", Settings.FileManager);
            Settings.ContinuousPrint = false;
        }

        [Fact]
        public void IniFileDeletesKeysAndSections() {
            string fileName = Path.Combine(Settings.SrlFolder, "test.ini");
            // Starts from no file, so only the writes below make up its content.
            File.Delete(fileName);
            var ini = new IniFile(fileName);
            ini.WriteString("A", "Jedna", "1");
            ini.WriteString("B", "Dva", "2");
            ini.WriteString("A", "Tri", "3");
            // A null value deletes the key; reading it then gives an empty string.
            ini.WriteString("A", "Jedna", null);
            Assert.Equal(string.Empty, ini.ReadString("A", "Jedna"));
            Assert.Equal(3, ini.ReadInt("A", "Tri"));
            // A null key deletes the whole section A.
            ini.WriteString("A", null, null);
            Assert.Equal(string.Empty, ini.ReadString("A", "Tri"));
            // Only section B is left, with \n line ends.
            Assert.Equal("[B]\nDva=2\n", File.ReadAllText(fileName));
            ini.WriteString("B", "Dlouhy", new string('x', 300));
            // 300 characters written, but a read returns at most 255.
            Assert.Equal(255, ini.ReadString("B", "Dlouhy").Length);
        }
    }
}
