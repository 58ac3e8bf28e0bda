/*
 * Static holder of the selected trial's input, read from files in the work folder. The Init levels
 * build on each other. InitBasic parses Zkousky.txt into the header list and Psi.txt into the
 * dogs. InitZkouska adds one shared rule set per rule name. InitPrubezna and InitZkouskaComplete
 * then evaluate the dogs, and InitZkouskaComplete also writes the ranks to Vysledky.txt.
 * InitSoutez reads two such files back by registration number. The header properties read only
 * what the last Init or Reset left in memory. The Is, Pocet and type members use Peek to read the
 * files again on every call, so they work before any Init.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace SrLovNS {
    /// <summary>
    /// Input of the selected trial: Zkousky.txt, Psi.txt and the rules, read again by each Init
    /// level. The members that EnableButtons asks never throw.
    /// </summary>
    public static class Vstup {
        /// <summary>
        /// Built from an empty string, so the header properties can be read before any Init; Reset
        /// puts this back.
        /// </summary>
        static KeyValueList zkousky = KeyValueList.CreateFromString(String.Empty);
        /// <summary>
        /// Null means no override, so the Soutez getter falls back to the file; any non-null value,
        /// even an empty one, wins over the file.
        /// </summary>
        static String soutez;
        /// <summary>
        /// Loaded on first use and kept for the life of the process; Reset does not clear it.
        /// </summary>
        static KeyValueList seznamTitulu;

        internal static List<TUcastnik> Ucastnici { get; private set; } = new List<TUcastnik>();
        internal static List<TZkusebniRad> ZkusebniRady { get; private set; } = new List<TZkusebniRad>();
        /// <summary>
        /// One entry per trial of a competition, in the order ZKOUSKA1 and ZKOUSKA2. The array is
        /// get-only, so InitSoutez overwrites the names in the same two objects, and Reset leaves
        /// them as they are.
        /// </summary>
        internal static TZkouska[] SoutezZkousky { get; } = { new TZkouska(), new TZkouska() };

        internal static String NazevZkousek => zkousky.Fetch("NAZEV");
        internal static String OficialniNazev => zkousky.Fetch("OFICNAZEV");
        internal static String Misto => zkousky.Fetch("MISTO");
        internal static String Datum => zkousky.Fetch("DATUM");
        internal static String TypZkousek => zkousky.Fetch("TYP");
        internal static String VrchniRozhodci => zkousky.Fetch("VRCHROZHOD");
        internal static String Cekatel => zkousky.Fetch("CEKATEL");
        internal static String Reditel => zkousky.Fetch("REDITEL");
        internal static String Jednota => zkousky.Fetch("JEDNOTA");
        internal static String Kontakt => zkousky.Fetch("KONTAKT");
        internal static String PoznPrava => zkousky.Fetch("POZN");
        internal static String PovCislo => zkousky.Fetch("POVCISLO");
        internal static String PovZedne => zkousky.Fetch("POVZEDNE");
        internal static String PovCj => zkousky.Fetch("POVCJ");
        internal static String PovOsoba => zkousky.Fetch("POVOSOBA");
        internal static String NazevSoutez => zkousky.Fetch("NAZEVSOUTEZ");
        internal static String Pohar => zkousky.Fetch("POHAR");
        internal static String PoharSoutez => Pohar;
        /// <summary>
        /// Only a value exactly equal to "ano", as Fetch returns it, gives true.
        /// </summary>
        internal static Boolean SubTotal => zkousky.Fetch("SOUCTY") == "ano";
        internal static Boolean PZnamky => zkousky.Fetch("PZ") == "ano";
        /// <summary>
        /// Empty items are dropped and the rest trimmed: "A, , B " gives A and B.
        /// </summary>
        internal static List<String> Rozhodci => zkousky.Fetch("ROZHODCI").Split(',').Select(x => x.Trim()).Where(x => x.Length > 0).ToList();
        /// <summary>
        /// Splits and joins again, so the spacing is made uniform: "A,B" becomes "A, B".
        /// </summary>
        internal static String RozhodciList => String.Join(", ", Rozhodci);
        internal static String MistoDatum => Misto + ", " + Datum;
        /// <summary>
        /// The current date in the current culture's short date form, not the trial's DATUM.
        /// </summary>
        internal static String Today => DateTime.Today.ToString("d");

        /// <summary>Competition type; MainForm empties it for the exam-only diploma run.</summary>
        internal static String Soutez {
            // While soutez is null, every read opens Zkousky.txt and takes its first SOUTEZ value;
            // a missing file or key gives an empty string.
            get { return soutez ?? Peek("Zkousky.txt", "SOUTEZ").FirstOrDefault() ?? String.Empty; }
            set { soutez = value; }
        }
        /// <summary>
        /// After the setter stores an empty string, this is false even when the file has SOUTEZ.
        /// </summary>
        internal static Boolean IsSoutez => !String.IsNullOrEmpty(Soutez);
        /// <summary>
        /// Reads the file directly, not the header list, so it is right before any Init; only the
        /// first TYP line counts.
        /// </summary>
        internal static Boolean IsOvvr => Peek("Zkousky.txt", "TYP").FirstOrDefault() == "OVVR";
        internal static Boolean IsMS => Peek("Zkousky.txt", "TYP").FirstOrDefault() == "MS";
        internal static Boolean IsInputFiles => File.Exists("Psi.txt".InWorkFolder()) && File.Exists("Zkousky.txt".InWorkFolder());
        internal static Int32 PocetUcast => Peek("Psi.txt", "JMENO").Count;
        /// <summary>
        /// True as soon as any ZNAMKY line has a non-empty value.
        /// </summary>
        internal static Boolean IsZadaneZnamky => Peek("Psi.txt", "ZNAMKY").Any(x => x.Length > 0);
        internal static Boolean IsLosEntered => Ucastnici.Any(u => u.IsLos);
        internal static Boolean ViceSkupin => ZkusebniRady.Count > 1;
        /// <summary>
        /// DefaultIfEmpty makes this 0 when no rules are loaded; a bare Max on an empty sequence
        /// would throw.
        /// </summary>
        internal static Int32 MaxDisciplin => ZkusebniRady.Select(r => r.PocetDisciplin).DefaultIfEmpty().Max();

        internal static KeyValueList SeznamTitulu => seznamTitulu ?? (seznamTitulu = KeyValueList.CreateFromFile("Tituly.txt".InSystemFolder()));

        /// <summary>
        /// Clears the trial data but keeps the titles cache and the SoutezZkousky names.
        /// </summary>
        internal static void Reset() {
            zkousky = KeyValueList.CreateFromString(String.Empty);
            soutez = null;
            Ucastnici = new List<TUcastnik>();
            ZkusebniRady = new List<TZkusebniRad>();
        }

        /// <summary>Zkousky.txt and the dogs.</summary>
        internal static void InitBasic() {
            // Emptied before anything is read, so a throw below leaves no rules of the previous
            // trial. Ucastnici is replaced only at the end, so on a throw it still holds the
            // previous dogs.
            ZkusebniRady = new List<TZkusebniRad>();
            zkousky = KeyValueList.CreateFromFile("Zkousky.txt".InWorkFolder());
            String fileName = "Psi.txt".InWorkFolder();
            Utils.CheckFile(fileName, true);
            var ucastnici = new List<TUcastnik>();
            // Read with Encoding.Default, the same encoding InitZkouskaComplete uses to write
            // Vysledky.txt.
            String[] lines = File.ReadAllLines(fileName, Encoding.Default);
            for (int i = 0; i < lines.Length; i++) {
                int ix = lines[i].IndexOf('=');
                // Lines without '=' and comment lines are skipped. The value is everything after
                // the first '=', so it may itself contain '='.
                if (lines[i].IsComment() || ix < 0)
                    continue;
                String key = lines[i].Substring(0, ix).Trim();
                // Each JMENO line starts a new dog, numbered from 1 in file order; the same line
                // is then passed to SetValue as the dog's first key.
                if (key == "JMENO")
                    ucastnici.Add(new TUcastnik(fileName, ucastnici.Count + 1));
                // Any key line before the first JMENO throws, with the 1-based line number.
                if (ucastnici.Count == 0)
                    throw new SrlException("Údaje psa musí začínat řádkem JMENO=.", fileName, i + 1);
                ucastnici.Last().SetValue(key, lines[i].Substring(ix + 1).Trim(), i + 1);
            }
            Ucastnici = ucastnici;
        }

        /// <summary>+ the rules of each dog, its own or the trial's.</summary>
        internal static void InitZkouska() {
            InitBasic();
            var rady = new List<TZkusebniRad>();
            foreach (TUcastnik u in Ucastnici) {
                // The dog's own RAD wins; only when it is empty is the trial's RAD used.
                String jmeno = String.IsNullOrEmpty(u.Rad) ? zkousky.Fetch("RAD") : u.Rad;
                if (String.IsNullOrEmpty(jmeno))
                    throw new SrlException("Chybí zkušební řád (RAD v Zkousky.txt nebo u psa).", u.FileName, u.Radek("RAD"));
                // Dogs with the same rule name share one TZkusebniRad. For example, three dogs
                // using the trial's rules and one with its own give two entries, and ViceSkupin is
                // true.
                u.ZkusebniRad = rady.Find(r => r.Jmeno == jmeno);
                if (u.ZkusebniRad == null) {
                    u.ZkusebniRad = new TZkusebniRad(jmeno);
                    rady.Add(u.ZkusebniRad);
                }
            }
            ZkusebniRady = rady;
        }

        /// <summary>+ the marks entered so far.</summary>
        internal static void InitPrubezna() {
            InitZkouska();
            // Evaluated with false. The tests show that this accepts a dog with only part of its
            // marks, which InitZkouskaComplete rejects.
            foreach (TUcastnik u in Ucastnici)
                u.Vyhodnot(false);
        }

        /// <summary>+ all marks and the evaluation; writes Vysledky.txt for a competition.</summary>
        internal static void InitZkouskaComplete() {
            InitZkouska();
            foreach (TUcastnik u in Ucastnici)
                u.Vyhodnot(true);
            int poradi = 0;
            var sw = new StreamWriter("Vysledky.txt".InWorkFolder(), false, Encoding.Default);
            // Ranks follow the TUcastnik ordering. Only dogs that passed take the next number, and
            // every other dog gets 99. With Dora, Ben, Asta and a failed Cid, the ranks are 1, 2,
            // 3 and 99.
            foreach (TUcastnik u in Ucastnici.OrderBy(u => u)) {
                int rank = u.Uspel ? ++poradi : 99;
                // Dogs without a registration number are left out, because InitSoutez finds the
                // lines by that number. The percentage is written in the invariant culture, so the
                // file parses the same under any current culture.
                if (u.CisloZapisu.Length > 0)
                    sw.WriteLine("{0}={1};{2};{3};{4};{5};{6}", u.CisloZapisu, rank, new String(u.Flags.ToArray()), u.Body, u.Cena, u.Procento.ToString(CultureInfo.InvariantCulture), u.SoucetPZ);
            }
            sw.Close();
        }

        /// <summary>The dogs of the competition with their results in ZKOUSKA1 and ZKOUSKA2.</summary>
        internal static void InitSoutez() {
            InitBasic();
            for (int i = 0; i < 2; i++) {
                // Each trial folder sits under Settings.SrlFolder and is named by the ZKOUSKA1 or
                // ZKOUSKA2 value.
                String folder = Path.Combine(Settings.SrlFolder, zkousky.Fetch("ZKOUSKA" + (i + 1)));
                KeyValueList vysledky = KeyValueList.CreateFromFile(Path.Combine(folder, "Vysledky.txt"));
                SoutezZkousky[i].Nazev = KeyValueList.CreateFromFile(Path.Combine(folder, "Zkousky.txt")).Fetch("NAZEV");
                foreach (TUcastnik u in Ucastnici) {
                    String zaznam = vysledky.Fetch(u.CisloZapisu);
                    // A dog that has no line in that trial's file (when Fetch gives an empty
                    // string) keeps its SoutezData for that trial unchanged.
                    if (zaznam.Length > 0)
                        u.Soutez.SoutezData[i].SetValues(zaznam);
                }
            }
        }

        /// <summary>Numbers the dogs 1, 2, 3... in the order of the query.</summary>
        internal static void SetPoradi(IEnumerable<TUcastnik> query) {
            // The query is enumerated once. Dogs that are not in it keep their earlier Poradi.
            int poradi = 0;
            foreach (TUcastnik u in query)
                u.Poradi = ++poradi;
        }

        /// <summary>"I. cena" for a prize 0-2, then the titles of the flags, joined by ", ".</summary>
        internal static String GetTituly(HashSet<Char> flags, Int32 cena = -1) {
            var tituly = new List<String>();
            if (cena.IsInRange(0, 2))
                tituly.Add(Constants.Ceny[cena] + ". cena");
            // Titles come in the order of the titles list, not in the order of the flags; a flag
            // with no entry there adds nothing.
            foreach (Char c in SeznamTitulu.KeyString)
                if (flags.Contains(c))
                    tituly.Add(SeznamTitulu.Fetch(c));
            return String.Join(", ", tituly);
        }

        /// <summary>Values of a key in a file of the work folder; nothing when it can't be read.</summary>
        static List<String> Peek(String fileName, String key) {
            var values = new List<String>();
            // Only I/O, access and argument errors are swallowed, and each gives an empty list;
            // any other exception type still propagates.
            try {
                String path = fileName.InWorkFolder();
                if (File.Exists(path))
                    Utils.ProcessFileData(path, (k, v) => { if (k == key) values.Add(v); });
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException) { }
            return values;
        }

        public sealed class TZkouska {
            internal String Nazev { get; set; } = String.Empty;
        }
    }
}
