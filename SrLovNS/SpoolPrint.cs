using System;
using System.Collections.Generic;

namespace SrLovNS {
    /// <summary>Collects the per-dog sheets of one run and prints them together.</summary>
    public sealed class SpoolPrint {
        readonly List<String> soubory = new List<String>();

        internal void Add(String fileName) {
            soubory.Add(fileName);
        }

        internal void Print(Int32 copies, Boolean landscape) {
            foreach (String fileName in soubory)
                Utils.PrintHtmlFile(fileName, landscape, copies);
            soubory.Clear();
        }
    }
}
