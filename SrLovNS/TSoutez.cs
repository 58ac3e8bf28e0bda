/*
 * Pairs two result records. A competitor has started when both places are below 100, the default,
 * and has finished when both are below 99.
 */
using System;

namespace SrLovNS {
    public sealed class TSoutez {
        internal Boolean DoselSoutez => SoutezData[0].Poradi < 99 && SoutezData[1].Poradi < 99;
        internal Boolean Startoval => SoutezData[0].Poradi < 100 && SoutezData[1].Poradi < 100;
        internal TSoutezData[] SoutezData = new TSoutezData[2] { new TSoutezData(), new TSoutezData() };
    }
}
