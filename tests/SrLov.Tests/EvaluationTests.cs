/*
 * Checks the evaluation at the Vstup init levels. Each test builds a fresh trial folder with
 * TestTrial.Create and, where needed, edits Psi.txt with TestTrial.Replace before calling an Init.
 * The static settings LimitniZnamky and CheckPZ are switched on only inside the tests that need
 * them and set back to false at the end.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace SrLovNS.Tests {
    public class EvaluationTests {
        [Fact]
        public void CompleteTrialIsEvaluatedAndOrdered() {
            TestTrial.Create("Eval");
            Vstup.InitZkouskaComplete();
            var poradi = Vstup.Ucastnici.OrderBy(u => u).ToList();
            // Cid comes last and is the one who did not pass, so only the first three are checked
            // for prize and points.
            Assert.Equal(new[] { "Dora", "Ben z Lesa", "Asta od Řeky", "Cid" }, poradi.Select(u => u.Jmeno));
            Assert.Equal(new[] { 0, 0, 1 }, poradi.Take(3).Select(u => u.Cena));
            Assert.Equal(new[] { 90, 80, 56 }, poradi.Take(3).Select(u => u.Body));
            TUcastnik ben = poradi[1];
            Assert.Equal(15, ben.SoucetPZ);
            Assert.Equal('4', ben.Vysledky[4].Znamka);
            // Ben's third summary, 15, matches his SoucetPZ.
            Assert.Equal(new[] { 80, 65, 15 }, ben.VysledkySouhrnu.Select(s => s.Body));
            Assert.Equal("3k", ben.Vysledky[6].ZnamkaPlusVolba);
            Assert.Equal("kachna", ben.Vysledky[6].Comment);
            // Dora's last mark is written 4k+2 in Psi.txt, and the text expected here is 8+2.
            Assert.Equal("8+2", poradi[0].Vysledky[6].BodyPlusBonus);
            Assert.False(poradi[3].Uspel);
            Assert.Equal("odvolán", poradi[3].Nedokoncil);
            Assert.True(ben.IsLU);
            string[] vysledky = File.ReadAllLines("Vysledky.txt".InWorkFolder());
            // Vysledky.txt follows the evaluation order, so its first line is Dora's: rank 1, flag
            // D, 90 points, prize 0.
            Assert.StartsWith("ČLP/MO/77=1;D;90;0;", vysledky[0]);
            // Cid did not pass, so his rank is 99.
            Assert.StartsWith("ČLP/ČF/999=99;", vysledky[3]);
        }

        [Fact]
        public void PrizeFallsToTheFirstWhoseMinimaAreMet() {
            TestTrial.Create("Cena");
            // a grade under the minimum of prize II, and a summary under that of prize III
            TestTrial.Replace("Psi.txt", "ZNAMKY=3 3 2a 3 333 2 2h", "ZNAMKY=3 1 2a 3 333 2 2h");
            TestTrial.Replace("Psi.txt", "ZNAMKY=4 4 4 4 4444 4 4k+2", "ZNAMKY=4 4 4 4 4444 1 1k");
            Vstup.InitZkouskaComplete();
            // Cena counts from 0 for prize I, so 2 is prize III: Asta drops one prize.
            Assert.Equal(2, Vstup.Ucastnici[1].Cena);
            // 3 lies past prize III, and such a dog counts as not passed.
            Assert.Equal(3, Vstup.Ucastnici[3].Cena);
            Assert.False(Vstup.Ucastnici[3].Uspel);
        }

        [Fact]
        public void LimitsAreMarkedOnlyWhenTheSettingIsOn() {
            TestTrial.Create("Limit");
            Vstup.InitZkouskaComplete();
            // With the setting off, none of Asta's marks is marked as limiting.
            Assert.DoesNotContain(Vstup.Ucastnici[1].Vysledky, v => v.IsLimitni);
            Settings.LimitniZnamky = true;
            Vstup.InitZkouskaComplete();
            TUcastnik asta = Vstup.Ucastnici[1];
            Assert.True(asta.Vysledky[2].IsLimitni);
            Assert.False(asta.Vysledky[0].IsLimitni);
            Assert.True(asta.VysledkySouhrnu[2].IsLimitni);
            Assert.False(asta.VysledkySouhrnu[0].IsLimitni);
            Settings.LimitniZnamky = false;
        }

        [Theory]
        [InlineData("ZNAMKY=4 4 3 4 4434 3 3k", "ZNAMKY=4 4 5 4 4434 3 3k")]
        [InlineData("ZNAMKY=4 4 3 4 4434 3 3k", "ZNAMKY=44 4 3 4 4434 3 3k")]
        [InlineData("ZNAMKY=4 4 3 4 4434 3 3k", "ZNAMKY=4 4 3 4 4434 3 3")]
        [InlineData("ZNAMKY=4 4 3 4 4434 3 3k", "ZNAMKY=4 4 3 4 4434 3 3k 2")]
        [InlineData("ZNAMKY=4 4 3 4 4434 3 3k", "ZNAMKY=4 4 3 4 4434 3")]
        public void FaultyMarksNameTheFileAndLine(string oldText, string newText) {
            TestTrial.Create("Chyba");
            TestTrial.Replace("Psi.txt", oldText, newText);
            var ex = Assert.Throws<SrlException>(() => Vstup.InitZkouskaComplete());
            Assert.Equal("Psi.txt".InWorkFolder(), ex.FileName);
            Assert.Equal(14, ex.ErrLine);
        }

        [Fact]
        public void RunningTrialAcceptsMissingMarks() {
            TestTrial.Create("Prubezna");
            // Only two marks; InitPrubezna accepts this where InitZkouskaComplete throws.
            TestTrial.Replace("Psi.txt", "ZNAMKY=4 4 3 4 4434 3 3k", "ZNAMKY=4 4");
            Vstup.InitPrubezna();
            Assert.Equal(2, Vstup.Ucastnici[0].PocetZnamek);
            Assert.Equal(32, Vstup.Ucastnici[0].SumaSouhrn(1));
            Assert.False(Vstup.Ucastnici[0].Uspel);
        }

        [Fact]
        public void PzCountIsCheckedAgainstTheFlaggedDisciplines() {
            TestTrial.Create("PZ");
            // The PZ group loses a digit. This passes with CheckPZ off and must throw once it is
            // on.
            TestTrial.Replace("Psi.txt", "4434", "443");
            Vstup.InitZkouskaComplete();
            Settings.CheckPZ = true;
            var ex = Assert.Throws<SrlException>(() => Vstup.InitZkouskaComplete());
            Assert.Equal(14, ex.ErrLine);
            Settings.CheckPZ = false;
        }

        [Fact]
        public void MembersForTheButtonsNeverThrow() {
            // Points the work folder at a folder that does not exist, and Reset drops the data
            // left by earlier tests.
            Settings.WorkFolderShort = "NoSuchTrial";
            Vstup.Reset();
            Assert.False(Vstup.IsInputFiles);
            Assert.Equal(0, Vstup.PocetUcast);
            Assert.False(Vstup.IsZadaneZnamky || Vstup.IsOvvr || Vstup.IsMS || Vstup.IsSoutez);
            TestTrial.Create("Buttons");
            // No Init is called, so these values come straight from the new files through Peek.
            Assert.Equal(4, Vstup.PocetUcast);
            Assert.True(Vstup.IsZadaneZnamky);
        }
    }
}
