using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using NPOI.HSSF.UserModel;
using Xunit;

namespace SrLovNS.Tests {
    public class ReportsTests {
        [Fact]
        public void DiplomaFillsEveryPlaceholderInPlainRtf() {
            TestTrial.Create("Diplom");
            Vstup.InitZkouskaComplete();
            var query = Vstup.Ucastnici.Where(u => u.Uspel).OrderBy(u => u);
            Vstup.SetPoradi(query);
            TUcastnik asta = Vstup.Ucastnici[1];
            Zpravy.Diplom(asta, "ZK");
            string rtf = File.ReadAllText(asta.DiplomFileName.InWorkFolder(), Encoding.ASCII);
            // A $ left in the text would be a placeholder that was not filled.
            Assert.DoesNotContain("$", rtf);
            Assert.DoesNotMatch(@"(?<!\\u\d+)\?", rtf);
            // Ř is Unicode 344, ý 253, ř 345, ž 382.
            Assert.Contains("Asta od \\u344?eky", rtf);
            Assert.Contains("V\\u253?marsk\\u253? oha\\u345?", rtf);
            Assert.Contains("obdr\\u382?ela", rtf);
            Assert.Contains("II. cena", rtf);
            Assert.Contains("56 bod", rtf);
        }

        [Fact]
        public void ReportsOfTheChiefJudgeTitlesAndHuntingUse() {
            TestTrial.Create("Zpravy");
            Vstup.InitZkouskaComplete();
            Zpravy.ZpravaVR(Vstup.Ucastnici.OrderBy(u => u));
            string vr = File.ReadAllText("Zprava_VR_Zpravy.rtf".InWorkFolder(), Encoding.ASCII);
            // č is 269 and ů is 367.
            Assert.Contains("Po\\u269?et ps\\u367?: 4", vr);
            Assert.Contains("-\\tab odvol\\u225?n", vr);
            Zpravy.ZpravaCactCacit(Vstup.Ucastnici.Where(u => u.Flags.Overlaps("CD")), false);
            string cact = File.ReadAllText("Zprava_CACT_Zpravy.rtf".InWorkFolder(), Encoding.ASCII);
            Assert.Contains("\\tab CACT\\tab", cact);
            Assert.Contains("\\tab R-CACT\\tab", cact);
            Zpravy.ZpravaLovUpo(Vstup.Ucastnici.Where(u => u.IsLU).OrderBy(u => u.CisloLU));
            string lu = File.ReadAllText("Zprava_LovUpo_Zpravy.rtf".InWorkFolder(), Encoding.ASCII);
            // The hunting-use numbers must come in ascending order.
            Assert.True(lu.IndexOf("00123") < lu.IndexOf("00124"));
        }

        [Fact]
        public void PaymentsWorkbookAndPhotoList() {
            TestTrial.Create("Platby");
            Vstup.InitBasic();
            var query = Vstup.Ucastnici.OrderBy(u => u.Vudce);
            Zpravy.TabPlatby(query);
            using (var stream = File.OpenRead("Platby_Platby.xls".InWorkFolder())) {
                var sheet = new HSSFWorkbook(stream).GetSheetAt(0);
                // NPOI rows and cells count from 0, while ExcelDocument counts from 1.
                Assert.Equal("Podzimní zkoušky Klatovy", sheet.GetRow(0).GetCell(0).StringCellValue);
                Assert.True(sheet.GetRow(0).GetCell(0).CellStyle.GetFont(sheet.Workbook).IsBold);
                Assert.Equal("Startovné", sheet.GetRow(3).GetCell(4).StringCellValue);
                // The query orders by handler, so Eva Nová comes before Jan Černý.
                Assert.Equal("Eva Nová", sheet.GetRow(4).GetCell(0).StringCellValue);
                Assert.Equal(NPOI.SS.UserModel.BorderStyle.Thin, sheet.GetRow(7).GetCell(6).CellStyle.BorderBottom);
            }
            Zpravy.TabFoto(query);
            string[] foto = File.ReadAllLines("Tab_foto.txt".InWorkFolder(), Encoding.Default);
            // The photo list keeps the same handler order.
            Assert.Equal("Maďarský ohař Dora, vůdkyně Eva Nová", foto[0]);
            Assert.Equal("Český fousek Ben z Lesa, vůdce Jan Černý", foto[1]);
        }
    }
}
