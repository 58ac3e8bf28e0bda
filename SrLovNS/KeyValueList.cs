/*
 * Parses text into a map from key to value, either from one string split at ';' or from a file
 * read line by line. Both factories pass their pieces to FillData, which trims each piece and
 * splits it at the first '='. Lookups return an empty string when a key is absent, so callers get
 * no null back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SrLovNS {
    public sealed class KeyValueList {
        /// <summary>
        /// Split is called on data directly, so data must not be null.
        /// </summary>
        internal static KeyValueList CreateFromString(String data) {
            var retval = new KeyValueList();
            retval.FillData(data.Split(';'));
            return retval;
        }
        internal static KeyValueList CreateFromFile(String fileName) {
            Utils.CheckFile(fileName, true);
            var retval = new KeyValueList();
            retval.FillData(File.ReadAllLines(fileName, Encoding.Default));
            return retval;
        }
        private void FillData(String[] itemArray) {
            foreach (var item in itemArray) {
                var trimmed = item.Trim();
                var divider = trimmed.IndexOf('=');
                // Lines without a key before '=' or marked as comments are skipped, and only the
                // first '=' splits key from value.
                if (divider > 0 && !trimmed.IsComment()) {
                    var title = trimmed.Substring(0, divider);
                    try {
                        // Example: piece " a=b=c " gives key "a" and value "b=c". With a duplicate
                        // key, Add throws, the first value stays and a problem is reported.
                        seznam.Add(title, trimmed.Substring(divider + 1));
                    }
                    catch (ArgumentException) {
                        Utils.Problem("Klíč '" + title + "' v seznamu již existuje.");
                    }
                }
            }
        }
        private readonly Dictionary<String, String> seznam = new Dictionary<String, String>();
        /// <summary>
        /// A null key also yields an empty string.
        /// </summary>
        internal String Fetch(String key) => key == null || !seznam.TryGetValue(key, out String item) ? String.Empty : item;
        internal String Fetch(Char key) => Fetch(key.ToString());
        /// <summary>
        /// Returns the value of the first of the participant's flags, in enumeration order, that
        /// exists as a key.
        /// </summary>
        internal String FetchFlags(TUcastnik ucastnik) {
            foreach(var cflag in ucastnik.Flags) {
                if(seznam.TryGetValue(cflag.ToString(), out String item)) {
                    return item;
                }
            }
            return String.Empty;
        }
        /// <summary>
        /// Joins the first character of every key in dictionary enumeration order. Keys are never
        /// empty because FillData requires divider &gt; 0.
        /// </summary>
        internal String KeyString {
            get {
                var retval = new StringBuilder(128);
                foreach (var klic in seznam.Keys) {
                    retval.Append(klic[0]);
                }
                return retval.ToString();
            }
        }
    }
}
