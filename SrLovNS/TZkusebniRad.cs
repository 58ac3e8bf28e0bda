/*
 * Loads one set of trial rules from the rady folder and parses it line by line. Comment lines are
 * skipped, discipline lines become TDisciplina, and KEY=VALUE lines set the name, the flags and
 * the PZ list. Every other line becomes a Summary. A malformed line raises an SrlException with
 * the file and its 1-based line, so the editor can open at it. The first Summary is the whole
 * trial; the later ones are partial sums that TUcastnik.Vyhodnot totals.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace SrLovNS {
    /// <summary>
    /// One set of trial rules from system/rady/NAME.txt: KEY=VALUE lines, '#' discipline lines,
    /// and summary lines, the first of them the whole.
    /// </summary>
    public sealed class TZkusebniRad {
        internal String Jmeno { get; private set; }
        internal String Nazev { get; private set; } = String.Empty;
        internal HashSet<Char> Flags { get; private set; } = new HashSet<Char>();
        internal List<Int32> PzList { get; } = new List<Int32>();
        internal List<TDisciplina> Discipliny { get; } = new List<TDisciplina>();
        internal List<Summary> Souhrny { get; } = new List<Summary>();
        internal Int32 PocetDisciplin => Discipliny.Count;
        internal Int32 PocetSouhrnu => Souhrny.Count;
        internal Summary CelkovySouhrn => Souhrny[0];

        internal TZkusebniRad(String jmeno) {
            Jmeno = jmeno;
            String fileName = Path.Combine(Settings.SystemFolder, "rady", jmeno + ".txt");
            Utils.CheckFile(fileName, true);
            String[] lines = File.ReadAllLines(fileName, Encoding.Default);
            for (int i = 0; i < lines.Length; i++) {
                String line = lines[i];
                if (line.IsComment())
                    continue;
                try {
                    if (line.IsDisci()) {
                        // The line is split into at most five parts, so the last part may itself
                        // contain ';'. Fewer than five parts raise IndexOutOfRangeException, which
                        // the catch below turns into a line error.
                        String[] p = line.Substring(1).Split(new[] { ';' }, 5);
                        Discipliny.Add(new TDisciplina(p[0].Trim(), p[1], p[2], p[3], p[4].Trim()));
                    }
                    else if (line.Contains('=')) {
                        int ix = line.IndexOf('=');
                        String value = line.Substring(ix + 1).Trim();
                        switch (line.Substring(0, ix).Trim()) {
                            case "NAZEV": Nazev = value; break;
                            case "PRIZNAKY": Flags = new HashSet<Char>(value); break;
                            // PZ lists 1-based discipline numbers, stored here 0-based, e.g. "2,5"
                            // gives 1 and 4.
                            case "PZ": PzList.AddRange(value.Split(',').Select(x => x.ToInt32() - 1)); break;
                        }
                    }
                    else
                        Souhrny.Add(new Summary(line.Trim()));
                }
                catch (Exception ex) when (ex is IndexOutOfRangeException || ex is ArgumentException || ex is FormatException) {
                    // i + 1 turns the array index into the 1-based line that the editor expects.
                    throw new SrlException("Chybný řádek zkušebního řádu.", fileName, i + 1);
                }
            }
            if (PocetSouhrnu == 0 || PocetDisciplin == 0)
                throw new SrlException("Zkušební řád nemá disciplíny nebo souhrn.", fileName, 0);
        }

        /// <summary>Index (1 and up) of the summary that ends with discipline i, else -1.</summary>
        internal Int32 GetIndexSouhrn(Int32 i) {
            // Starts at 1 to skip the whole; LastDisci is 1-based, hence i + 1.
            for (int s = 1; s < PocetSouhrnu; s++)
                if (Souhrny[s].LastDisci == i + 1)
                    return s;
            return -1;
        }

        internal String DisciList {
            get {
                var sb = new StringBuilder(256);
                sb.AppendFormat("<p class=\"com\"><b>{0}:</b> ", Nazev);
                for (int i = 0; i < PocetDisciplin; i++)
                    sb.AppendFormat("{0} = {1}, ", i + 1, Discipliny[i].Nazev);
                // Drops the ", " after the last discipline.
                Utils.TrimComma(ref sb);
                return sb.Append("</p>").ToString();
            }
        }
    }
}
