/*
 * Renders HTML result tables as files in the work folder, using Vstup state and the TUcastnik
 * objects passed in. Output includes blank grids to fill in by hand, per-participant sheets,
 * overall and running results, a two-exam comparison and a team table. Every public method follows
 * the same path: open a UTF-8 StreamWriter that overwrites its target, write the page head through
 * HtmlHead (which inlines a CSS file whose letter GetStyl often picks), write tables row by row,
 * add footer text, then close the writer. The methods share only static read-only fields and Vstup
 * state, so they can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace SrLovNS
{
    /// <summary>
    /// Static class, so all input comes from Vstup, Settings and the arguments; nothing carries
    /// over between calls except the read-only fields near the end of the class.
    /// </summary>
    public static class Tabulky
    {
        /// <summary>
        /// Lookup string for CSS style letters, holding runs of 'L', 'M', 'S', 'X' and 'Y' in that
        /// order. GetStyl reads it at Vstup.MaxDisciplin plus an offset, so more columns select a
        /// later letter. Index 0 gives 'L', and an index past the end throws
        /// IndexOutOfRangeException.
        /// </summary>
        const string SeznamStylu = "LLLLLLLLLLLLLMMMMMMSSSSSSXXXXXXXXYYYYYYYYYY";
        /// <summary>
        /// Writes Tab_rozhodci.html, a blank grid with one row per item of query, in query order,
        /// and one column per discipline up to Vstup.MaxDisciplin. Cells for disciplines the row's
        /// own ZkusebniRad has are left empty and two lines high for hand entry. Cells beyond its
        /// PocetDisciplin get a grey X. tiskLosu is passed to InCase together with the Los value.
        /// </summary>
        internal static void TabRozhSouhrnna(IEnumerable<TUcastnik> query, bool tiskLosu)
        {
            // append is false, so each call replaces any earlier Tab_rozhodci.html.
            StreamWriter sw = new StreamWriter(Extensions.InWorkFolder("Tab_rozhodci.html"), false, Encoding.UTF8);
            HtmlHead(sw, string.Format("tab_celkova_{0}.css", GetStyl(0)), "Tabulka pro rozhodčí", Vstup.NazevZkousek);
            sw.WriteLine("<table class=\"framed\">");
            // Only the first three columns (Los and the two name cells) get widths here; the
            // discipline columns take whatever the CSS gives them.
            sw.WriteLine(ColWidth(4, 20, 4));
            sw.WriteLine("<thead>");
            sw.Write("<tr><th>Los</th><th colspan=\"2\">Pes/Vůdce</th>");
            // With several groups (ViceSkupin) the header text comes from Extensions.TabHeader.
            // Otherwise each column shows the short name and 1-based number of the first
            // ZkusebniRad's discipline, so that rad must have at least MaxDisciplin disciplines.
            for (int i = 0; i < Vstup.MaxDisciplin; i++) {
                if (Vstup.ViceSkupin)
                    sw.WriteTh(Extensions.TabHeader(i));
                else
                    sw.WriteTh(string.Format("<div>{0}:&nbsp;{1}</div>", Vstup.ZkusebniRady[0].Discipliny[i].ZkracenyNazev.ToHtml(),i+1), "vert");
            }
            sw.WriteLine("</tr>");
            sw.WriteLine("</thead>");
            sw.WriteLine("<tbody>");
            // query is enumerated once here, and rows appear in exactly its order.
            foreach (TUcastnik radek in query) {
                sw.Write("<tr>");
                sw.WriteTd(Extensions.InCase(radek.Los, tiskLosu), "bold rg");
                sw.WriteTd(radek.Jmeno);
                sw.WriteTd(radek.Vudce);
                // Example: MaxDisciplin 10 and a row whose ZkusebniRad has 8 disciplines gives 8
                // empty cells and 2 grey X cells, so every row is as wide as the header.
                for (int i = 0; i < Vstup.MaxDisciplin; i++) {
                    if (i < radek.ZkusebniRad.PocetDisciplin)
                        sw.WriteTd("&nbsp;<br>&nbsp;");
                    else
                        sw.WriteTd('X', "seda cn");
                }
                sw.WriteLine("</tr>");
            }
            sw.WriteLine("</tbody>");
            sw.WriteLine("</table>");
            // The discipline list of every ZkusebniRad follows the table, one after another, so
            // each group in a mixed table has its legend.
            for (int i = 0; i < Vstup.ZkusebniRady.Count; i++)
                sw.WriteLine(Vstup.ZkusebniRady[i].DisciList);
            sw.WriteLine("</body>");
            sw.WriteLine("</html>");
            sw.Close();
        }
        /// <summary>
        /// Writes one participant's blank sheet to the file named by its RozhFileName. A frameless
        /// block carries Jmeno, Vudce, Los, Identifikace and Plemeno. A framed table follows, with
        /// one row per discipline of the participant's own ZkusebniRad: an empty grade cell and the
        /// discipline's CommentsList.
        /// </summary>
        internal static void TabRozhJednotliva(TUcastnik ucastnik, bool tiskLosu)
        {
            StreamWriter sw = new StreamWriter(Extensions.InWorkFolder(ucastnik.RozhFileName), false, Encoding.UTF8);
            HtmlHead(sw, string.Format("tab_jednotliva_{0}.css", GetStyl(0)), "Tabulka pro rozhodčí", Vstup.NazevZkousek);
            sw.WriteLine("<table class=\"noframed\">");
            // Six widths summing to 100 percent, matching the six cells of the Los row; the Jmeno
            // and Vudce rows reach the same width through colspan 5.
            sw.WriteLine(ColWidth(18, 17, 12, 20, 12, 21));
            // PohlaviToText picks one of three label variants from the participant; every header
            // block in this class passes the variants in the same order.
            sw.WriteLine("<tr><td>Jméno {0}:</td><td class=\"bold\" colspan=\"5\">{1}</td></tr>", ucastnik.PohlaviToText("psa", "feny", "psa/feny"), ucastnik.Jmeno);
            sw.WriteLine("<tr><td>Vůdce:</td><td colspan=\"5\">{0}</td></tr>", ucastnik.Vudce);
            sw.Write("<tr>");
            sw.WriteTd("Los:");
            sw.WriteTd(Extensions.InCase(ucastnik.Los, tiskLosu), "bold");
            sw.WriteTd("Identifikace:");
            sw.WriteTd(ucastnik.Identifikace);
            sw.WriteTd("Plemeno");
            sw.WriteTd(ucastnik.Plemeno);
            sw.WriteLine("</tr>");
            sw.WriteLine("</table>");

            sw.WriteLine("<table width=\"100%\" class=\"framed\">");
            sw.WriteLine(ColWidth(40, 10, 50));
            sw.Write("<tr>");
            sw.WriteTh("Disciplína", "lf");
            sw.WriteTh("Známka");
            sw.WriteTh("Pozn");
            sw.WriteLine("</tr>");

            // Rows are numbered from 1 by loop position, not by any number stored on the
            // discipline.
            for (int i = 0; i < ucastnik.ZkusebniRad.PocetDisciplin; i++) {
                TDisciplina item = ucastnik.ZkusebniRad.Discipliny[i];
                sw.Write("<tr class=\"lf\">");
                sw.WriteTd(string.Format("{0}. {1}", i + 1, item.Nazev));
                sw.WriteTd("&nbsp;<br>&nbsp;");
                sw.WriteTd(item.CommentsList);
                sw.WriteLine("</tr>");
            }
            sw.WriteLine("</table>");
            sw.WriteLine("</body>");
            sw.WriteLine("</html>");
            sw.Close();
        }
        /// <summary>
        /// Variant of TabRozhJednotliva for a ZkusebniRad with a PzList. The header block is
        /// identical, but the discipline table gets one narrow extra column per PzList entry.
        /// </summary>
        internal static void TabRozhJednotlivaPZ(TUcastnik ucastnik, bool tiskLosu)
        {
            StreamWriter sw = new StreamWriter(Extensions.InWorkFolder(ucastnik.RozhFileName), false, Encoding.UTF8);
            HtmlHead(sw, string.Format("tab_jednotliva_{0}.css", GetStyl(0)), "Tabulka pro rozhodčí", Vstup.NazevZkousek);
            sw.WriteLine("<table class=\"noframed\">");
            sw.WriteLine(ColWidth(18, 17, 12, 20, 12, 21));
            sw.WriteLine("<tr><td>Jméno {0}:</td><td class=\"bold\" colspan=\"5\">{1}</td></tr>", ucastnik.PohlaviToText("psa", "feny", "psa/feny"), ucastnik.Jmeno);
            sw.WriteLine("<tr><td>Vůdce:</td><td colspan=\"5\">{0}</td></tr>", ucastnik.Vudce);
            sw.Write("<tr>");
            sw.WriteTd("Los:");
            sw.WriteTd(Extensions.InCase(ucastnik.Los, tiskLosu), "bold");
            sw.WriteTd("Identifikace:");
            sw.WriteTd(ucastnik.Identifikace);
            sw.WriteTd("Plemeno");
            sw.WriteTd(ucastnik.Plemeno);
            sw.WriteLine("</tr>");
            sw.WriteLine("</table>");

            // pzcount fixes both the number of extra col tags and the number of cells each row
            // writes, which keeps header and body aligned.
            TZkusebniRad rad = ucastnik.ZkusebniRad;
            int pzcount = rad.PzList.Count;
            sw.WriteLine("<table class=\"framed\">");
            // Fixed pixel widths here instead of ColWidth percentages, because the number of
            // columns varies with PzList.
            sw.Write("<col width=\"300px\"><col width=\"100px\">");
            for (int i = 0; i < pzcount; i++)
                sw.Write("<col width =\"30px\">");
            sw.WriteLine();

            sw.Write("<tr>");
            sw.WriteTh("Disciplína", "lf");
            sw.WriteTh("Známka", "lf");
            // PzList holds discipline indices, so extra column j is headed with the short name of
            // Discipliny[PzList[j]].
            foreach(int i in rad.PzList)
                sw.WriteTh("<div>" + rad.Discipliny[i].ZkracenyNazev.ToHtml() + "&nbsp;</div>", "vert");
            sw.WriteLine("</tr>");

            for (int i = 0; i < rad.PocetDisciplin; i++) {
                TDisciplina item = rad.Discipliny[i];
                sw.Write("<tr class=\"lf\">");
                sw.WriteTd(string.Format("{0}. {1}<br>{2}", i + 1, item.Nazev, item.CommentsList));
                // A discipline whose own index is in PzList gets the text "tabulka" in its grade
                // cell instead of an empty entry field.
                if(rad.PzList.Contains(i))
                    sw.WriteTd("tabulka");
                else
                    sw.WriteTd("&nbsp;<br>&nbsp;");

                // Bit j of item.PzFlags decides whether extra column j is open for this
                // discipline. Example: PzFlags 5 (binary 101) with pzcount 3 gives an empty cell
                // in columns 0 and 2 and a grey X in column 1. The bits follow the order of
                // PzList, not the discipline indices it holds.
                int mask = 1;
                for (int j = 0; j < pzcount; j++) {
                    if ((item.PzFlags & mask) == mask)
                        sw.WriteTd("&nbsp");
                    else
                        sw.WriteTd("X", "seda cn");
                    mask <<= 1;
                    }
                sw.WriteLine("</tr>");
            }
            sw.WriteLine("</table>");
            sw.WriteLine("</body>");
            sw.WriteLine("</html>");
            sw.Close();
        }
        /// <summary>
        /// Writes the final results table: to Tab_celkova.html when tisk is true, otherwise to the
        /// "Tab_web_{0}.html" name. tisk also chooses vertical discipline names over TabHeader
        /// headings and drops the title tooltips. subTotal adds a column after each discipline that
        /// closes a summary in the first ZkusebniRad. Rank, prize and points are filled only for
        /// rows counted as passed.
        /// </summary>
        internal static void TabCelkova(IEnumerable<TUcastnik> query, bool tisk, bool subTotal)
        {
            // Subtotal columns are laid out from ZkusebniRady[0] only, so they are switched off
            // whenever several groups are mixed.
            subTotal &= !Vstup.ViceSkupin;
            // The Titul column appears only when at least one participant's Flags share a
            // character with the title key string; the same flag widens the colspan of failed rows
            // below.
            bool titulNaKonci = query.Any(u => u.Flags.Overlaps(Vstup.SeznamTitulu.KeyString));
            TZkusebniRad rad = Vstup.ZkusebniRady[0];
            // Both branches overwrite their file; tisk picks only the name.
            var sw = new StreamWriter(tisk ? Extensions.InWorkFolder("Tab_celkova.html") : Extensions.InWorkFolder("Tab_web_{0}.html"), false, Encoding.UTF8);
            // The CSS letter moves further along SeznamStylu as subtotal columns are added. With
            // PocetSouhrnu 3 the offset is 2, so the index is MaxDisciplin + 2.
            char n = GetStyl(subTotal ? Vstup.ZkusebniRady[0].PocetSouhrnu -1 : 0);
            HtmlHead(sw, string.Format("tab_celkova_{0}.css", n), "Celková tabulka", Vstup.NazevZkousek);

            sw.WriteLine("<table class=\"framed\">");
            sw.WriteLine("<thead>");
            sw.Write("<tr>");
            sw.WriteTh("Poř.");
            sw.WriteTh("Pes");
            sw.WriteTh("Los");
            sw.WriteTh("Plem.");
            sw.WriteTh("Vůdce");

            // Header and body both ask rad.GetIndexSouhrn for every column position, so the
            // subtotal columns land at the same places in both.
            for (int i = 0; i < Vstup.MaxDisciplin; i++) {
                int idxSouhrn = rad.GetIndexSouhrn(i);

                // Printed single-group tables use rotated short names with numbers. The web table
                // and mixed groups use the compact TabHeader text, with a plain 'S' over each
                // subtotal column.
                if (tisk && !Vstup.ViceSkupin) {
                    sw.WriteTh(string.Format("<div>{0}:&nbsp;{1}</div>", Vstup.ZkusebniRady[0].Discipliny[i].ZkracenyNazev.ToHtml(), i + 1), "vert");
                    if (subTotal && idxSouhrn != -1)
                        sw.WriteTh(string.Format("<div>{0}</div>", rad.Souhrny[idxSouhrn].Popis.ToHtml()), "vert");
                }
                else {
                    sw.WriteTh(Extensions.TabHeader(i));
                    if (subTotal)
                        if (idxSouhrn != -1)
                            sw.WriteTh('S');
                }
            }
            sw.WriteTh("Cena");
            sw.WriteTh("Body");
            if (Vstup.ViceSkupin)
                sw.WriteTh('%');
            if (titulNaKonci)
                sw.WriteTh("Titul");
            sw.WriteLine("</tr>");
            sw.WriteLine("</thead>");
            sw.WriteLine("<tbody>");

            foreach (TUcastnik radek in query) {
                // A ZkusebniRad whose Flags contain 'S' makes every row count as passed here, so
                // rank, prize and points are written even when Uspel is false.
                bool uspel = radek.Uspel || radek.ZkusebniRad.Flags.Contains('S');
                sw.Write("<tr>");
                // The rank goes through InCase gated on uspel.
                sw.WriteTd(Extensions.InCase(radek.Poradi, uspel), "bold rg");
                sw.WriteTd(radek.JmenoPohlavi);
                sw.WriteTd(radek.Los,"rg");
                sw.WriteTd(radek.Plemeno);
                sw.WriteTd(radek.Vudce);
                for (int disc = 0; disc < Vstup.MaxDisciplin; disc++) {
                    // Rows with fewer grades than MaxDisciplin, such as a shorter ZkusebniRad in a
                    // mixed table, are padded with X cells to keep the columns aligned.
                    if (disc < radek.PocetZnamek) {
                        TVysledek vysl = radek.Vysledky[disc];
                        // The tooltip is "name - comment" with trailing spaces and dashes trimmed,
                        // so an empty comment leaves just the name: "Aport - " becomes "Aport".
                        // Limit grades get the extra "seda" class.
                        string tooltip = (radek.ZkusebniRad.Discipliny[disc].Nazev + " - " + vysl.Comment).TrimEnd(trimChars);
                        sw.Write("<td{0} class=\"cn{1}\">{2}</td>", tisk ? "" : " title=\"" + tooltip + "\"", vysl.IsLimitni ? " seda" : "", vysl.ZnamkaPlusVolba);
                    }
                    else
                        sw.WriteTd('X', "cn");
                    // The subtotal cell sits right after the discipline that closes summary idx,
                    // mirroring the header loop. A failed row shows '-' there instead of points.
                    int idx = rad.GetIndexSouhrn(disc);
                    if (subTotal && idx != -1) {
                        Summary souhrn = rad.Souhrny[idx];
                        TVysledekSouhrn vysledekSouhrn = radek.VysledkySouhrnu[idx];
                        sw.Write("<td{1} class=\"cn{2}\">{0}</td>", uspel ? vysledekSouhrn.Body.ToString() : '-'.ToString(), tisk ? "" : " title=\"" + souhrn.Popis + "\"", vysledekSouhrn.IsLimitni ? " seda" : "");
                    }
                }
                if (uspel) {
                    // Constants.Ceny turns the prize number into its text; InCase adds 'R' under
                    // the condition HelpSort below 50.
                    sw.WriteTd(Constants.Ceny[radek.Cena] + Extensions.InCase('R',radek.HelpSort < 50), "bold cn");
                    // The points cell is greyed when a relevant summary hit its limit. With
                    // subtotals shown, only the overall summary at index 0 is checked. Without
                    // them, any summary counts, because its own column is not visible. HtmlPad
                    // pads Body to width 3.
                    sw.Write("<td class=\"bold{0}\">{1}", Extensions.InCase(" seda", subTotal ? radek.VysledkySouhrnu[0].IsLimitni : radek.VysledkySouhrnu.Any(x => x.IsLimitni)), radek.Body.HtmlPad(3));
                    // For a ZkusebniRad flagged 'P', a positive SoucetPZ is appended in brackets
                    // after the points, e.g. " (12)".
                    if(radek.ZkusebniRad.Flags.Contains('P') && radek.SoucetPZ > 0)
                        sw.Write("&nbsp;({0})", radek.SoucetPZ);
                    sw.Write("</td>");
                    if (Vstup.ViceSkupin)
                        sw.WriteTd(radek.Procento.ToString("N2"), "rg");
                    if (titulNaKonci)
                        sw.WriteTd(Vstup.GetTituly(radek.Flags));
                }
                else {
                    // Failed rows merge the trailing columns into one cell holding Nedokoncil. The
                    // count must match the header: Cena and Body make 2, the percentage column
                    // adds 1 with several groups, and Titul adds 1. So ViceSkupin with titles
                    // gives 4.
                    int span = Vstup.ViceSkupin ? 3 : 2;
                    if (titulNaKonci)
                       span++;
                    sw.Write("<td colspan=\"{0}\">{1}</td>", span, radek.Nedokoncil);
                }
                sw.WriteLine("</tr>");
            }
            sw.WriteLine("</tbody>");
            sw.WriteLine("</table>");
            // The legend of every ZkusebniRad comes first, then the judges; the Cekatel line is
            // written only when that value is neither null nor empty.
            for (int i = 0; i < Vstup.ZkusebniRady.Count; i++)
                sw.WriteLine(Vstup.ZkusebniRady[i].DisciList);
            sw.WriteLine("<p>Vrchní rozhodčí: {0}</p>", Vstup.VrchniRozhodci);
            sw.WriteLine("<p>Rozhodčí: {0}</p>", Vstup.RozhodciList);
            if(!string.IsNullOrEmpty(Vstup.Cekatel))
                sw.WriteLine("<p>Čekatel: {0}</p>", Vstup.Cekatel);
            sw.WriteLine("</body>");
            sw.WriteLine("</html>");
            sw.Close();
        }
        /// <summary>
        /// Results table for the ZN form. It has one column per discipline of the first
        /// ZkusebniRad, an optional time column, points and a pass/fail word. The file name and
        /// header style follow tisk as in TabCelkova. Every participant must have a Vysledky entry
        /// for each discipline of that rad, since all of them are read.
        /// </summary>
        internal static void TabCelkovaZN(IEnumerable<TUcastnik> query, bool tisk)
        {
            StreamWriter sw = new StreamWriter(tisk ? Extensions.InWorkFolder("Tab_celkova.html") : Extensions.InWorkFolder("Tab_web_{0}.html"), false, Encoding.UTF8);
            // Int32.MaxValue in HelpSort marks a participant without a time. The Čas column
            // appears only if anyone has a time, and the cell goes through InCase gated on having
            // one.
            bool cas = query.Any(u => u.HelpSort < Int32.MaxValue);
            TZkusebniRad rad = Vstup.ZkusebniRady[0];
            HtmlHead(sw, string.Format("tab_celkova_{0}.css", GetStyl(0)), "Celková tabulka", Vstup.NazevZkousek);
            sw.WriteLine("<table class=\"framed\">");
            sw.WriteLine("<thead>");
            sw.Write("<tr>");
            sw.WriteTh("Poř.");
            sw.WriteTh("Pes");
            sw.WriteTh("Los");
            sw.WriteTh("Plem.");
            sw.WriteTh("Vůdce");
            // The column count comes from the first ZkusebniRad, not MaxDisciplin, so there is no
            // X padding in this table.
            for (int i = 0; i < rad.PocetDisciplin; i++) {
                if (tisk)
                    sw.WriteTh(string.Format("<div>{0}:&nbsp;{1}</div>", rad.Discipliny[i].ZkracenyNazev.ToHtml(),i+1), "vert");
                else
                    sw.WriteTh(Extensions.TabHeader(i));
            }
            if (cas)
                sw.WriteTh("Čas");
            sw.WriteTh("Body");
            sw.WriteTh("Hodn.");
            sw.WriteLine("</tr>");
            sw.WriteLine("</thead>");
            sw.WriteLine("<tbody>");

            foreach (TUcastnik radek in query) {
                sw.Write("<tr>");
                sw.WriteTd(Extensions.InCase(radek.Poradi, radek.Uspel), "bold rg");
                sw.WriteTd(radek.JmenoPohlavi);
                sw.WriteTd(radek.Los, "rg");
                sw.WriteTd(radek.Plemeno);
                sw.WriteTd(radek.Vudce);
                for (int disc = 0; disc < rad.PocetDisciplin; disc++) {
                    TDisciplina discipl = rad.Discipliny[disc];
                    // The tooltip is just the discipline name, and the grade is the plain Znamka
                    // without limit styling.
                    sw.Write("<td{0} class=\"cn\">{1}</td>", tisk ? "" : " title=\"" + discipl.Nazev + "\"", radek.Vysledky[disc].Znamka);
                }
                // SecToStr shows seconds as minutes and seconds, e.g. 125 becomes "2:05".
                if (cas)
                    sw.WriteTd(Extensions.InCase(SecToStr(radek.HelpSort), radek.HelpSort < Int32.MaxValue), "rg");
                // Points go through InCaseN gated on Uspel; the last cell writes "uspěl" or
                // "neuspěl" directly.
                sw.WriteTd(Extensions.InCaseN(radek.Body, radek.Uspel), "bold rg");
                sw.WriteTd(radek.Uspel ? "uspěl" : "neuspěl");
                sw.WriteLine("</tr>");
            }
            sw.WriteLine("</tbody>");
            sw.WriteLine("</table>");
            sw.WriteLine(rad.DisciList);

            sw.WriteLine("<p>Vrchní rozhodčí: {0}</p>", Vstup.VrchniRozhodci);
            sw.WriteLine("<p>Rozhodčí: {0}</p>", Vstup.RozhodciList);
            if(!string.IsNullOrEmpty(Vstup.Cekatel))
                sw.WriteLine("<p>Čekatel: {0}</p>", Vstup.Cekatel);
            sw.WriteLine("</body>");
            sw.WriteLine("</html>");
            sw.Close();
        }
        /// <summary>
        /// Results table with a fixed Y stylesheet and its own column order: Los first, then a
        /// subtotal column after every discipline that closes a summary, always present rather than
        /// switched by a flag. Points, prize, rank and titles follow. Points and prize are written
        /// for every row, rank and titles only for passed rows.
        /// </summary>
        internal static void TabCelkovaMemKP(IEnumerable<TUcastnik> query, bool tisk)
        {
            TZkusebniRad rad = Vstup.ZkusebniRady[0];
            StreamWriter sw = new StreamWriter(tisk ? Extensions.InWorkFolder("Tab_celkova.html") : Extensions.InWorkFolder("Tab_web_{0}.html"), false, Encoding.UTF8);
            // The CSS letter is fixed instead of coming from GetStyl, so this layout does not
            // change with the discipline count.
            HtmlHead(sw, "tab_celkova_Y.css", "Celková tabulka", Vstup.NazevZkousek);
            sw.WriteLine("<table class=\"framed\">");
            sw.WriteLine("<thead>");
            sw.Write("<tr>");
            sw.WriteTh("Los");
            sw.WriteTh("Pes");
            sw.WriteTh("Vůdce");
            sw.WriteTh("Plem.");
            // The header loop and the row loop below both test GetIndexSouhrn at each position,
            // which keeps subtotal cells under their headings.
            for (int i = 0; i < rad.PocetDisciplin; i++) {
                int idxSouhrn = rad.GetIndexSouhrn(i);
                if (tisk) {
                    sw.WriteTh(string.Format("<div>{0}:&nbsp;{1}</div>", rad.Discipliny[i].ZkracenyNazev.ToHtml(), i + 1), "vert");
                    if (idxSouhrn != -1)
                        sw.WriteTh(string.Format("<div>{0}</div>", rad.Souhrny[idxSouhrn].Popis.ToHtml()), "vert");
                    }
                else {
                    sw.WriteTh(Extensions.TabHeader(i));
                    if (idxSouhrn != -1)
                        sw.WriteTh('S');
                }
            }
            sw.WriteTh("Body");
            sw.WriteTh("Cena");
            sw.WriteTh("Poř.");
            sw.WriteTh("Titul");
            sw.WriteLine("</tr>");
            sw.WriteLine("</thead>");
            sw.WriteLine("<tbody>");

            foreach (TUcastnik radek in query) {
                sw.Write("<tr>");
                sw.WriteTd(radek.Los, "rg");
                sw.WriteTd(radek.JmenoPohlavi);
                sw.WriteTd(radek.Vudce);
                sw.WriteTd(radek.Plemeno);
                for (int disc = 0; disc < rad.PocetDisciplin; disc++) {
                    TVysledek vysl = radek.Vysledky[disc];
                    string tooltip = (radek.ZkusebniRad.Discipliny[disc].Nazev + " - " + vysl.Comment).TrimEnd(trimChars);
                    sw.Write("<td{0} class=\"cn{1}\">{2}</td>", tisk ? "" : " title=\"" + tooltip + "\"", vysl.IsLimitni ? " seda" : "", vysl.ZnamkaPlusVolba);
                    int idx = rad.GetIndexSouhrn(disc);
                    if (idx != -1) {
                        Summary souhrn = rad.Souhrny[idx];
                        TVysledekSouhrn vysledekSouhrn = radek.VysledkySouhrnu[idx];
                        sw.Write("<td{1} class=\"cn{2}\">{0}</td>", vysledekSouhrn.Body, tisk ? "" : " title=\"" + souhrn.Popis + "\"", vysledekSouhrn.IsLimitni ? " seda" : "");
                    }
                }
                // The points cell is greyed from the overall summary at index 0, as in TabCelkova
                // with subtotals on.
                sw.Write("<td class=\"cn bold{1}\">{0}</td>", radek.Body.HtmlPad(3), radek.VysledkySouhrnu[0].IsLimitni ? " seda" : "");
                sw.WriteTd(Constants.Ceny[radek.Cena] + Extensions.InCase('R', radek.HelpSort < 50), "bold cn");
                // Failed rows merge the rank and title columns into colspan 2 holding Nedokoncil.
                if (radek.Uspel) {
                    sw.WriteTd(radek.Poradi, "bold rg");
                    sw.WriteTd(Vstup.GetTituly(radek.Flags));
                }
                else
                    sw.Write("<td colspan=\"2\">{0}</td>", radek.Nedokoncil);
                sw.WriteLine("</tr>");
            }
            sw.WriteLine("</tbody>");
            sw.WriteLine("</table>");
            sw.WriteLine(rad.DisciList);
            sw.WriteLine("<p>Vrchní rozhodčí: {0}</p>", Vstup.VrchniRozhodci);
            sw.WriteLine("<p>Rozhodčí: {0}</p>", Vstup.RozhodciList);
            if(!string.IsNullOrEmpty(Vstup.Cekatel))
                sw.WriteLine("<p>Čekatel: {0}</p>", Vstup.Cekatel);
            sw.WriteLine("</body>");
            sw.WriteLine("</html>");
            sw.Close();
        }
        /// <summary>
        /// Results table with the L stylesheet and no subtotals. Each row has grades for the first
        /// ZkusebniRad's disciplines, then points with "prospěl" when passed, or '-' with
        /// Nedokoncil otherwise. A last column is built from the participant's trait flags.
        /// </summary>
        internal static void TabCelkovaOvvr(IEnumerable<TUcastnik> query, bool tisk)
        {
            StreamWriter sw = new StreamWriter(tisk ? Extensions.InWorkFolder("Tab_celkova.html") : Extensions.InWorkFolder("Tab_web_{0}.html"), false, Encoding.UTF8);
            TZkusebniRad rad = Vstup.ZkusebniRady[0];
            HtmlHead(sw, "tab_celkova_L.css", "Celková tabulka", Vstup.NazevZkousek);
            sw.WriteLine("<table class=\"framed\">");
            sw.WriteLine("<thead>");
            sw.Write("<tr>");
            sw.WriteTh("Poř.");
            sw.WriteTh("Pes");
            sw.WriteTh("Los");
            sw.WriteTh("Plem.");
            sw.WriteTh("Vůdce");
            for (int i = 0; i < rad.PocetDisciplin; i++) {
                if (tisk)
                    sw.WriteTh(string.Format("<div>{0}:&nbsp;{1}</div>", rad.Discipliny[i].ZkracenyNazev.ToHtml(), i + 1), "vert");
                else
                    sw.WriteTh(Extensions.TabHeader(i));
            }
            sw.WriteTh("Body");
            sw.WriteTh("Hodn.");
            sw.WriteTh("Povaha");
            sw.WriteLine("</tr>");
            sw.WriteLine("</thead>");
            sw.WriteLine("<tbody>");

            foreach (TUcastnik radek in query) {
                sw.Write("<tr>");
                sw.WriteTd(Extensions.InCase(radek.Poradi, radek.Uspel), "bold rg");
                sw.WriteTd(radek.JmenoPohlavi);
                sw.WriteTd(radek.Los, "rg");
                sw.WriteTd(radek.Plemeno);
                sw.WriteTd(radek.Vudce);
                for (int disc = 0; disc < rad.PocetDisciplin; disc++) {
                    TDisciplina discipl = rad.Discipliny[disc];
                    sw.Write("<td{0} class=\"cn\">{1}</td>", tisk ? "" : " title=\"" + discipl.Nazev + "\"", radek.Vysledky[disc].Znamka);
                }
                // Failed rows keep two separate cells instead of a colspan, so the Povaha column
                // stays in place.
                if (radek.Uspel) {
                    sw.WriteTd(radek.Body, "bold rg");
                    sw.WriteTd("prospěl");
                }
                else {
                    sw.WriteTd('-', "rg");
                    sw.WriteTd(radek.Nedokoncil);
                }
                // FetchFlags looks up the participant against SeznamPovah; a 'W' flag adds the
                // extra remark after it.
                sw.WriteTd(SeznamPovah.FetchFlags(radek) + Extensions.InCase(", poškození zvěře", radek.Flags.Contains('W')));
                sw.WriteLine("</tr>");
            }
            sw.WriteLine("</tbody>");
            sw.WriteLine("</table>");
            sw.WriteLine(rad.DisciList);
            // With no other judges listed, only one line is written, and VrchniRozhodci appears
            // under the plain judge label.
            if (Vstup.Rozhodci.Any()) {
                sw.WriteLine("<p>Vrchní rozhodčí: {0}</p>", Vstup.VrchniRozhodci);
                sw.WriteLine("<p>Rozhodčí: {0}</p>", Vstup.RozhodciList);
            } else {
                sw.WriteLine("<p>Rozhodčí: {0}</p>", Vstup.VrchniRozhodci);
            }
            sw.WriteLine("</body>");
            sw.WriteLine("</html>");
            sw.Close();
        }
        /// <summary>
        /// Writes Tab_prubezna.html, the running table. It lists Los, name, breed and Vudce, then
        /// the grades entered so far. With a single group and subTotal on, it also shows running
        /// sums from SumaSouhrn. There is no rank, prize, tooltip or separate print/web variant.
        /// </summary>
        internal static void TabPrubezna(IEnumerable<TUcastnik> query, bool subTotal)
        {
            subTotal &= !Vstup.ViceSkupin;
            TZkusebniRad rad = Vstup.ZkusebniRady[0];
            var sw = new StreamWriter(Extensions.InWorkFolder("Tab_prubezna.html"), false, Encoding.UTF8);
            // Same style choice as TabCelkova: the subtotal count moves the CSS letter.
            char n = GetStyl(subTotal ? Vstup.ZkusebniRady[0].PocetSouhrnu -1 : 0);
            HtmlHead(sw, string.Format("tab_celkova_{0}.css", n), "Průběžná tabulka", Vstup.NazevZkousek);

            sw.WriteLine("<table class=\"framed\">");
            sw.WriteLine("<thead>");
            sw.Write("<tr>");
            sw.WriteTh("Los");
            sw.WriteTh("Pes");
            sw.WriteTh("Plem.");
            sw.WriteTh("Vůdce");

            for (int i = 0; i < Vstup.MaxDisciplin; i++) {
                // With several groups each column gets only its TabHeader text. continue skips the
                // subtotal header, which subTotal cannot need here because it was cleared above.
                if (Vstup.ViceSkupin) {
                    sw.WriteTh(Extensions.TabHeader(i));
                    continue;
                }

                // For a single group: a vertical heading from the first ZkusebniRad, followed by
                // the summary description when discipline i closes a summary and subTotal is on.
                sw.WriteTh(string.Format("<div>{0}:&nbsp;{1}</div>", rad.Discipliny[i].ZkracenyNazev.ToHtml(),i+1), "vert");
                int idxSouhrn = rad.GetIndexSouhrn(i);
                if (subTotal)
                   if (idxSouhrn != -1)
                        sw.WriteTh(string.Format("<div>{0}</div>", rad.Souhrny[idxSouhrn].Popis.ToHtml()), "vert");
                }
            sw.WriteLine("</tr>");
            sw.WriteLine("</thead>");
            sw.WriteLine("<tbody>");

            foreach (TUcastnik radek in query) {
                sw.Write("<tr>");
                sw.WriteTd(radek.Los, "bold rg");
                sw.WriteTd(radek.JmenoPohlavi);
                sw.WriteTd(radek.Plemeno);
                sw.WriteTd(radek.Vudce);
                // Grades not yet reached (disc at or past PocetZnamek) show X, so the same table
                // can be regenerated as results come in.
                for (int disc = 0; disc < Vstup.MaxDisciplin; disc++) {
                    if (disc < radek.PocetZnamek)
                        sw.WriteTd(radek.Vysledky[disc].ZnamkaPlusVolba, "cn");
                    else
                        sw.WriteTd('X', "cn");
                    int idx = rad.GetIndexSouhrn(disc);
                    // The running sum for summary idx comes from the participant's SumaSouhrn.
                    if (subTotal && idx != -1)
                        sw.WriteTd(radek.SumaSouhrn(idx), "cn");
                }
                sw.WriteLine("</tr>");
            }
            sw.WriteLine("</tbody>");
            sw.WriteLine("</table>");
            for (int i = 0; i < Vstup.ZkusebniRady.Count; i++)
                sw.WriteLine(Vstup.ZkusebniRady[i].DisciList);
            sw.WriteLine("</body>");
            sw.WriteLine("</html>");
            sw.Close();
        }
        /// <summary>
        /// Writes one participant's result sheet to its SoudFileName. It contains the TabSoudHeader
        /// block and a seven-column table of entered grades, with a SubTotal row after each
        /// discipline that closes a summary. An overall SubTotal, the classification row and
        /// TabSoudFooter end the sheet. The CSS letter uses the participant's own ZkusebniRad
        /// summary count.
        /// </summary>
        internal static void TabSoudcovska(TUcastnik ucastnik)
        {
            TZkusebniRad rad = ucastnik.ZkusebniRad;
            StreamWriter sw = new StreamWriter(Extensions.InWorkFolder(ucastnik.SoudFileName), false, Encoding.UTF8);
            char n = GetStyl(ucastnik.ZkusebniRad.PocetSouhrnu -1);
            HtmlHead(sw, string.Format("tab_jednotliva_{0}.css", n), "Soudcovská tabulka", Vstup.NazevZkousek);

            TabSoudHeader(sw, ucastnik);
            sw.WriteLine("<table width=\"100%\" class=\"framed\">");
            // Settings.PrintPZ moves width from the name and Koef. columns to the grade column,
            // which then also carries the entered string. Both layouts sum to 100 percent.
            sw.WriteLine(Settings.PrintPZ ? ColWidth(45, 7, 7, 7, 7, 17, 10) : ColWidth(49, 7, 7, 7, 10, 10, 10));
            sw.Write("<tr>");
            sw.WriteTh("Disciplína", "lf");
            sw.WriteTh("Min.1");
            sw.WriteTh("Min.2");
            sw.WriteTh("Min.3");
            sw.WriteTh("Koef.");
            sw.WriteTh("Známka", "lf");
            sw.WriteTh("Body", "lf");
            sw.WriteLine("</tr>");

            // Only grades entered so far get rows, because the loop stops at PocetZnamek.
            for (int i = 0; i < ucastnik.PocetZnamek; i++) {
                TDisciplina item = rad.Discipliny[i];
                TVysledek vysledek = ucastnik.Vysledky[i];
                sw.Write("<tr>");
                // {0,3} right-aligns the number in three characters, so 7 becomes "  7."; the
                // comment is added in brackets only when it is not empty.
                sw.WriteTd(string.Format("{0,3}. {1}{2}", item.Cislo, item.Nazev, Extensions.InCase(" (" + vysledek.Comment + ")", !string.IsNullOrEmpty(vysledek.Comment))), "lf");
                // Exactly three minimum grades are written per result, matching the Min.1 to Min.3
                // headers, so MinZnamky must hold at least three entries.
                for(int j = 0; j<3; j++)
                    sw.WriteTd(vysledek.MinZnamky[j]);
                // A coefficient of 0 or less goes through InCaseN with a false condition.
                sw.WriteTd(vysledek.Koeficient.InCaseN(vysledek.Koeficient > 0));
                // Grade alignment follows the PrintPZ layout. The raw VstupStr is added only when
                // more than one PZ value went into the grade and PrintPZ is set.
                sw.Write("<td class=\"{0}{1}\">{2}{3}</td>", Settings.PrintPZ ? "lf" : "rg", vysledek.IsLimitni ? " seda" : "", vysledek.Znamka, vysledek.PocetPZ > 1 && Settings.PrintPZ ? " (" + vysledek.VstupStr + ")" : "");
                sw.WriteTd(vysledek.BodyPlusBonus, "lf");
                sw.WriteLine("</tr>");
                // Subtotal rows are inserted where their summary ends, so the sheet reads top to
                // bottom in scoring order.
                int index = rad.GetIndexSouhrn(i);
                if (index != -1)
                    SubTotal(sw, index, ucastnik);
            }
            // Index 0 is written last as the overall total; inside SubTotal only this index can
            // show the SoucetPZ suffix.
            SubTotal(sw, 0, ucastnik);

            // Colspan 6 covers every column after the label. Passed participants get titles from
            // GetTituly with Cena, others get Nedokoncil.
            sw.WriteLine("<tr><td class=\"lf\">Výsledná klasifikace</td><td colspan=\"6\" class=\"bold lf\">{0}</td></tr>", ucastnik.Uspel ? Vstup.GetTituly(ucastnik.Flags, ucastnik.Cena) : ucastnik.Nedokoncil);
            sw.WriteLine("</table>");
            TabSoudFooter(sw);
            sw.WriteLine("</body>");
            sw.WriteLine("</html>");
            sw.Close();
        }
        /// <summary>
        /// Result sheet for the ZN form, with the same header and footer blocks as TabSoudcovska. A
        /// four-column table lists coefficient, grade and points per entered grade. It ends with an
        /// optional time row, the total against the first rad's CelkovySouhrn.MaxBodu, and "uspěl"
        /// or "neuspěl".
        /// </summary>
        internal static void TabSoudcovskaZN(TUcastnik ucastnik)
        {
            TZkusebniRad rad = Vstup.ZkusebniRady[0];
            StreamWriter sw = new StreamWriter(Extensions.InWorkFolder(ucastnik.SoudFileName), false, Encoding.UTF8);
            HtmlHead(sw, "tab_jednotliva_L.css", "Soudcovská tabulka", Vstup.NazevZkousek);

            TabSoudHeader(sw, ucastnik);

            sw.WriteLine("<table width=\"100%\" class=\"framed\">");
            sw.WriteLine(ColWidth(40, 20, 20, 20));
            sw.Write("<tr>");
            sw.WriteTh("Disciplína", "lf");
            sw.WriteTh("Koef.");
            sw.WriteTh("Známka", "lf");
            sw.WriteTh("Body", "lf");
            sw.WriteLine("</tr>");

            for (int i = 0; i < ucastnik.PocetZnamek; i++) {
                sw.Write("<tr>");
                TDisciplina item = rad.Discipliny[i];
                TVysledek vysledek = ucastnik.Vysledky[i];
                sw.WriteTd(item.Cislo + ". " + item.Nazev, "lf");
                sw.WriteTd(vysledek.Koeficient.InCaseN(vysledek.Koeficient > 0));
                sw.WriteTd(vysledek.Znamka, "rg");
                sw.WriteTd(vysledek.Body, "rg");
                sw.WriteLine("</tr>");
            }
            // The time row appears only for a participant with a time; Int32.MaxValue marks none.
            if (ucastnik.HelpSort < Int32.MaxValue)
                sw.WriteLine("<tr><td class=\"lf\">Čas</td><td colspan=\"3\">" + SecToStr(ucastnik.HelpSort) + "</td></tr>");
            // The total row leaves the coefficient cell empty and puts the maximum in the grade
            // column.
            sw.WriteLine("<tr><td class=\"lf\">Celkem</td><td></td><td>Max. bodů: {0}</td><td>{1}</td></tr>", rad.CelkovySouhrn.MaxBodu, ucastnik.Body);
            sw.WriteLine("<tr><td class=\"lf\">Výsledná klasifikace</td><td colspan=\"3\" class=\"bold rg\">{0}</td></tr>", ucastnik.Uspel ? "uspěl" : "neuspěl");
            sw.WriteLine("</table>");
            TabSoudFooter(sw);
            sw.WriteLine("</body>");
            sw.WriteLine("</html>");
            sw.Close();
        }
        /// <summary>
        /// Result sheet for the Ovvr form, with its own header block: no Identifikace or Chovny,
        /// and Los sits beside the birth date. A six-column table covers every discipline of the
        /// first ZkusebniRad. Totals, trait flags and the classification follow, and a two-cell
        /// signature table replaces TabSoudFooter.
        /// </summary>
        internal static void TabSoudcovskaOvvr(TUcastnik ucastnik)
        {
            StreamWriter sw = new StreamWriter(Extensions.InWorkFolder(ucastnik.SoudFileName), false, Encoding.UTF8);
            TZkusebniRad rad = Vstup.ZkusebniRady[0];
            HtmlHead(sw, "tab_jednotliva_L.css", "Soudcovská tabulka", Vstup.NazevZkousek);

            sw.WriteLine("<table class=\"noframed\">");
            sw.WriteLine(ColWidth(16, 17, 17, 16, 17, 17));
            sw.Write("<tr><td>Jméno {0}:</td><td class=\"bold\" colspan=\"3\">{1}</td>", ucastnik.PohlaviToText("psa", "feny", "psa/feny"), ucastnik.Jmeno);
            sw.WriteTd("Plemeno:");
            sw.WriteTd(ucastnik.Plemeno);
            sw.WriteLine("</tr>");
            sw.Write("<tr>");
            sw.WriteTd(ucastnik.PohlaviToText("Zapsán:", "Zapsána:", "Zapsán/a:"));
            sw.WriteTd(ucastnik.CisloZapisu);
            sw.WriteTd(ucastnik.PohlaviToText("Vržen:", "Vržena:", "Vržen/a:"));
            sw.WriteTd(ucastnik.DatumNarozeni.ToString("d"));
            sw.WriteTd("Los:");
            sw.WriteTd(ucastnik.Los);
            sw.WriteLine("</tr>");
            sw.WriteLine("<tr><td>Otec:</td><td colspan=\"5\">{0}</td></tr>", ucastnik.Otec);
            sw.WriteLine("<tr><td>Matka:</td><td colspan=\"5\">{0}</td></tr>", ucastnik.Matka);
            sw.WriteLine("<tr><td>Vůdce:</td><td colspan=\"2\">{0}</td><td>Majitel:</td><td colspan=\"2\">{1}</td></tr>", ucastnik.Vudce, ucastnik.Majitel);
            sw.WriteLine("</table>");

            sw.WriteLine("<table width=\"100%\" class=\"framed\">");
            sw.WriteLine(ColWidth(30, 18, 13, 13, 13, 13));
            sw.Write("<tr>");
            sw.WriteTh("Disciplína", "lf");
            sw.WriteTh("Nejnižší známka");
            sw.WriteTh("Koeficient");
            sw.WriteTh("Max. bodů");
            sw.WriteTh("Známka");
            sw.WriteTh("Body");
            sw.WriteLine("</tr>");

            // Unlike TabSoudcovska, every discipline of the rad gets a row, not just the grades
            // entered so far.
            for (int i = 0; i < rad.PocetDisciplin; i++) {
                sw.Write("<tr>");
                TVysledek vysledek = ucastnik.Vysledky[i];
                sw.WriteTd(string.Format("{0}. {1}", i + 1, rad.Discipliny[i].Nazev), "lf");
                // A '-' grade blanks the four detail cells but still writes Body, so the row keeps
                // six cells.
                if (vysledek.Znamka == '-') {
                    sw.WriteTd('-');
                    sw.WriteTd('-');
                    sw.WriteTd('-');
                    sw.WriteTd('-');
                    } else {
                    // MinZnamky[2] is the only minimum shown. The maximum is four times the
                    // coefficient, so coefficient 3 gives 12.
                    sw.WriteTd(vysledek.MinZnamky[2]);
                    sw.WriteTd(vysledek.Koeficient);
                    sw.WriteTd(4 * vysledek.Koeficient);
                    sw.WriteTd(vysledek.Znamka);
                    }
                sw.WriteTd(vysledek.Body);
                sw.WriteLine("</tr>");
            }
            sw.Write("<tr>");
            sw.WriteTd("Nejnižší počet bodů", "lf");
            // The minimum points come from the third MinCena of the overall summary.
            sw.WriteTd(rad.CelkovySouhrn.MinCena[2]);
            sw.Write("<td colspan=\"2\">Max. bodů: {0}</td>", rad.CelkovySouhrn.MaxBodu);
            sw.WriteTd("Celkem");
            // The total goes through InCaseN gated on Uspel.
            sw.WriteTd(ucastnik.Body.InCaseN(ucastnik.Uspel), "bold");
            sw.WriteLine("</tr>");
            sw.Write("<tr>");
            sw.WriteTd("Povaha", "lf");
            sw.Write("<td colspan=\"5\" class=\"bold lf\">{0}</td>", SeznamPovah.FetchFlags(ucastnik));
            sw.WriteLine("</tr>");
            sw.Write("<tr>");
            sw.WriteTd("Výsledná klasifikace", "lf");
            sw.Write("<td colspan=\"5\" class=\"bold lf\">{0}{1}</td>", (ucastnik.Uspel ? "prospěl" : ucastnik.Nedokoncil), Extensions.InCase(", poškození zvěře", ucastnik.Flags.Contains('W')));
            sw.WriteLine("</tr>");
            sw.WriteLine("</table>");

            sw.WriteLine("<table class=\"com\">");
            sw.WriteLine(ColWidth(50, 50));
            sw.Write("<tr>");
            // The first judge's label and name appear only when Vstup.Rozhodci has entries.
            // Otherwise the cells stay empty, so the chief judge keeps the second column.
            sw.WriteTd(Extensions.InCase("Podpis rozhodčího:", Vstup.Rozhodci.Any()));
            sw.WriteTd("Podpis vrchního rozhodčího:");
            sw.WriteLine("</tr>");
            sw.Write("<tr>");
            sw.WriteTd(Vstup.Rozhodci.Any() ? Vstup.Rozhodci[0] : "&nbsp;", "podpis");
            sw.WriteTd(Vstup.VrchniRozhodci, "podpis");
            sw.WriteLine("</tr>");
            sw.WriteLine("</table>");
            sw.WriteLine("</body>");
            sw.WriteLine("</html>");
            sw.Close();
        }
        /// <summary>
        /// Writes Tab_soutez.html comparing two exams, Vstup.SoutezZkousky[0] and [1]. Each exam
        /// gets rank, titles, prize and points; then come the combined value from SoutezType and a
        /// trophy column. Rows follow query order, and the overall rank is gated on DoselSoutez.
        /// </summary>
        internal static void TabSoutez(IEnumerable<TUcastnik> query)
        {
            StreamWriter sw = new StreamWriter(Extensions.InWorkFolder("Tab_soutez.html"), false, Encoding.UTF8);
            HtmlHead(sw, "tab_celkova_L.css", "Celková tabulka - soutěž", Vstup.NazevSoutez);
            sw.WriteLine("<table class=\"framed\">");
            sw.WriteLine("<thead>");
            // Two-row header: shared columns span both rows, and each exam name spans its four
            // sub-columns. The second row lists those sub-columns twice, in the order the body
            // writes them.
            sw.WriteLine("<tr><th rowspan=\"2\">Poř.</th><th rowspan=\"2\">Pes</th><th rowspan=\"2\">Plem.</th><th rowspan=\"2\">Vůdce</th><th colspan=\"4\">{0}</th><th colspan=\"4\">{1}</th><th rowspan=\"2\">{2}</th><th rowspan=\"2\">Titul</th></tr>", Vstup.SoutezZkousky[0].Nazev, Vstup.SoutezZkousky[1].Nazev, SoutezType.Header());
            sw.Write("<tr>");
            sw.WriteTh("Poř.");
            sw.WriteTh("Titul");
            sw.WriteTh("Cena");
            sw.WriteTh("Body");
            sw.WriteTh("Poř.");
            sw.WriteTh("Titul");
            sw.WriteTh("Cena");
            sw.WriteTh("Body");
            sw.WriteLine("</tr>");
            sw.WriteLine("</thead>");
            sw.WriteLine("<tbody>");

            foreach (TUcastnik radek in query) {
                sw.Write("<tr>");
                sw.WriteTd(Extensions.InCase(radek.Poradi, radek.Soutez.DoselSoutez), "bold rg");
                sw.WriteTd(radek.JmenoPohlavi);
                sw.WriteTd(radek.Plemeno);
                sw.WriteTd(radek.Vudce);
                // Poradi 99 in an exam's SoutezData is the value treated as no placing. The four
                // cells become dashes and an empty title so the columns stay aligned.
                if (radek.Soutez.SoutezData[0].Poradi == 99) {
                    sw.WriteTd('-', "rg");
                    sw.WriteTd("&nbsp;");
                    sw.WriteTd('-', "rg");
                    sw.WriteTd('-', "rg");
                    }
                else {
                    sw.WriteTd(radek.Soutez.SoutezData[0].Poradi, "rg");
                    sw.WriteTd(Vstup.GetTituly(radek.Soutez.SoutezData[0].Flags));
                    sw.WriteTd(Constants.Ceny[radek.Soutez.SoutezData[0].Cena], "rg");
                    sw.WriteTd(radek.Soutez.SoutezData[0].Body, "rg");
                    }
                // Same check and layout for the second exam.
                if (radek.Soutez.SoutezData[1].Poradi == 99) {
                    sw.WriteTd('-', "rg");
                    sw.WriteTd("&nbsp;");
                    sw.WriteTd('-', "rg");
                    sw.WriteTd('-', "rg");
                    }
                else {
                    sw.WriteTd(radek.Soutez.SoutezData[1].Poradi, "rg");
                    sw.WriteTd(Vstup.GetTituly(radek.Soutez.SoutezData[1].Flags));
                    sw.WriteTd(Constants.Ceny[radek.Soutez.SoutezData[1].Cena], "rg");
                    sw.WriteTd(radek.Soutez.SoutezData[1].Body, "rg");
                    }
                // SoutezType.CellContent is gated on DoselSoutez. The PoharSoutez trophy name goes
                // only to the row with Poradi 1 among those who completed the competition.
                sw.WriteTd(SoutezType.CellContent(radek).InCaseN(radek.Soutez.DoselSoutez), "rg");
                // The trophy column uses the overall Poradi, not either exam's own rank.
                sw.WriteTd(Extensions.InCase(Vstup.PoharSoutez, radek.Soutez.DoselSoutez && radek.Poradi == 1));
                sw.WriteLine("</tr>");
            }
            sw.WriteLine("</tbody>");
            sw.WriteLine("</table>");
            sw.WriteLine("</body>");
            sw.WriteLine("</html>");
            sw.Close();
        }
        /// <summary>
        /// Groups participants into teams by their Mark character and sums each team's Body. It
        /// writes Tab_soutez.html with teams ordered by that sum. TabSoutez writes to the same file
        /// name, so the later call replaces the other's output.
        /// </summary>
        internal static void TabMistrovstviSumavy(IEnumerable<TUcastnik> query)
        {
            List<TTeam> teams = new List<TTeam>(10);
            // Team names are loaded from Mistr_Sum.txt in the system folder and looked up by mark
            // with Fetch.
            KeyValueList SeznamOkresu = KeyValueList.CreateFromFile(Extensions.InSystemFolder("Mistr_Sum.txt"));

            foreach (TUcastnik participant in query)
                {
                char tempOkres = participant.Mark;
                // A '-' mark is reported through Utils.SrlError, with the participant and the
                // field name.
                if(tempOkres == '-')
                    Utils.SrlError("Chybí označení družstva.", participant, "POZNAMKA");
                // A linear search by mark. The first participant with a new mark creates its team,
                // so teams keep first-appearance order and members keep query order.
                TTeam team = teams.Find(x => x.Okres == tempOkres);
                if (team == null) {
                    team = new TTeam() {Okres = tempOkres};
                    teams.Add(team);
                    }
                team.Members.Add(participant);
                team.Body += participant.Body;
                }

            // The table is written only after all teams are collected, because the ranking needs
            // every total.
            StreamWriter sw = new StreamWriter(Extensions.InWorkFolder("Tab_soutez.html"), false, Encoding.UTF8);
            HtmlHead(sw, "tab_celkova_L.css", "Tabulka družstev", "Mistrovství Šumavy");
            sw.WriteLine("<table class=\"framed\">");
            sw.Write("<tr>");
            sw.WriteTh("Poř.");
            sw.WriteTh("Družstvo");
            sw.WriteTh("Pes");
            sw.WriteTh("Plem.");
            sw.WriteTh("Vůdce");
            sw.WriteTh("Poř. indiv.");
            sw.WriteTh("Body pes");
            sw.WriteTh("Body družstvo");
            sw.WriteLine("</tr>");
            int rank = 0;
            // OrderByDescending is stable, so teams with equal sums keep first-appearance order.
            // rank still rises by one per team, so ties get different numbers.
            foreach (TTeam team in teams.OrderByDescending(t => t.Body)) {
                bool first = true;
                foreach (TUcastnik participant in team.Members) {
                    sw.Write("<tr>");
                    // The first member row opens the rank and team-name cells with rowspan equal
                    // to the member count. Later rows omit them and their cells shift under the
                    // merged ones. Example: a team of 3 writes 8 cells in its first row and 5 in
                    // each of the next two.
                    if (first)
                        sw.Write("<td class=\"rg\" rowspan=\"{0}\">{1}</td><td rowspan=\"{0}\">{2}</td>", team.Members.Count, ++rank, SeznamOkresu.Fetch(team.Okres));
                    sw.WriteTd(participant.JmenoPohlavi);
                    sw.WriteTd(participant.Plemeno);
                    sw.WriteTd(participant.Vudce);
                    sw.WriteTd(participant.Poradi, "rg");
                    sw.WriteTd(participant.Body, "rg");
                    // The team total closes the first row with the same rowspan, after the
                    // individual points.
                    if (first)
                        sw.Write("<td class=\"rg\" rowspan=\"{0}\">{1}</td>", team.Members.Count, team.Body);
                    sw.WriteLine("</tr>");
                    first = false;
                    }
                }
            sw.WriteLine("</table>");
            sw.WriteLine("</body>");
            sw.WriteLine("</html>");
            sw.Close();
        }
        /// <summary>
        /// Trait list used by FetchFlags in the Ovvr tables, parsed once from key=value pairs
        /// separated by semicolons.
        /// </summary>
        static readonly KeyValueList SeznamPovah = KeyValueList.CreateFromString("S=standardní;T=nestandardní agresivní;U=nestandardní bázlivá;V=nehodnoceno");
        /// <summary>
        /// The head template is read once during static field initialization, in Encoding.Default;
        /// HtmlHead fills it as a composite format string.
        /// </summary>
        static readonly string htmlHeadPattern = File.ReadAllText(Extensions.InSystemFolder("HtmlHead.txt"), Encoding.Default);
        /// <summary>
        /// Characters trimmed from the end of tooltips, so "name - " with an empty comment shrinks
        /// to the name.
        /// </summary>
        static readonly char[] trimChars = { ' ', '-' };

        /// <summary>
        /// Shared frameless header block for TabSoudcovska and TabSoudcovskaZN, six columns wide.
        /// It shows Jmeno, CisloZapisu, Identifikace, Los, Plemeno, DatumNarozeni, Chovny, Otec,
        /// Matka, Vudce and Majitel. Long values span five or two columns to fill the width.
        /// DatumNarozeni uses the culture's short date pattern "d".
        /// </summary>
        private static void TabSoudHeader(StreamWriter sw, TUcastnik ucastnik)
        {
            sw.WriteLine("<table class=\"noframed\">");
            sw.WriteLine(ColWidth(16, 17, 17, 16, 17, 17));
            sw.Write("<tr><td>Jméno {0}:</td>", ucastnik.PohlaviToText("psa", "feny", "psa/feny"));
            sw.WriteLine("<td class=\"bold\" colspan=\"5\">{0}</td></tr>", ucastnik.Jmeno);
            sw.Write("<tr>");
            sw.WriteTd(ucastnik.PohlaviToText("Zapsán:", "Zapsána:", "Zapsán/a:"));
            sw.WriteTd(ucastnik.CisloZapisu);
            sw.WriteTd("Identifikace:");
            sw.WriteTd(ucastnik.Identifikace);
            sw.WriteTd("Los:");
            sw.WriteTd(ucastnik.Los);
            sw.WriteLine("</tr>");
            sw.Write("<tr>");
            sw.WriteTd("Plemeno:");
            sw.WriteTd(ucastnik.Plemeno);
            sw.WriteTd(ucastnik.PohlaviToText("Vržen:", "Vržena:", "Vržen/a:"));
            sw.WriteTd(ucastnik.DatumNarozeni.ToString("d"));
            sw.WriteTd(ucastnik.PohlaviToText("Chovný:", "Chovná:", "Chovný/á:"));
            sw.WriteTd(ucastnik.Chovny.ToCsString());
            sw.WriteLine("</tr>");
            sw.WriteLine("<tr><td>Otec:</td><td colspan=\"5\">{0}</td></tr>", ucastnik.Otec);
            sw.WriteLine("<tr><td>Matka:</td><td colspan=\"5\">{0}</td></tr>", ucastnik.Matka);
            sw.WriteLine("<tr><td>Vůdce:</td><td colspan=\"2\">{0}</td><td>Majitel:</td><td colspan=\"2\">{1}</td></tr>", ucastnik.Vudce, ucastnik.Majitel);
            sw.WriteLine("</table>");
        }
        /// <summary>
        /// Shared footer for the same sheets. It writes the authorization line from the Pov* fields
        /// with PoznPrava on the right, then fixed labels and the judges' signature cells.
        /// VrchniRozhodci and PovOsoba come last.
        /// </summary>
        private static void TabSoudFooter(StreamWriter sw)
        {
            sw.WriteLine("<table class=\"com\">");
            sw.WriteLine(ColWidth(33, 34, 33));
            sw.Write("<tr>");
            sw.WriteTd("Pověření MZE č. " + Vstup.PovCislo + " ze dne " + Vstup.PovZedne + " č.j. " + Vstup.PovCj);
            sw.WriteTd("&nbsp;");
            sw.WriteTd(Vstup.PoznPrava, "rg");
            sw.WriteLine("</tr>");
            sw.WriteLine("<tr><td class=\"odsadit\">Zhodnocení práce a chování vůdce:</td></tr>");
            sw.WriteLine("<tr><td>Podpisy rozhodčích:</td></tr>");
            int pocet = Vstup.Rozhodci.Count;
            // Judges fill rows of three cells, and missing places are padded with &nbsp;. Example:
            // 4 judges give one full row and one row with one name and two blanks; no judges give
            // no rows.
            for (int i = 0; i < pocet; i += 3) {
                sw.Write("<tr>");
                for (int j = i; j < i + 3; j++)
                    sw.WriteTd((j < pocet ? Vstup.Rozhodci[j] : "&nbsp;"), "podpis");
                sw.WriteLine("</tr>");
                }
            sw.Write("<tr>");
            sw.WriteTd("Podpis vrchního rozhodčího", "odsadit");
            sw.WriteTd("Podpis pověřeného zástupce", "rg");
            sw.WriteLine("</tr>");
            sw.Write("<tr>");
            sw.WriteTd(Vstup.VrchniRozhodci);
            sw.WriteTd(Vstup.PovOsoba, "rg");
            sw.WriteLine("</tr>");
            sw.WriteLine("</table>");
        }
        /// <summary>
        /// Writes the head of every page. The template gets Program.Version as {0}, the window
        /// title as {1} and the whole CSS file from the css subfolder of Settings.SystemFolder as
        /// {2}. The table title is {3} and Vstup.MistoDatum is {4}. The CSS is passed as an
        /// argument, so its braces need no escaping, but literal braces in the template itself must
        /// be doubled.
        /// </summary>
        private static void HtmlHead(StreamWriter sw, string cssFileName, string windowTitle, string tableTitle)
        {
            sw.WriteLine(htmlHeadPattern, Program.Version, windowTitle, File.ReadAllText(Path.Combine(Settings.SystemFolder, "css", cssFileName), Encoding.Default), tableTitle, Vstup.MistoDatum);
        }
        /// <summary>
        /// Writes one summary row into the seven-column sheet of TabSoudcovska. It shows the
        /// description, the three MinCena values gated on being above 0, the maximum across two
        /// columns, and the participant's points for that summary, greyed at a limit.
        /// </summary>
        private static void SubTotal(StreamWriter sw, int indexSouhrn, TUcastnik ucastnik)
        {
            Summary souhrn = ucastnik.ZkusebniRad.Souhrny[indexSouhrn];
            TVysledekSouhrn dilciSouhrn = ucastnik.VysledkySouhrnu[indexSouhrn];
            sw.Write("<tr>");
            sw.WriteTd(souhrn.Popis, "lf bold");
            for (int i = 0; i < 3; i++)
                sw.WriteTd(Extensions.InCase(souhrn.MinCena[i], souhrn.MinCena[i] > 0));
            sw.Write("<td colspan=\"2\">Max. bodů: {0}</td><td class=\"lf bold{2}\">{1}", souhrn.MaxBodu, dilciSouhrn.Body.HtmlPad(3), dilciSouhrn.IsLimitni ? " seda" : "");
            // Only the overall summary at index 0 shows the SoucetPZ sum, and only for a
            // ZkusebniRad flagged 'P'.
            if (indexSouhrn == 0 && ucastnik.ZkusebniRad.Flags.Contains('P') && ucastnik.SoucetPZ > 0)
                sw.Write("&nbsp;({0})", ucastnik.SoucetPZ);
            sw.WriteLine("</td></tr>");
            }
        /// <summary>
        /// Turns percentages into col tags: ColWidth(40, 10, 50) gives three tags of 40%, 10% and
        /// 50%. Callers size all columns to a total of 100, except the grid that sizes only its
        /// leading columns.
        /// </summary>
        private static string ColWidth(params int[] cols)
        {
            return string.Concat(Array.ConvertAll<int, string>(cols, x => string.Format("<col width=\"{0}%\">", x)));
        }
        /// <summary>
        /// Minutes are not capped at 60, so 3725 seconds gives "62:05".
        /// </summary>
        private static string SecToStr(int sec)
        {
            return string.Format("{0}:{1:D2}", sec / 60, sec % 60);
        }
        /// <summary>
        /// Picks the CSS letter from SeznamStylu at Vstup.MaxDisciplin plus p; callers pass 0, or
        /// the summary count minus 1.
        /// </summary>
        internal static char GetStyl(int p) { return SeznamStylu[Vstup.MaxDisciplin + p]; }
        /// <summary>
        /// Accumulator for one team in TabMistrovstviSumavy: Okres is the grouping mark, Body the
        /// running sum of member points, and Members the participants in query order.
        /// </summary>
        class TTeam
            {
            internal int Body { get; set; }
            internal char Okres { get; set; }
            internal List<TUcastnik> Members { get; } = new List<TUcastnik>(2);
            }
        }
    }
