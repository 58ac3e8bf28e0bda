/*
 * Holds one dog read from Psi.txt. SetValue fills the fields key by key and records each key's
 * line, so Chyba can build an SrlException that points to that line. After ZkusebniRad is set,
 * Vyhodnot splits ZNAMKY into one TVysledek per discipline, sums the points per summary and
 * overall, and picks the best prize whose minimums are all met. Uspel, CompareTo and the ranking
 * read these results, so Vyhodnot must run before them and again whenever the marks change.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SrLovNS {
    /// <summary>
    /// One dog of Psi.txt with its marks and their evaluation. It remembers the line of each key,
    /// so an error names the file and the line.
    /// </summary>
    public sealed class TUcastnik : IComparable<TUcastnik> {
        /// <summary>
        /// Maps each key to the line it was read from; a repeated key keeps its last line.
        /// </summary>
        readonly Dictionary<String, Int32> radky = new Dictionary<String, Int32>();
        internal String FileName { get; private set; }
        /// <summary>Order of the dog in Psi.txt, from 1.</summary>
        internal Int32 Index { get; private set; }
        internal String Jmeno { get; private set; } = String.Empty;
        internal Char Pohlavi { get; private set; }
        internal String Plemeno { get; private set; } = String.Empty;
        internal String CisloZapisu { get; private set; } = String.Empty;
        internal String Identifikace { get; private set; } = String.Empty;
        internal DateTime DatumNarozeni { get; private set; }
        internal String Otec { get; private set; } = String.Empty;
        internal String Matka { get; private set; } = String.Empty;
        internal Boolean Chovny { get; private set; }
        internal String Majitel { get; private set; } = String.Empty;
        internal String AdresaMajitele { get; private set; } = String.Empty;
        internal String Vudce { get; private set; } = String.Empty;
        internal Int32 Los { get; private set; }
        internal Boolean IsLos { get; private set; }
        internal String Rad { get; private set; } = String.Empty;
        internal String Znamky { get; private set; } = String.Empty;
        internal HashSet<Char> Flags { get; private set; } = new HashSet<Char>();
        /// <summary>
        /// Int32.MaxValue puts a dog without POMOC after every dog that has one when CompareTo
        /// reaches that step.
        /// </summary>
        internal Int32 HelpSort { get; private set; } = Int32.MaxValue;
        internal Int32 CisloLU { get; private set; }
        internal Char Mark { get; private set; } = '-';
        String nedokoncil = String.Empty;

        internal TZkusebniRad ZkusebniRad { get; set; }
        internal TVysledek[] Vysledky { get; private set; } = new TVysledek[0];
        internal TVysledekSouhrn[] VysledkySouhrnu { get; private set; } = new TVysledekSouhrn[0];
        internal Int32 PocetZnamek { get; private set; }
        internal Int32 Body { get; private set; }
        internal float Procento { get; private set; }
        internal Int32 SoucetPZ { get; private set; }
        /// <summary>
        /// 3 is the no-prize index of Constants.Ceny; Vyhodnot sets 0 to 2 when a prize is reached.
        /// </summary>
        internal Int32 Cena { get; private set; } = 3;
        internal Int32 Poradi { get; set; }
        internal TSoutez Soutez { get; } = new TSoutez();

        /// <summary>
        /// Passing needs a token for every discipline, no NEDOKONCIL text and a prize. A '-' token
        /// still counts as entered.
        /// </summary>
        internal Boolean Uspel => PocetZnamek == ZkusebniRad.PocetDisciplin && String.IsNullOrEmpty(nedokoncil) && Cena < 3;
        /// <summary>
        /// Falls back to this word for a dog with no NEDOKONCIL text.
        /// </summary>
        internal String Nedokoncil => String.IsNullOrEmpty(nedokoncil) ? "neobstál" : nedokoncil;
        internal Boolean IsLU => Uspel && CisloLU > 0;
        internal String JmenoPohlavi => Jmeno + ", " + PohlaviToText("pes", "fena", "pes/fena");
        /// <summary>
        /// The index is padded to three digits, e.g. index 7 gives Tab_rozhodci_007.html.
        /// </summary>
        internal String RozhFileName => String.Format("Tab_rozhodci_{0:D3}.html", Index);
        internal String SoudFileName => String.Format("Tab_soudcovska_{0:D3}.html", Index);
        internal String DiplomFileName => String.Format("Diplom_{0:D3}.rtf", Index);

        internal TUcastnik(String fileName, Int32 index) {
            FileName = fileName;
            Index = index;
            // The draw defaults to the file order until a non-empty LOS line sets it.
            Los = index;
        }

        internal String PohlaviToText(String male, String female, String unknown) {
            return Pohlavi == 'P' ? male : Pohlavi == 'F' ? female : unknown;
        }

        internal Boolean JmenoStarts(String filter) {
            return String.IsNullOrEmpty(filter) || Jmeno.StartsWith(filter, StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>Line of the key in Psi.txt; the JMENO line for a key the dog lacks.</summary>
        internal Int32 Radek(String key) {
            return radky.TryGetValue(key, out Int32 radek) ? radek : radky["JMENO"];
        }

        SrlException Chyba(String message, String key) {
            return new SrlException(message, FileName, Radek(key));
        }

        internal void SetValue(String key, String value, Int32 radek) {
            radky[key] = radek;
            switch (key) {
                case "JMENO": Jmeno = value; break;
                // Only the first character is kept. PohlaviToText treats anything other than 'P'
                // or 'F' as unknown, including '\0' from an empty value.
                case "POHLAVI": Pohlavi = value.FirstOrDefault(); break;
                case "PLEMENO": Plemeno = value; break;
                case "CISLO": CisloZapisu = value; break;
                case "IDENT": Identifikace = value; break;
                case "NAROZEN":
                    // An empty value is accepted and leaves the default date that TryParseExact
                    // returns on failure. A non-empty value must be day.month.year with a
                    // four-digit year, or it throws.
                    if (!DateTime.TryParseExact(value, "d.M.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime datum) && value.Length > 0)
                        throw Chyba("Chybné datum narození (d.M.rrrr).", key);
                    DatumNarozeni = datum;
                    break;
                case "OTEC": Otec = value; break;
                case "MATKA": Matka = value; break;
                case "CHOVNY": Chovny = value == "ano"; break;
                case "MAJITEL": Majitel = value; break;
                case "ADRESA": AdresaMajitele = value; break;
                case "VUDCE": Vudce = value; break;
                case "LOS":
                    // Without a draw the dogs go in the order of Psi.txt.
                    if (value.Length > 0) {
                        IsLos = true;
                        Los = value.ToInt32();
                    }
                    break;
                case "RAD": Rad = value; break;
                case "ZNAMKY": Znamky = value; break;
                case "PRIZNAKY": Flags = new HashSet<Char>(value); break;
                case "NEDOKONCIL": nedokoncil = value; break;
                case "POMOC":
                    int ix = value.IndexOf(':');
                    // A plain number is used as is. a:b is read as 60*a+b, e.g. 2:30 gives 150. An
                    // empty value resets to Int32.MaxValue.
                    HelpSort = value.Length == 0 ? Int32.MaxValue : ix < 0 ? value.ToInt32() : 60 * value.Substring(0, ix).ToInt32() + value.Substring(ix + 1).ToInt32();
                    break;
                case "CISLOLU": CisloLU = value.ToInt32(); break;
                // Only the first character of the note is kept; an empty note gives '-'.
                case "POZNAMKA": Mark = value.Length > 0 ? value[0] : '-'; break;
            }
        }

        /// <summary>
        /// Evaluates the marks entered. A complete trial wants every mark of a dog that did not
        /// leave the trial (NEDOKONCIL).
        /// </summary>
        internal void Vyhodnot(Boolean complete) {
            TZkusebniRad rad = ZkusebniRad;
            // Marks are separated by spaces, and runs of spaces create no empty marks.
            String[] tokens = Znamky.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (tokens.Length > rad.PocetDisciplin)
                throw Chyba(String.Format("Příliš mnoho známek ({0}, disciplín {1}).", tokens.Length, rad.PocetDisciplin), "ZNAMKY");
            // A dog with NEDOKONCIL text may stop early; otherwise a complete evaluation needs a
            // mark for every discipline.
            if (complete && tokens.Length < rad.PocetDisciplin && String.IsNullOrEmpty(nedokoncil))
                throw Chyba(String.Format("Chybí známky ({0}, disciplín {1}).", tokens.Length, rad.PocetDisciplin), "ZNAMKY");
            PocetZnamek = tokens.Length;
            Vysledky = new TVysledek[rad.PocetDisciplin];
            for (int i = 0; i < rad.PocetDisciplin; i++) {
                // Disciplines past the last token get an empty result, with Znamka '-' and 0
                // points.
                if (i >= tokens.Length) {
                    Vysledky[i] = new TVysledek();
                    continue;
                }
                // The discipline's position in PzList is its PZ bit number, tested against PzFlags
                // below.
                int pz = rad.PzList.IndexOf(i);
                try {
                    Vysledky[i] = new TVysledek(rad.Discipliny[i], tokens[i], pz >= 0);
                }
                catch (FormatException ex) {
                    throw Chyba(String.Format("{0} Disciplína {1}.", ex.Message, i + 1), "ZNAMKY");
                }
                if (pz >= 0 && Settings.CheckPZ && Vysledky[i].Znamka != '-') {
                    // The expected count of auxiliary marks is the number of disciplines with bit
                    // pz set in PzFlags, e.g. pz 1 with three disciplines having bit 2 set wants
                    // three digits.
                    int pocet = rad.Discipliny.Count(d => (d.PzFlags & (1 << pz)) != 0);
                    if (Vysledky[i].PocetPZ != pocet)
                        throw Chyba(String.Format("Disciplína {0}: {1} pomocných známek, má být {2}.", i + 1, Vysledky[i].PocetPZ, pocet), "ZNAMKY");
                }
            }
            // Summary bounds are 1-based and inclusive: FirstDisci 3 and LastDisci 5 sum
            // Vysledky[2] to Vysledky[4].
            VysledkySouhrnu = rad.Souhrny.Select(s => new TVysledekSouhrn {
                Body = Vysledky.Skip(s.FirstDisci - 1).Take(s.LastDisci - s.FirstDisci + 1).Sum(v => v.Body)
            }).ToArray();
            Body = Vysledky.Sum(v => v.Body);
            SoucetPZ = Vysledky.Sum(v => v.SoucetPZ);
            // Summary 0 is the whole, so the percentage is taken against its maximum, e.g. 180
            // points of 240 gives 75.
            Procento = rad.CelkovySouhrn.MaxBodu > 0 ? Body * 100f / rad.CelkovySouhrn.MaxBodu : 0;
            Cena = 3;
            // Tries prize 0 first and stops at the first prize whose discipline minimums and
            // summary minimums are all met, so the best reachable prize is kept.
            for (int c = 0; c < 3 && Cena == 3; c++) {
                if (Vysledky.All(v => v.Splnuje(c)) && VysledkySouhrnu.Select((s, i) => s.Body >= rad.Souhrny[i].MinCena[c]).All(x => x))
                    Cena = c;
            }
            if (Settings.LimitniZnamky && Cena < 3) {
                foreach (TVysledek v in Vysledky)
                    v.IsLimitni = v.Znamka != '-' && v.Znamka.ToInt32() == v.MinZnamky[Cena];
                for (int i = 0; i < VysledkySouhrnu.Length; i++)
                    VysledkySouhrnu[i].IsLimitni = VysledkySouhrnu[i].Body == rad.Souhrny[i].MinCena[Cena];
            }
        }

        /// <summary>Sum of a summary over the marks entered so far.</summary>
        internal Int32 SumaSouhrn(Int32 idx) => VysledkySouhrnu[idx].Body;

        /// <summary>
        /// Passed first, lower prize, more points (percent with several rules sets), with rules flag
        /// P the higher PZ sum, lower HelpSort, lower draw.
        /// </summary>
        public Int32 CompareTo(TUcastnik other) {
            // The swapped operands put passed dogs before the rest.
            int r = other.Uspel.CompareTo(Uspel);
            if (r == 0)
                r = Cena.CompareTo(other.Cena);
            if (r == 0)
                r = Vstup.ViceSkupin ? other.Procento.CompareTo(Procento) : other.Body.CompareTo(Body);
            if (r == 0 && ZkusebniRad.Flags.Contains('P'))
                r = other.SoucetPZ.CompareTo(SoucetPZ);
            if (r == 0)
                r = HelpSort.CompareTo(other.HelpSort);
            if (r == 0)
                r = Los.CompareTo(other.Los);
            return r;
        }
    }
}
