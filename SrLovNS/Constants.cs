using System;

namespace SrLovNS {
    public static class Constants {
        /// <summary>Prize names indexed by TUcastnik.Cena; 3 is no prize.</summary>
        internal static readonly String[] Ceny = { "I", "II", "III", "-" };
    }
}
