/*
 * Describes a discipline whose data is either one plain string or, when longer than nine
 * characters, a set of ';'-separated variants keyed by their first character. dataObj holds
 * whichever form applies, and IsVariant, GetRawData and CommentsList switch on it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SrLovNS {
    public sealed class TDisciplina {
        private readonly object dataObj;
        private Dictionary<char,String> DataDict => dataObj as Dictionary<char,String>;
        private String DataString => dataObj as String;
        internal String Cislo { get; private set; }
        internal String Nazev { get; private set; }
        internal String Abbreviation { get; private set; }
        internal String ZkracenyNazev { get; private set; }
        internal Boolean IsVariant => !(dataObj is String);
        internal Int32 PzFlags;
        internal TDisciplina(String cislo, String nazev, String zkratka, String zkracenyNazev, String data) {
            Cislo = cislo;
            Nazev = nazev;
            Abbreviation = zkratka;
            ZkracenyNazev = zkracenyNazev;
            if (data.Length > 9) {
                dataObj = new Dictionary<char,String>();
                // Each piece stores everything from index 2 on. PzFlags is read from piece index
                // 9, which is index 7 of the stored value, as in the plain case. Every piece
                // overwrites it, so the last piece wins.
                foreach (var p in data.Split(';')) {
                    DataDict.Add(p[0], p.Substring(2));
PzFlags = Int32.Parse(p.Substring(9, 2), NumberStyles.AllowHexSpecifier);
                }
            } else {
                dataObj = data;
// The two characters at index 7 are read as hex, so "1F" gives 31.
PzFlags = Int32.Parse(data.Substring(7, 2), NumberStyles.AllowHexSpecifier);
            }
        }
        internal String GetRawData(char volba) {
            if (IsVariant) {
                // A missing key leaves zaznam null.
                DataDict.TryGetValue(volba, out String zaznam);
                return zaznam;
            } else if (volba == '.') {
                return DataString;
            }
            return null;
        }
        internal String CommentsList {
            get {
                if (IsVariant) {
                    var sb = new StringBuilder(64);
                    foreach (var p in DataDict) {
                        if (p.Key != '.') {
                            // Index 9 of the stored value is piece index 11, just past the two hex
                            // flag digits.
                            sb.AppendFormat("{0} = {1}, ", p.Key, p.Value.Substring(9));
                        }
                    }
                    Utils.TrimComma(ref sb);
                    return sb.ToString();
                }
                return String.Empty;
            }
        }
    }
}
