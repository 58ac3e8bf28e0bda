/*
 * Tests that build each kind of results table from a sample trial and check fragments of the HTML
 * it writes. Each test first calls TestTrial.Create, which copies a data folder into a fresh work
 * folder and resets Vstup. It then loads the trial through one of the Vstup.Init methods, orders
 * the participants and hands them to a Tabulky method. Finally it reads the output file back as
 * UTF-8. The assertions match the exact markup, so changes to spacing, classes or non-breaking
 * spaces in the generators will fail them.
 */
using System.Linq;
using Xunit;

namespace SrLovNS.Tests {
    public class TablesTests {
        [Fact]
        public void OverallTableShowsRanksPrizesAndSubtotals() {
            TestTrial.Create("Celkova");
            Vstup.InitZkouskaComplete();
            var query = Vstup.Ucastnici.OrderBy(u => u);
            // SetPoradi runs on the same ordered query that is passed to TabCelkova, so the ranks
            // it assigns are the ones the table prints in its bold first column.
            Vstup.SetPoradi(query);
            Tabulky.TabCelkova(query, true, Vstup.SubTotal);
            string html = TestTrial.Read("Tab_celkova.html");
            Assert.Contains("<title>Celková tabulka</title>", html);
            Assert.Contains("<div>Polní&nbsp;práce</div>", html);
            Assert.Contains("<td class=\"bold rg\">1</td><td>Dora, fena</td>", html);
            Assert.Contains("&nbsp;80&nbsp;(15)</td>", html);
            Assert.Contains("<td>CACIT, CACT</td>", html);
            Assert.Contains("<td class=\"cn\">X</td><td class=\"cn\">-</td>", html);
            // A withdrawn dog's row has a three-column "odvolán" cell where the other rows show
            // marks.
            Assert.Contains("<td colspan=\"3\">odvolán</td>", html);
        }

        [Fact]
        public void TwoRulesSetsGiveThePercentColumn() {
            TestTrial.Create("Skupiny");
            // Inserting a RAD=CZN line before the dog's marks gives the trial a second rules set.
            // Replace first asserts that the original text is present, so a changed sample file
            // fails here rather than later in the test.
            TestTrial.Replace("Psi.txt", "ZNAMKY=2 1 1", "RAD=CZN\nZNAMKY=2 1 1");
            Vstup.InitZkouskaComplete();
            Assert.True(Vstup.ViceSkupin);
            // With false as the second argument, the output is read from the Tab_web_ file named
            // after the trial folder, not from Tab_celkova.html.
            Tabulky.TabCelkova(Vstup.Ucastnici.OrderBy(u => u), false, Vstup.SubTotal);
            string html = TestTrial.Read("Tab_web_Skupiny.html");
            Assert.Contains("<th>%</th>", html);
            Assert.Contains("Zkoušky norování", html);
        }

        [Fact]
        public void MemorialTableShowsEverySummaryAndTheJudgesDecision() {
            // The second argument picks the Memorial sample data instead of the default Podzim.
            TestTrial.Create("Memorial", "Memorial");
            Vstup.InitZkouskaComplete();
            var query = Vstup.Ucastnici.OrderBy(u => u);
            Vstup.SetPoradi(query);
            Tabulky.TabCelkovaMemKP(query, true);
            string html = TestTrial.Read("Tab_celkova.html");
            Assert.Contains("<div>Les&nbsp;a&nbsp;voda</div>", html);
            Assert.Contains("<td class=\"bold cn\">IR</td><td class=\"bold rg\">1</td>", html);
            Assert.Contains("<td class=\"cn\">26</td><td class=\"cn bold\">&nbsp;&nbsp;76</td><td class=\"bold cn\">II</td><td class=\"bold rg\">2</td><td>CACIT</td>", html);
        }

        [Fact]
        public void JudgesSheetsFollowTheDraw() {
            TestTrial.Create("Rozhodci");
            // InitZkouska is used, not InitZkouskaComplete, because judges' sheets come from the
            // draw and not from the finished marks.
            Vstup.InitZkouska();
            Tabulky.TabRozhSouhrnna(Vstup.Ucastnici.OrderBy(u => u.Los), Vstup.IsLosEntered);
            string html = TestTrial.Read("Tab_rozhodci.html");
            // The index comparison checks that the output follows the Los order, not the order of
            // the names.
            Assert.True(html.IndexOf("Asta od Řeky") < html.IndexOf("Ben z Lesa"));
            Tabulky.TabRozhJednotlivaPZ(Vstup.Ucastnici[0], true);
            html = TestTrial.Read(Vstup.Ucastnici[0].RozhFileName);
            Assert.Contains("<td>tabulka</td>", html);
            Assert.Contains("<td class=\"seda cn\">X</td>", html);
        }

        [Fact]
        public void RunningTableShowsTheMarksEnteredSoFar() {
            TestTrial.Create("Prubezna2");
            // Cutting the last marks from the line leaves this dog's marks incomplete, so the
            // running table shows only what has been entered so far.
            TestTrial.Replace("Psi.txt", "ZNAMKY=4 4 3 4 4434 3 3k", "ZNAMKY=4 4 3 4 4434");
            Vstup.InitPrubezna();
            Tabulky.TabPrubezna(Vstup.Ucastnici.OrderBy(u => u.Los), true);
            string html = TestTrial.Read("Tab_prubezna.html");
            Assert.Contains("<td class=\"cn\">4</td><td class=\"cn\">65</td><td class=\"cn\">X</td><td class=\"cn\">X</td><td class=\"cn\">0</td>", html);
        }

        [Fact]
        public void JudgeScoreSheetsForEachType() {
            TestTrial.Create("Soudcovska");
            Vstup.InitZkouskaComplete();
            TUcastnik ben = Vstup.Ucastnici[0];
            Tabulky.TabSoudcovska(ben);
            string html = TestTrial.Read(ben.SoudFileName);
            Assert.Contains("I. cena, CACIT, CACT", html);
            Assert.Contains("  7. Přinášení z vody (kachna)", html);

            // Each Create resets Vstup, so this InitZkouskaComplete loads the Norovani sample and
            // not the previous trial.
            TestTrial.Create("SoudcovskaCZN", "Norovani");
            Vstup.InitZkouskaComplete();
            Tabulky.TabSoudcovskaZN(Vstup.Ucastnici[0]);
            Assert.Contains("<td colspan=\"3\">1:05</td>", TestTrial.Read(Vstup.Ucastnici[0].SoudFileName));
            var query = Vstup.Ucastnici.OrderBy(u => u);
            // Ordering is checked before TabCelkovaZN, so a failure in the sort shows up apart
            // from the table output.
            Assert.Equal("Rek", query.First().Jmeno);
            Tabulky.TabCelkovaZN(query, true);
            Assert.Contains("<th>Čas</th>", TestTrial.Read("Tab_celkova.html"));

            TestTrial.Create("SoudcovskaOVVR", "Ovvr");
            Vstup.InitZkouskaComplete();
            Tabulky.TabSoudcovskaOvvr(Vstup.Ucastnici[0]);
            string ovvr = TestTrial.Read(Vstup.Ucastnici[0].SoudFileName);
            Assert.Contains("standardní", ovvr);
            Assert.Contains("prospěl", ovvr);
            Tabulky.TabCelkovaOvvr(Vstup.Ucastnici.OrderBy(u => u), true);
            Assert.Contains("<td>Eva Nová</td>", TestTrial.Read("Tab_celkova.html"));
        }
    }
}
