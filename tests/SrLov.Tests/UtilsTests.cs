/*
 * Tests for printing and for opening files, which run through stub programs on PATH instead of the
 * real Windows tools. Out puts stubs/bin first on PATH and clears the stub-out folder. It also
 * sets SRLOV_STUB_OUT, which the stubs use as their output folder. The tests then check the
 * command lines the stubs wrote to requests.log and the files they copied there.
 */
using System;
using System.IO;
using Xunit;

namespace SrLovNS.Tests {
    public class UtilsTests {
        static string Out() {
            string bin = Path.Combine(TestTrial.Stubs, "bin");
            // The StartsWith check keeps stubs/bin from being added again each time Out is called.
            if (!Environment.GetEnvironmentVariable("PATH").StartsWith(bin))
                Environment.SetEnvironmentVariable("PATH", bin + ":" + Environment.GetEnvironmentVariable("PATH"));
            string output = Path.Combine(Settings.SrlFolder, "stub-out");
            // The folder is deleted so that requests.log holds only the requests made by the
            // current test.
            if (Directory.Exists(output))
                Directory.Delete(output, true);
            Environment.SetEnvironmentVariable("SRLOV_STUB_OUT", output);
            return output;
        }

        [Fact]
        public void PrintingHandsTheFileAndOrientationToThePrinter() {
            string output = Out();
            TestTrial.Create("Tisk");
            Settings.DefaultPrinter = "PDF";
            var spool = new SpoolPrint();
            spool.Add("Psi.txt".InWorkFolder());
            spool.Print(2, true);
            Utils.PrintRtfFile("Zkousky.txt".InWorkFolder(), false);
            string[] log = File.ReadAllLines(Path.Combine(output, "requests.log"));
            // Only the second and third log lines are checked. The landscape entry comes from
            // Print called with true, and the portrait entry from PrintRtfFile called with false.
            Assert.Equal(3, log.Length);
            Assert.Equal("rundll32.exe orientation=landscape mshtml.dll,PrintHTML " + "Psi.txt".InWorkFolder() + " PDF", log[1]);
            Assert.Equal("write.exe orientation=portrait /pt " + "Zkousky.txt".InWorkFolder() + " PDF", log[2]);
            Assert.True(File.Exists(Path.Combine(output, "Psi.txt")));
        }

        [Fact]
        public void ViewingExplorerAndHelpGoThroughTheFileManager() {
            string output = Out();
            Settings.FileManager = null;
            Utils.ShowHelp("ar01s05.html#nastav");
            Utils.LaunchExplorer(Settings.SystemFolder);
            // Polls up to 50 times, 100 ms apart, for at most 5 seconds, until folder.txt appears,
            // before the log is read.
            for (int i = 0; i < 50 && !File.Exists(Path.Combine(output, "folder.txt")); i++)
                System.Threading.Thread.Sleep(100);
            Assert.Contains("explorer.exe orientation=portrait " + Path.Combine(Settings.SystemFolder, "help", "ar01s05.html#nastav"), File.ReadAllText(Path.Combine(output, "requests.log")));
            // The copied help file is named without its #nastav anchor, although the logged path
            // keeps the anchor.
            Assert.True(File.Exists(Path.Combine(output, "ar01s05.html")));
        }
    }
}
