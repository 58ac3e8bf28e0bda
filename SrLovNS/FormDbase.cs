/*
 * Keeps a card file of dogs in Kartoteka.txt in the system folder, in the same KEY=VALUE format as
 * Psi.txt. ReadRecords splits a file into records, starting a new one at each JMENO line and
 * keeping only the Klice keys. Value reads one key back from a record. UlozitPsy merges the work
 * folder's Psi.txt into the card file, and the dialog lists the cards and appends a selected one
 * to Psi.txt. NactiKarty fills KartyListBox, so it must run after InitializeComponent and again
 * after each save so that the list matches karty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace SrLovNS {
    /// <summary>
    /// The card index (Kartotéka): dogs kept in system/Kartoteka.txt in the Psi.txt format, identity
    /// keys only. A card is added to the trial's Psi.txt; the trial's dogs are stored as cards.
    /// </summary>
    public sealed class FormDbase : Form {
        /// <summary>
        /// Only these identity keys go into a card; trial keys such as LOS, ZNAMKY or PRIZNAKY are
        /// dropped by ReadRecords.
        /// </summary>
        static readonly String[] Klice = { "JMENO", "POHLAVI", "PLEMENO", "CISLO", "IDENT", "NAROZEN", "OTEC", "MATKA", "CHOVNY", "MAJITEL", "ADRESA", "VUDCE" };
        /// <summary>
        /// Cards in file order; card i is item i of KartyListBox, which PridatButton_Click relies
        /// on.
        /// </summary>
        List<List<String>> karty;
        private ListBox KartyListBox;
        private Button PridatButton;
        private Button UlozitButton;
        private Button ZavritButton;

        public FormDbase() {
            InitializeComponent();
            NactiKarty();
        }

        static String KartotekaFile => "Kartoteka.txt".InSystemFolder();

        /// <summary>The dogs of a file in the Psi.txt format, each from its JMENO line.</summary>
        internal static List<List<String>> ReadRecords(String fileName) {
            var records = new List<List<String>>();
            // A missing file yields an empty list instead of the SrlException that the check
            // inside ProcessFileData would raise.
            if (File.Exists(fileName))
                Utils.ProcessFileData(fileName, (key, value) => {
                    if (key == "JMENO")
                        records.Add(new List<String>());
                    // Keys that come before the first JMENO have no record to join and are
                    // skipped.
                    if (records.Count > 0 && Klice.Contains(key))
                        records.Last().Add(key + "=" + value);
                });
            return records;
        }

        internal static String Value(List<String> record, String key) {
            // Matching on the key plus '=' keeps a key from matching a longer key that starts with
            // it. If a key repeats, the first line wins; a missing key gives an empty string.
            String line = record.FirstOrDefault(x => x.StartsWith(key + "="));
            return line == null ? String.Empty : line.Substring(key.Length + 1).Trim();
        }

        /// <summary>Stores the dogs of Psi.txt as cards, replacing a card with the same CISLO.</summary>
        internal static void UlozitPsy(String psiFile) {
            List<List<String>> karty = ReadRecords(KartotekaFile);
            foreach (List<String> pes in ReadRecords(psiFile)) {
                String cislo = Value(pes, "CISLO");
                // A dog with an empty CISLO can't be matched, so it is always added, even if it is
                // already on a card.
                if (cislo.Length > 0)
                    karty.RemoveAll(k => Value(k, "CISLO") == cislo);
                karty.Add(pes);
            }
            // The whole file is rewritten, with a blank line after each card's lines.
            File.WriteAllLines(KartotekaFile, karty.SelectMany(k => k.Concat(new[] { String.Empty })), Encoding.Default);
        }

        void NactiKarty() {
            karty = ReadRecords(KartotekaFile);
            KartyListBox.Items.Clear();
            KartyListBox.Items.AddRange(karty.Select(k => String.Format("{0}  ({1}, {2})", Value(k, "JMENO"), Value(k, "PLEMENO"), Value(k, "CISLO"))).ToArray());
        }

        private void PridatButton_Click(object sender, EventArgs e) {
            if (KartyListBox.SelectedIndex < 0)
                return;
            // The leading blank line separates the card from the last dog already in Psi.txt.
            File.AppendAllLines("Psi.txt".InWorkFolder(), new[] { String.Empty }.Concat(karty[KartyListBox.SelectedIndex]), Encoding.Default);
            MessageBox.Show("Pes přidán do Psi.txt.", Program.Version);
        }

        private void UlozitButton_Click(object sender, EventArgs e) {
            UlozitPsy("Psi.txt".InWorkFolder());
            NactiKarty();
            MessageBox.Show("Psi uloženi do kartotéky.", Program.Version);
        }

        private void InitializeComponent() {
            KartyListBox = new ListBox();
            PridatButton = new Button();
            UlozitButton = new Button();
            ZavritButton = new Button();
            SuspendLayout();

            KartyListBox.Location = new Point(12, 12);
            KartyListBox.Name = "KartyListBox";
            KartyListBox.Size = new Size(400, 290);
            KartyListBox.TabIndex = 0;
            KartyListBox.DoubleClick += PridatButton_Click;

            PridatButton.Location = new Point(12, 312);
            PridatButton.Name = "PridatButton";
            PridatButton.Size = new Size(120, 25);
            PridatButton.TabIndex = 1;
            PridatButton.Text = "Přidat";
            PridatButton.UseVisualStyleBackColor = true;
            PridatButton.Click += PridatButton_Click;

            UlozitButton.Location = new Point(152, 312);
            UlozitButton.Name = "UlozitButton";
            UlozitButton.Size = new Size(120, 25);
            UlozitButton.TabIndex = 2;
            UlozitButton.Text = "Uložit";
            UlozitButton.UseVisualStyleBackColor = true;
            UlozitButton.Click += UlozitButton_Click;

            ZavritButton.DialogResult = DialogResult.Cancel;
            ZavritButton.Location = new Point(292, 312);
            ZavritButton.Name = "ZavritButton";
            ZavritButton.Size = new Size(120, 25);
            ZavritButton.TabIndex = 3;
            ZavritButton.Text = "Zavřít";
            ZavritButton.UseVisualStyleBackColor = true;

            CancelButton = ZavritButton;
            ClientSize = new Size(424, 350);
            Controls.Add(KartyListBox);
            Controls.Add(PridatButton);
            Controls.Add(UlozitButton);
            Controls.Add(ZavritButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormDbase";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Kartotéka";
            ResumeLayout(false);
        }
    }
}
