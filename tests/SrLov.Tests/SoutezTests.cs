/*
 * Builds two trials, Sout1 and Sout2, and a competition folder that names them. It then checks the
 * ranking, the HTML table and the diploma. The second test turns a trial into TYP=MS and checks
 * the team table.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

namespace SrLovNS.Tests {
    public class SoutezTests {
        [Fact]
        public void CompetitionRanksBothTrialsAndGivesTheCup() {
            // The trials' results are written under one culture and read under another.
            CultureInfo culture = CultureInfo.CurrentCulture;
            // en-US writes with a decimal point, and cs-CZ reads with a comma. The percentage
            // written in the invariant culture must still parse.
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            TestTrial.Create("Sout1");
            Vstup.InitZkouskaComplete();
            TestTrial.Create("Sout2");
            // The dog with LOS=2 does not finish the second trial.
            TestTrial.Replace("Psi.txt", "LOS=2", "LOS=2\nNEDOKONCIL=nenastoupil");
            Vstup.InitZkouskaComplete();
            string folder = TestTrial.Create("Soutez");
            // ZKOUSKA1 and ZKOUSKA2 name the two trial folders under SrlFolder.
            File.AppendAllText(Path.Combine(folder, "Zkousky.txt"), "SOUTEZ=SVP\nNAZEVSOUTEZ=Soutěž O pohár\nPOHAR=Pohár vítěze\nZKOUSKA1=Sout1\nZKOUSKA2=Sout2\n");
            CultureInfo.CurrentCulture = new CultureInfo("cs-CZ");
            try {
                Vstup.InitSoutez();
            }
            finally {
                CultureInfo.CurrentCulture = culture;
            }
            Assert.True(Vstup.IsSoutez);
            var query = Vstup.Ucastnici.Where(u => u.Soutez.Startoval);
            // Sort replaces the query through ref.
            SoutezType.Sort(ref query);
            Vstup.SetPoradi(query);
            Assert.Equal(new[] { "Dora", "Asta od Řeky", "Ben z Lesa", "Cid" }, query.Select(u => u.Jmeno));
            Tabulky.TabSoutez(query);
            string html = TestTrial.Read("Tab_soutez.html");
            // Dora's 90 points in each trial give a total of 180 and the cup.
            Assert.Contains("<td class=\"rg\">180</td><td>Pohár vítěze</td>", html);
            // A dog without a total shows - and no cup.
            Assert.Contains("<td class=\"rg\">-</td><td>&nbsp;</td>", html);
            Assert.Contains("<th colspan=\"4\">Podzimní zkoušky Klatovy</th>", html);

            TUcastnik dora = query.First();
            Zpravy.Diplom(dora, Vstup.Soutez);
            string rtf = File.ReadAllText(dora.DiplomFileName.InWorkFolder());
            Assert.Contains("Poh\\u225?r v\\u237?t\\u283?ze", rtf);
            Assert.Contains("I. cena, res. CACT, 90 bod", rtf);
        }

        [Fact]
        public void TeamTableRanksTeamsByTheirTotal() {
            TestTrial.Create("Mistrovstvi");
            // Swapping SOUCTY=ano for TYP=MS both turns off SubTotal and makes IsMS true. IsMS
            // reads the file, so this holds before any Init.
            TestTrial.Replace("Zkousky.txt", "SOUCTY=ano", "TYP=MS");
            Assert.True(Vstup.IsMS);
            Vstup.InitZkouskaComplete();
            var query = Vstup.Ucastnici.OrderBy(u => u);
            Vstup.SetPoradi(query);
            Tabulky.TabMistrovstviSumavy(query);
            string html = TestTrial.Read("Tab_soutez.html");
            // A team's rows span its two dogs.
            Assert.Contains("<td class=\"rg\" rowspan=\"2\">1</td><td rowspan=\"2\">Prachatice</td>", html);
            Assert.Contains("<td class=\"rg\" rowspan=\"2\">146</td>", html);
            Assert.Contains("<td class=\"rg\" rowspan=\"2\">95</td>", html);
        }
    }
}
