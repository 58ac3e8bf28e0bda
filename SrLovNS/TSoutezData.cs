/*
 * Holds one competition result parsed from a ';'-separated record of six fields: place, flag
 * characters, points, price, percentage and point sum.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace SrLovNS {
    public sealed class TSoutezData {
        /// <summary>
        /// Place 100 and price 3 stay in force until SetValues runs. Flags stays null until then.
        /// </summary>
        internal Int32 Poradi { get; private set; } = 100;
        internal Int32 Cena { get; private set; } = 3;
        internal HashSet<Char> Flags { get; private set; }
        internal Int32 Body { get; private set; }
        internal float Procento { get; set; }
        internal Int32 SoucetPZ { get; set; }
        internal void SetValues(String record) {
            var divided = record.Split(';');
            Poradi = divided[0].ToInt32();
            // Each character of the field becomes one flag, and repeated characters collapse into
            // one.
            Flags = new HashSet<Char>(divided[1]);
            Body = divided[2].ToInt32();
            Cena = divided[3].ToInt32();
            // Vysledky.txt holds the percentage with a dot on any machine.
            Procento = Convert.ToSingle(divided[4], CultureInfo.InvariantCulture);
            SoucetPZ = divided[5].ToInt32();
        }
    }
}
