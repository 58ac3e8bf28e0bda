/*
 * Checks that UlozitPsy stores the trial's dogs in Kartoteka.txt. A card with the same CISLO is
 * replaced, and the real card file is restored afterwards in the finally block.
 */
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace SrLovNS.Tests {
    public class FormDbaseTests {
        [Fact]
        public void StoringDogsReplacesTheCardWithTheSameNumber() {
            string kartoteka = "Kartoteka.txt".InSystemFolder();
            string puvodni = File.ReadAllText(kartoteka, Encoding.Default);
            try {
                File.WriteAllText(kartoteka, "JMENO=Starý Ben\nCISLO=ČLP/ČF/1234\n\nJMENO=Jiný\nCISLO=X/1\n", Encoding.Default);
                TestTrial.Create("Kartoteka");
                FormDbase.UlozitPsy("Psi.txt".InWorkFolder());
                var karty = FormDbase.ReadRecords(kartoteka);
                // The old card with Ben's number is gone. Ben's new card follows the card that
                // stayed, not the old card's place.
                Assert.Equal(new[] { "Jiný", "Ben z Lesa", "Asta od Řeky", "Cid", "Dora" }, karty.Select(k => FormDbase.Value(k, "JMENO")));
                // Marks are not carried into the stored card.
                Assert.DoesNotContain(karty[1], x => x.StartsWith("ZNAMKY="));
                Assert.Equal("Jan Černý", FormDbase.Value(karty[1], "VUDCE"));
            }
            finally {
                File.WriteAllText(kartoteka, puvodni, Encoding.Default);
            }
        }
    }
}
