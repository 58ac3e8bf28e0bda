/*
 * Builds the output reports for the participants: an Excel payment sheet, a plain-text list for
 * posting, and RTF diplomas and reports. Each RTF method loads a template from the "vzor"
 * subfolder of the system folder, calls ZkouskyReplacement for the event-wide $name$ placeholders,
 * fills its own placeholders, and writes the result to the work folder. List reports collect one
 * RTF block per participant and insert it at $ucastnici$. Templates and outputs are read and
 * written as ASCII, and most text values are passed through ToRtf before insertion.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using XLSExport;
using System.Collections.Generic;

namespace SrLovNS {

	/// <summary>Vystupni hlaseni</summary>
	public static class Zpravy {
		/// <summary>
		/// Each RTF control word ends with a space, which RTF consumes as its delimiter, so text
		/// appended right after it is not read as part of the control word.
		/// </summary>
		const string RtfTab = "\\tab ";
		const string RtfPara = "\\par ";

		/// <summary>Tabulka s ucastniky ke zvlast napsanym platbam</summary>
		internal static void TabPlatby(IEnumerable<TUcastnik> query) {
			Font tuc = new Font("Arial", 10, FontStyle.Bold);
			ExcelDocument xls = new ExcelDocument();

			// Widths for the four fixed participant columns; columns from 5 onward get width 10.5
			// in the header loop below.
			xls.ColumnWidth(1, 22);
			xls.ColumnWidth(2, 30);
			xls.ColumnWidth(3, 10);
			xls.ColumnWidth(4, 16);

			xls.WriteCell(1, 1, Vstup.NazevZkousek);
			xls[1, 1].Font = tuc;
			xls.WriteCell(2, 1, Vstup.MistoDatum);
			xls[2, 1].Font = tuc;

			string radek;
			int sloupec = 1;
			// Each trimmed line of Platby.txt becomes one bold, bordered header cell in row 4,
			// from left to right. After the loop, sloupec is one past the last header column:
			// seven lines leave it at 8.
			StreamReader streamReader = new StreamReader("Platby.txt".InSystemFolder(), Encoding.Default);
			while (!streamReader.EndOfStream) {
				radek = streamReader.ReadLine().Trim();
				xls[4, sloupec].Font = tuc;
				xls[4, sloupec].Border = (BorderType)0x1010101;
				xls.WriteCell(4, sloupec, radek);
				if (sloupec >= 5) xls.ColumnWidth(sloupec, 10.5F);
				sloupec++;
			};
			streamReader.Close();

			int r = 5;
			foreach (var ucastnik in query) {
				// Every cell up to the last header column gets a border and a blank, so the empty
				// payment columns are outlined too. Columns 1 to 4 are then overwritten with
				// participant data.
				for (int c = 1; c < sloupec; c++) {
					xls[r, c].Border = (BorderType)0x1010101;
					xls.WriteCell(r, c, ' ');
				}
				xls.WriteCell(r, 1, ucastnik.Vudce);
				xls.WriteCell(r, 2, ucastnik.Jmeno);
				xls.WriteCell(r, 3, ucastnik.Plemeno);
				xls.WriteCell(r, 4, ucastnik.Identifikace);
				r++;
			}

			xls.Save("Platby_{0}.xls".InWorkFolder());
		}

		/// <summary>Seznam u vyveseni</summary>
		internal static void TabFoto(IEnumerable<TUcastnik> query) {
			StreamWriter streamWriter = new StreamWriter("Tab_foto.txt".InWorkFolder(), false, Encoding.Default);
			// The regex picks "vůdkyně" when Vudce has an "á" followed by a space, a comma or the
			// end of the string. For example, "Nováková Jana" matches on "á ". Otherwise "vůdce"
			// is used.
			foreach (var ucastnik in query)
				streamWriter.WriteLine("{0} {1}, {2} {3}", ucastnik.Plemeno, ucastnik.Jmeno, Regex.IsMatch(ucastnik.Vudce, @"á |á$|á,") ? "vůdkyně" : "vůdce", ucastnik.Vudce);
			streamWriter.Close();
		}

		/// <summary>Sestava diplomu</summary>
		internal static void Diplom(TUcastnik ucastnik, string typ) {
			// The template name comes from typ: typ "X" reads vzor/Vzor_DI_X.rtf. Event-wide
			// placeholders are replaced before the participant's own ones.
			StringBuilder buffer = new StringBuilder(File.ReadAllText(Path.Combine(Settings.SystemFolder, "vzor", "Vzor_DI_" + typ + ".rtf"), Encoding.ASCII));
			ZkouskyReplacement(ref buffer);

			buffer
			 .Replace("$cislo$", ucastnik.CisloZapisu.ToRtf())
			 .Replace("$datnar$", ucastnik.DatumNarozeni.ToString("d"))
			 .Replace("$jmeno$", ucastnik.Jmeno.ToRtf())
			 .Replace("$pohlavi$", ucastnik.PohlaviToText("Pes", "Fena", "Pes/fena"))
			 .Replace("$a$", ucastnik.PohlaviToText(string.Empty, "a", "(a)"))
			 .Replace("$majitel$", ucastnik.Majitel.ToRtf())
			 .Replace("$plemeno$", ucastnik.Plemeno.ToRtf())
			 .Replace("$poradi$", ucastnik.Poradi.ToString())
			 .Replace("$tituly$", Vstup.GetTituly(ucastnik.Flags, -1).ToRtf())
			 .Replace("$vudce$", ucastnik.Vudce.ToRtf())
			 ;

			// Competition diplomas fill two exam slots from SoutezData[0] and [1], paired with
			// SoutezZkousky[0] and [1], so both need at least two entries. The cup name goes
			// through InCase with Poradi == 1. Non-competition diplomas get a single $cena$ and
			// $body$ instead.
			if (Vstup.IsSoutez)
				buffer
				 .Replace("$soutez_titul$", (Vstup.Pohar.ToRtf()).InCase(ucastnik.Poradi == 1))
				 .Replace("$sou1_c$", Vstup.GetTituly(ucastnik.Soutez.SoutezData[0].Flags, ucastnik.Soutez.SoutezData[0].Cena).ToRtf())
				 .Replace("$sou1_b$", ucastnik.Soutez.SoutezData[0].Body.ToString())
				 .Replace("$sou1_n$", Vstup.SoutezZkousky[0].Nazev.ToRtf())
				 .Replace("$sou2_c$", Vstup.GetTituly(ucastnik.Soutez.SoutezData[1].Flags, ucastnik.Soutez.SoutezData[1].Cena).ToRtf())
				 .Replace("$sou2_b$", ucastnik.Soutez.SoutezData[1].Body.ToString())
				 .Replace("$sou2_n$", Vstup.SoutezZkousky[1].Nazev.ToRtf())
				 ;
			else
				buffer
				 .Replace("$cena$", Vstup.GetTituly(ucastnik.Flags, ucastnik.Cena).ToRtf())
				 .Replace("$body$", ucastnik.Body.ToString())
				 ;

			// The file name comes from the participant's DiplomFileName, and File.WriteAllText
			// overwrites any existing file of that name.
			File.WriteAllText(ucastnik.DiplomFileName.InWorkFolder(), buffer.ToString(), Encoding.ASCII);
		}

		/// <summary>
		/// cacit selects the template, the output name and the title map passed to FetchFlags: keys
		/// A and B map to CACIT and R-CACIT, and keys C and D map to CACT and R-CACT.
		/// </summary>
		internal static void ZpravaCactCacit(IEnumerable<TUcastnik> query, bool cacit) {
			string souborZpravy;
			string souborVzoru;
			KeyValueList tituly;
			if (cacit) {
				souborZpravy = "Zprava_CACIT_{0}.rtf";
				souborVzoru = "Vzor_ZP_CACIT.rtf";
				tituly = KeyValueList.CreateFromString("A=CACIT;B=R-CACIT");
			} else {
				souborZpravy = "Zprava_CACT_{0}.rtf";
				souborVzoru = "Vzor_ZP_CACT.rtf";
				tituly = KeyValueList.CreateFromString("C=CACT;D=R-CACT");
			}
			StringBuilder buffer = new StringBuilder(File.ReadAllText(Path.Combine(Settings.SystemFolder, "vzor", souborVzoru), Encoding.ASCII));
			ZkouskyReplacement(ref buffer);

			StringBuilder ucastnici = new StringBuilder(1024);
			foreach (var ucastnik in query) {
				// Each participant takes two RTF lines. The first holds breed, name, titles and
				// owner. The second, indented by a tab, holds registration number, birth date and,
				// after two tabs, the owner's address. An extra \par leaves a blank paragraph
				// between entries.
				ucastnici.Append(ucastnik.Plemeno.ToRtf()).Append(RtfTab).Append(ucastnik.JmenoPohlavi.ToRtf()).Append(RtfTab).Append(tituly.FetchFlags(ucastnik)).Append(RtfTab).Append(ucastnik.Majitel.ToRtf()).AppendLine(RtfPara)
				 .Append(RtfTab).AppendFormat("{0}, {1:d}", ucastnik.CisloZapisu.ToRtf(), ucastnik.DatumNarozeni).Append(RtfTab).Append(RtfTab).Append(ucastnik.AdresaMajitele.ToRtf()).Append(RtfPara).AppendLine(RtfPara);
			}
			buffer.Replace("$ucastnici$", ucastnici.ToString());

			File.WriteAllText(souborZpravy.InWorkFolder(), buffer.ToString(), Encoding.ASCII);
		}

		internal static void ZpravaVR(IEnumerable<TUcastnik> query) {
			StringBuilder buffer = new StringBuilder(File.ReadAllText(Path.Combine(Settings.SystemFolder, "vzor", "Vzor_ZP_VR.rtf"), Encoding.ASCII));
			ZkouskyReplacement(ref buffer);

			StringBuilder ucastnici = new StringBuilder(4096);

			foreach (var ucastnik in query) {
				ucastnici.Append(ucastnik.JmenoPohlavi.ToRtf()).Append(RtfTab)
				 .Append(ucastnik.CisloZapisu.ToRtf()).Append(RtfTab)
				 .Append(ucastnik.Vudce.ToRtf()).Append(RtfTab);

				// Successful participants get their points and prize titles. Others get a dash in
				// the points column, followed by the Nedokoncil text.
				if (ucastnik.Uspel)
					ucastnici.Append(ucastnik.Body).Append(RtfTab).Append(Vstup.GetTituly(ucastnik.Flags, ucastnik.Cena).ToRtf());
				else
					ucastnici.Append('-').Append(RtfTab).Append(ucastnik.Nedokoncil.ToRtf());
				ucastnici.AppendLine(RtfPara);
			}

			buffer.Replace("$ucastnici$", ucastnici.ToString());
			File.WriteAllText("Zprava_VR_{0}.rtf".InWorkFolder(), buffer.ToString(), Encoding.ASCII);
		}

		internal static void ZpravaLovUpo(IEnumerable<TUcastnik> query) {
			StringBuilder buffer = new StringBuilder(File.ReadAllText(Path.Combine(Settings.SystemFolder, "vzor", "Vzor_ZP_LU.rtf"), Encoding.ASCII));
			ZkouskyReplacement(ref buffer);

			StringBuilder ucastnici = new StringBuilder(1024);
			foreach (var ucastnik in query) {
				// CisloLU is zero-padded to five digits, so 42 becomes 00042. The two trailing
				// \par entries separate participants with a blank paragraph.
				ucastnici.Append(ucastnik.JmenoPohlavi.ToRtf()).Append(RtfTab).Append(ucastnik.Plemeno.ToRtf()).Append(RtfTab)
				 .Append(ucastnik.CisloZapisu.ToRtf()).Append(RtfTab).Append(ucastnik.Identifikace.ToRtf()).Append(RtfTab).Append(ucastnik.Vudce.ToRtf()).Append(RtfTab)
				 .Append(ucastnik.CisloLU.ToString("D5")).AppendLine(RtfPara).AppendLine(RtfPara);
			}
			buffer.Replace("$ucastnici$", ucastnici.ToString());

			File.WriteAllText(Extensions.InWorkFolder("Zprava_LovUpo_{0}.rtf"), buffer.ToString(), Encoding.ASCII);
		}

		/// <summary>
		/// Fills the placeholders shared by every RTF template. Replace is literal and affects
		/// every occurrence. Because of the closing $, "$zkousky$" never matches inside
		/// "$zkousky1$". Vstup.Today is inserted as it is, without ToRtf.
		/// </summary>
		private static void ZkouskyReplacement(ref StringBuilder buffer) {
			buffer
			 .Replace("$datum$", Vstup.Today)
			 .Replace("$klub$", Settings.Klub.ToRtf())
			 .Replace("$jednota$", Vstup.Jednota.ToRtf())
			 .Replace("$kontakt$", Vstup.Kontakt.ToRtf())
			 .Replace("$misto$", Vstup.Misto.ToRtf())
			 .Replace("$mistodatum$", Vstup.MistoDatum.ToRtf())
			 .Replace("$oficnazev$", Vstup.OficialniNazev.ToRtf())
			 .Replace("$pocetpsu$", Vstup.PocetUcast.ToString())
			 .Replace("$pozn$", Vstup.PoznPrava.ToRtf())
			 .Replace("$reditel$", Vstup.Reditel.ToRtf())
			 .Replace("$rozhodci$", Vstup.RozhodciList.ToRtf())
			 .Replace("$cekatel$", Vstup.Cekatel.ToRtf())
			 .Replace("$vrchrozhod$", Vstup.VrchniRozhodci.ToRtf())
			 .Replace("$zkousky$", Vstup.NazevZkousek.ToRtf())
			 .Replace("$zkousky1$", Vstup.NazevSoutez.ToRtf())
			 .Replace("$povcislo$", Vstup.PovCislo.ToRtf())
			 .Replace("$povzedne$", Vstup.PovZedne.ToRtf())
			 .Replace("$povcj$", Vstup.PovCj.ToRtf())
			 ;
		}
	}
}
