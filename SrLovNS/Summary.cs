/*
 * Holds summary values parsed from one ';'-separated record of at least seven fields: three
 * minimum prices, first and last discipline, maximum points and a description.
 */
using System;

namespace SrLovNS {
    public sealed class Summary {
        internal Int32[] MinCena { get; } = new Int32[4];
        internal Int32 FirstDisci { get; private set; }
        internal Int32 LastDisci { get; private set; }
        internal Int32 MaxBodu { get; private set; }
        internal String Popis { get; private set; }

        internal Summary(String data) {
            var divided = data.Split(';');
            for (var i = 0; i < 3; i++) {
                MinCena[i] = divided[i].ToInt32();
            }
            // The fourth slot is not read from the data and is set to the lowest possible Int32.
            MinCena[3] = Int32.MinValue;
            FirstDisci = divided[3].ToInt32();
            LastDisci = divided[4].ToInt32();
            MaxBodu = divided[5].ToInt32();
            Popis = divided[6];
        }
    }
}
