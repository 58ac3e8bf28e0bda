/*
 * Prints three cards and counts the PDF files that appear in two output folders, taken together.
 * The count is polled because the files appear some time after Print returns.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace SrLovNS.Tests {
    /// <summary>Prints on the CUPS printer "PDF" (cups-pdf), which .ci/run and start.sh set up.</summary>
    public class KartickaTests {
        static string[] Pdfs(string folder) {
            return Directory.Exists(folder) ? Directory.GetFiles(folder, "*.pdf") : new string[0];
        }

        [Fact]
        public void HuntingUseCardPrintsBothSidesAsPdfPages() {
            string folder = "/var/spool/cups-pdf/ANONYMOUS";
            // Files already present are counted first, so only new ones are compared.
            int pred = Pdfs(folder).Length + Pdfs(Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF")).Length;
            TestTrial.Create("Karticka");
            Vstup.InitZkouskaComplete();
            using (var karticka = new Karticka(Settings.KartFile)) {
                TUcastnik ben = Vstup.Ucastnici.First(u => u.IsLU);
                karticka.Print(ben);
                karticka.Print(ben);
            }
            using (var karticka = new Karticka("CACT"))
                karticka.Print(Vstup.Ucastnici[0]);
            int po = 0;
            // Polls up to 100 times at 200 ms, about 20 seconds, and stops once the three new
            // files are there.
            for (int i = 0; i < 100 && po < pred + 3; i++) {
                Thread.Sleep(200);
                po = Pdfs(folder).Length + Pdfs(Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF")).Length;
            }
            Assert.Equal(pred + 3, po);
        }
    }
}
