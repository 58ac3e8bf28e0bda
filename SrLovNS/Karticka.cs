/*
 * Prints one participant's card onto a pre-printed form, placing text at coordinates read from a
 * layout file in the karticky folder. The constructor feeds that file through InitDelegate, which
 * records the X offset, attaches the page handler for the card type and stores one position per
 * field key. Print stores the participant for the handler to read, and DrawIf draws each value
 * only if the layout defines its key. Fonts, the print document and the page flag live for the
 * object's lifetime.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Collections.Generic;

namespace SrLovNS
{
    public sealed class Karticka : IDisposable
    {
        private const string crossOut = "XXX";
        private float offsetX = 0;
        private Graphics graphics;
        private TUcastnik ucastnik;
        private bool isFirstPage = true;
        private bool disposed;
        private readonly Dictionary<string, PointF> positionDict = new Dictionary<string, PointF>();
        private readonly Font Arial12 = new Font("Arial", 12);
        private readonly Font Arial12Bold = new Font("Arial", 12, FontStyle.Bold);
        private readonly Font Arial10 = new Font("Arial", 10);
        private readonly Font Arial9 = new Font("Arial", 9);
        private readonly PrintDocument karticka = new PrintDocument() { PrintController = new StandardPrintController() };
        #region constructor & init
        internal Karticka(string fn)
        {
            Utils.ProcessFileData(Path.Combine(Settings.SystemFolder, "karticky", fn + ".txt"), InitDelegate);
            Utils.PageOrientation(true);
        }
        private void InitDelegate(string itemName, string itemValue)
        {
            switch (itemName)
            {
                case "SIRKA":
                    // The offset is zero unless XTisk is at least 20. For example, a value of 100
                    // gives (148 - 100) / 2 = 24. It is added when each position is stored, so it
                    // only affects keys that come after SIRKA in the file.
                    offsetX = Settings.XTisk < 20 ? 0 : (148 - Convert.ToSingle(itemValue)) / 2;
                    break;
                // Only CACT or LOVU attaches a page handler. Any other value leaves the document
                // with nothing to draw.
                case "TYP":
                    if (itemValue == "CACT")
                        karticka.PrintPage += new PrintPageEventHandler(KartCact_PrintPage);
                    if (itemValue == "LOVU")
                        karticka.PrintPage += new PrintPageEventHandler(KartLovU_PrintPage);
                    break;
                default:
                    // Values have the form "x;y". For example, "4;10" with XTisk, YTisk and
                    // offsetX all 0 becomes (4 * 3.937, 10 * 3.937) = (15.748, 39.37). A repeated
                    // key makes Add throw.
                    int ix = itemValue.IndexOf(';');
                    positionDict.Add(itemName, new PointF((Convert.ToSingle(itemValue.Substring(0, ix)) + Settings.XTisk + offsetX) * 3.937f, (Convert.ToSingle(itemValue.Substring(ix + 1)) + Settings.YTisk) * 3.937f));
                    break;
            }
        }
        internal void Print(TUcastnik u)
        {
            // The page handlers read ucastnik, so it has to be set before printing starts.
            ucastnik = u;
            try
            {
                karticka.Print();
            }
            catch (InvalidPrinterException e)
            {
                Utils.Problem(e.Message);
            }
        }
        #endregion
        #region CACT
        private void KartCact_PrintPage(object sender, PrintPageEventArgs e)
        {
            graphics = e.Graphics;
            DrawIf(Vstup.OficialniNazev, Arial12, "OFICNAZEV");
            DrawIf(ucastnik.Jmeno, Arial12Bold, "JMENO");
            DrawIf(ucastnik.Plemeno, Arial12, "PLEMENO");
            DrawIf(ucastnik.CisloZapisu, Arial10, "CISLO");
            DrawIf(ucastnik.Vudce, Arial12, "VUDCE");

            DrawIf(Vstup.Misto, Arial12, "MISTO");
            DrawIf(Vstup.Today, Arial10, "DNES");
            DrawIf(Vstup.VrchniRozhodci, Arial10, "VRCHROZHOD");
        }
        #endregion
        #region LOVU
        private void KartLovU_PrintPage(object sender, PrintPageEventArgs e)
        {
            graphics = e.Graphics;
            // HasMorePages is never set, so each Print call prints one page. Because isFirstPage
            // persists between calls, alternate Print calls draw the front side and then the back
            // side.
            if (isFirstPage)
            {
                DrawIf(Vstup.PovCislo, Arial9, "POVCISLO");
                DrawIf(Vstup.PovZedne, Arial9, "POVZEDNE");
                DrawIf(Vstup.PovCj, Arial9, "POVCJ");
                DrawIf(ucastnik.Jmeno, Arial10, "JMENO");
                DrawIf(ucastnik.Plemeno, Arial10, "PLEMENO");
                DrawIf(ucastnik.CisloZapisu, Arial10, "CISLO");
                // Values shorter than 10 characters go to TETOV. For example, "12345" is placed at
                // TETOV and a 15-character value at IDENTIF.
                DrawIf(ucastnik.Identifikace, Arial10, (ucastnik.Identifikace.Length < 10) ? "TETOV" : "IDENTIF");
            }
            else
            {
                DrawIf(Vstup.OficialniNazev, Arial10, "OFICNAZEV");
                DrawIf(Vstup.Datum, Arial10, "DATUM");
                DrawIf(crossOut, Arial9, "NEOBSTAL");
                // Each letter picks a suffix. With Flags "AC", the keys are FLAGA_N, FLAGB_A,
                // FLAGC_N and FLAGD_A, and the cross-out mark is drawn at each one the layout
                // defines.
                for (char c = 'A'; c <= 'D'; c++)
                    DrawIf(crossOut, Arial9, string.Format("FLAG{0}_{1}", c, ucastnik.ZkusebniRad.Flags.Contains(c) ? 'N' : 'A'));
                DrawIf(Vstup.Misto, Arial10, "MISTO");
                DrawIf(Vstup.Today, Arial10, "DNES");
                DrawIf(Vstup.VrchniRozhodci, Arial10, "VRCHROZHOD");
                DrawIf(Vstup.PovOsoba, Arial10, "ZASTUPCE");
            }
            isFirstPage = !isFirstPage;
        }
        #endregion
        /// <summary>
        /// A key missing from the layout skips the field silently, so the layout file decides which
        /// fields appear.
        /// </summary>
        private void DrawIf(string text, Font fnt, string key)
        {
            if (positionDict.ContainsKey(key))
                graphics.DrawString(text, fnt, Brushes.Black, positionDict[key]);
        }
        #region IDisposable implementation
        public void Dispose()
        {
            // The disposed flag makes any later call do nothing.
            if (!disposed)
            {
                if (graphics != null)
                    graphics.Dispose();
                karticka.Dispose();
                Arial12.Dispose();
                Arial12Bold.Dispose();
                Arial10.Dispose();
                Arial9.Dispose();
            }
            disposed = true;
        }
        #endregion
    }
}
