/*
 * Helpers for reading a line-based text format and for writing RTF and HTML output. Blank lines
 * and lines starting with ';' count as comments, and '#' is tested without trimming. Text is
 * escaped for RTF or has its spaces made non-breaking for HTML, and numbers are padded with
 * non-breaking spaces for table alignment. File names are resolved against folders held in
 * Settings. StreamWriter extensions write table cells, and InCase supplies the conditional padding
 * that TabHeader uses.
 */
namespace SrLovNS {
	using System;
	using System.IO;
	using System.Text;

	public static class Extensions {
		internal static bool IsComment(this string input) {
			input = input.Trim();
			// Trimming first makes whitespace-only lines empty, so they count as comments just
			// like ';' lines.
			return String.IsNullOrEmpty(input) || input[0] == ';';
		}

		// SPECIAL CASE: should NOT use String.Trim()
		internal static bool IsDisci(this string input) {
			// Leading whitespace is kept, so " #x" does not match.
			return !String.IsNullOrEmpty(input) && input[0] == '#';
		}

		// {, }, \ are escaped by '\\'
		// other unicode characters are encoded as \u1234?
		internal static string ToRtf(this string input) {
			var sb = new StringBuilder(128);
			foreach (var chr in input) {
				var ascii = Convert.ToInt32(chr);
				if (ascii < 128) {
					switch (chr) {
					case '\\':
					case '{':
					case '}':
						sb.Append('\\');
						break;
					}
					sb.Append(chr);
				} else {
					sb.AppendFormat("\\u{0}?", ascii);
				}
			}
			return sb.ToString();
		}

		internal static string ToHtml(this string input) {
			return input.Replace(" ", "&nbsp;");
		}

		internal static int ToInt32(this string input) {
			int result;
			// Null, non-numeric or overflowing input all give 0, so a result of 0 cannot be told
			// apart from a failed parse.
			return Int32.TryParse(input, out result) ? result : 0;
		}

		internal static int ToInt32(this char input) {
			// '7' gives 7 by subtracting the code of '0'; a non-digit gives 0.
			return Char.IsDigit(input) ? input - '0' : 0;
		}

		internal static string TabHeader(this int no) {
			// use "&nbsp;" prefix to align text to "colspan" cell center 
			return String.Format("{1}{0}{1}", no + 1, "&nbsp;".InCase(no < 9));
		}

		internal static string HtmlPad(this int no, int length) {
			// Each pad space becomes two &nbsp; entities: 7 with length 3 gives four &nbsp; then
			// "7".
			return no.ToString().PadLeft(length).Replace(" ", "&nbsp;&nbsp;");
		}

		internal static string InWorkFolder(this string fileName) {
			// fileName is a format string, so any {0} in it is replaced by
			// Settings.WorkFolderShort before the name is joined to Settings.WorkFolder.
			return Path.Combine(Settings.WorkFolder, String.Format(fileName, Settings.WorkFolderShort));
		}

		internal static string InSystemFolder(this string fileName) {
			return Path.Combine(Settings.SystemFolder, fileName);
		}

		internal static bool IsInRange(this int input, int minValue, int maxValue) {
			// Both bounds are inclusive.
			return input >= minValue && input <= maxValue;
		}

		internal static string InCase(this object input, bool condition) {
			return condition ? input.ToString() : String.Empty;
		}


		internal static string InCaseN(this object input, bool condition) {
			// When condition is false this returns "-" instead of an empty string.
			return condition ? input.ToString() : '-'.ToString();
		}

		// HTML writer
		internal static void WriteTd(this StreamWriter stream, object contents) {
			// contents is written through its ToString with no HTML escaping.
			stream.Write("<td>{0}</td>", contents);
		}
		internal static void WriteTd(this StreamWriter stream, object contents, string classValue) {
			stream.Write("<td class=\"{0}\">{1}</td>", classValue, contents);
		}

		internal static void WriteTh(this StreamWriter stream, object contents) {
			stream.Write("<th>{0}</th>", contents);
		}
		internal static void WriteTh(this StreamWriter stream, object contents, string classValue) {
			stream.Write("<th class=\"{0}\">{1}</th>", classValue, contents);
		}

		internal static string ToCsString(this bool val) {
			return val ? "ano" : "ne";
		}
	}
}
