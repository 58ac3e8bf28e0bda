using System;
using System.IO;
using System.Text;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SrLovNS.Tests {
    /// <summary>Copies a trial of data/ into a fresh folder beside the program and selects it.</summary>
    static class TestTrial {
        /// <summary>The card printer: CUPS with the cups-pdf printer, as start.sh and .ci/run have it.</summary>
        static TestTrial() {
            using (var cups = System.Diagnostics.Process.Start("sh", Path.Combine(Stubs, "cups.sh")))
                cups.WaitForExit();
        }

        /// <summary>The repository's stubs/ folder, from the test output folder.</summary>
        internal static string Stubs => Path.GetFullPath(Path.Combine(Settings.SrlFolder, "..", "..", "..", "..", "..", "stubs"));

        internal static string Create(string name, string source = "Podzim") {
            string folder = Path.Combine(Settings.SrlFolder, name);
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
            Directory.CreateDirectory(folder);
            foreach (string f in Directory.GetFiles(Path.Combine(Settings.SrlFolder, "data", source)))
                File.Copy(f, Path.Combine(folder, Path.GetFileName(f)));
            Settings.WorkFolderShort = name;
            Settings.LimitniZnamky = false;
            Settings.CheckPZ = false;
            Vstup.Reset();
            return folder;
        }

        internal static void Replace(string fileName, string oldText, string newText) {
            string path = fileName.InWorkFolder();
            string text = File.ReadAllText(path, Encoding.Default);
            Assert.Contains(oldText, text);
            File.WriteAllText(path, text.Replace(oldText, newText), Encoding.Default);
        }

        internal static string Read(string fileName) {
            return File.ReadAllText(fileName.InWorkFolder(), Encoding.UTF8);
        }
    }
}
