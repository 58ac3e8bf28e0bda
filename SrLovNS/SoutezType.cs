using System;
using System.Collections.Generic;
using System.Linq;

namespace SrLovNS {
    /// <summary>Ranking of a competition: the sum of both trials' points.</summary>
    public static class SoutezType {
        /// <summary>Finished dogs first, then the sum of points, then the sum of PZ.</summary>
        internal static void Sort(ref IEnumerable<TUcastnik> query) {
            query = query
                .OrderByDescending(u => u.Soutez.DoselSoutez)
                .ThenByDescending(u => u.Soutez.SoutezData.Sum(d => d.Body))
                .ThenByDescending(u => u.Soutez.SoutezData.Sum(d => d.SoucetPZ));
        }

        internal static String Header() {
            return "Součet bodů";
        }

        internal static Object CellContent(TUcastnik ucastnik) {
            return ucastnik.Soutez.SoutezData.Sum(d => d.Body);
        }
    }
}
