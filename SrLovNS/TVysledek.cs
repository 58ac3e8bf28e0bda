using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace SrLovNS {
    /// <summary>
    /// Result of one discipline from its ZNAMKY token: a grade 0-4 or '-', an optional variant
    /// letter and an optional "+n" bonus; in a PZ discipline several digits, the auxiliary marks.
    /// </summary>
    public sealed class TVysledek {
        static readonly Regex token = new Regex(@"^(?<z>[0-4]+|-)(?<v>[^0-9+\-])?(\+(?<b>[0-9]+))?$");
        internal Char Znamka { get; private set; } = '-';
        internal Char Volba { get; private set; } = '.';
        internal Int32 Bonus { get; private set; }
        internal Int32 Koeficient { get; private set; }
        internal Int32[] MinZnamky { get; } = new Int32[3];
        internal String Comment { get; private set; } = String.Empty;
        internal Int32 PocetPZ { get; private set; }
        internal Int32 SoucetPZ { get; private set; }
        internal String VstupStr { get; private set; } = String.Empty;
        internal Boolean IsLimitni { get; set; }
        internal Int32 Body => Znamka == '-' ? 0 : Znamka.ToInt32() * Koeficient + Bonus;
        internal String BodyPlusBonus => Bonus > 0 && Znamka != '-' ? String.Format("{0}+{1}", Body - Bonus, Bonus) : Body.ToString();
        internal String ZnamkaPlusVolba => Znamka + Volba.InCase(Volba != '.');

        /// <summary>A discipline whose mark is not entered yet.</summary>
        internal TVysledek() { }

        /// <exception cref="FormatException">a bad token or an unknown variant</exception>
        internal TVysledek(TDisciplina disciplina, String vstup, Boolean isPZ) {
            Match m = token.Match(vstup);
            String z = m.Groups["z"].Value;
            if (!m.Success || (z.Length > 1 && !isPZ))
                throw new FormatException("Chybná známka '" + vstup + "'.");
            VstupStr = vstup;
            if (m.Groups["v"].Success)
                Volba = m.Groups["v"].Value[0];
            Bonus = m.Groups["b"].Value.ToInt32();
            if (z == "-")
                Znamka = '-';
            else if (isPZ) {
                PocetPZ = z.Length;
                SoucetPZ = z.Sum(c => c.ToInt32());
                // the average rounded half up
                Znamka = (Char)('0' + (2 * SoucetPZ + PocetPZ) / (2 * PocetPZ));
            }
            else
                Znamka = z[0];
            String zaznam = disciplina.GetRawData(Volba);
            if (zaznam == null) {
                if (Znamka != '-')
                    throw new FormatException("Neznámá volba '" + Volba + "' v '" + vstup + "'.");
                return;
            }
            Koeficient = zaznam.Substring(0, 2).Trim().ToInt32();
            for (int i = 0; i < 3; i++)
                MinZnamky[i] = zaznam[3 + i].ToInt32();
            if (zaznam.Length > 9)
                Comment = zaznam.Substring(9);
        }

        /// <summary>A '-' grade is not judged and has no minimum.</summary>
        internal Boolean Splnuje(Int32 cena) => Znamka == '-' || Znamka.ToInt32() >= MinZnamky[cena];
    }
}
