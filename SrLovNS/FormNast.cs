/*
 * Edits program settings in a dialog. The constructor copies each value from Settings into its
 * control, and the OK handler writes them back, calls Vstup.Reset and closes. Storno closes
 * without writing anything, so every edit, including a font picked through the font dialog, stays
 * local to the form until OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace SrLovNS {
    public sealed class FormNast : Form {

        /// <summary>
        /// Font picked in the font dialog, held here and written to Settings only when OK is
        /// pressed.
        /// </summary>
        private Font editorFont;
        private IContainer components;
        private Label KlubLabel;
        private Label ExplorerLabel;
        private TextBox KlubTextBox;
        private TextBox FileManagerTextBox;
        private Button StornoButton;
        private Button OKButton;
        private Label PrintCardLabel;
        private Label XLabel;
        private Label YLabel;
        private TextBox XTiskTextBox;
        private TextBox YTiskTextBox;
        private Button FontButton;
        private CheckBox ContinuousPrintCheckBox;
        private ComboBox PrinterComboBox;
        private Label PrinterLabel;
        private CheckBox LimitniZnamkyCheckBox;
        private CheckBox KontrolaPZCheckBox;
        private CheckBox TiskPZCheckBox;
        private ComboBox KartComboBox;
        private Label KartLabel;
        private CheckBox UpdatingCheckBox;

        public FormNast() {
            InitializeComponent();

            KlubTextBox.Text = Settings.Klub;
            FileManagerTextBox.Text = Settings.FileManager;
            // N1 shows one decimal in the current culture, e.g. 12.345 is displayed as "12.3"; OK
            // parses the text back with the same culture.
            XTiskTextBox.Text = Settings.XTisk.ToString("N1");
            YTiskTextBox.Text = Settings.YTisk.ToString("N1");
            ContinuousPrintCheckBox.Checked = Settings.ContinuousPrint;
            LimitniZnamkyCheckBox.Checked = Settings.LimitniZnamky;
            KontrolaPZCheckBox.Checked = Settings.CheckPZ;
            TiskPZCheckBox.Checked = Settings.PrintPZ;
            UpdatingCheckBox.Checked = Settings.Updating;
            editorFont = Settings.EditorFont;

            HelpRequested += (o, e) => Utils.ShowHelp("ar01s05.html#nastav");

            //  tiskarny
            PrinterComboBox.Items.AddRange(PrinterSettings.InstalledPrinters.Cast<string>().ToArray());
            // If the saved printer is not among the installed ones, no item is selected, and OK
            // then keeps the stored printer.
            PrinterComboBox.SelectedItem = Settings.DefaultPrinter;
            // kartičky
            KartComboBox.Items.AddRange(Directory.GetFiles(Path.Combine(Settings.SystemFolder, "karticky"))
                .Select(x => Path.GetFileNameWithoutExtension(x).ToUpper()).ToArray());
            // The names were upper-cased just above, so this exact-match removal finds the entry
            // whatever the file's case.
            KartComboBox.Items.Remove("CACT");
            // This only selects an entry if KartFile is stored in the same upper-case form without
            // an extension; otherwise nothing is selected.
            KartComboBox.SelectedItem = Settings.KartFile;
        }

        private void FontButton_Click(object sender, EventArgs e) {
            FontDialog fd = new FontDialog {
                Font = editorFont,
                FontMustExist = true,
                ShowEffects = false,
                AllowScriptChange = false,
                FixedPitchOnly = true
            };
            // Cancelling the font dialog keeps the previous font.
            if (fd.ShowDialog() == DialogResult.OK)
                editorFont = fd.Font;
            fd.Dispose();
        }

        private void StornoButton_Click(object sender, EventArgs e) {
            Close();
        }

        private void OKButton_Click(object sender, EventArgs e) {

            float tmp;

            // Text that does not parse leaves the stored value unchanged instead of resetting it.
            if (float.TryParse(XTiskTextBox.Text, out tmp))
                Settings.XTisk = tmp;
            if (float.TryParse(YTiskTextBox.Text, out tmp))
                Settings.YTisk = tmp;
            Settings.Klub = KlubTextBox.Text;
            Settings.FileManager = FileManagerTextBox.Text;
            Settings.ContinuousPrint = ContinuousPrintCheckBox.Checked;
            Settings.LimitniZnamky = LimitniZnamkyCheckBox.Checked;
            Settings.CheckPZ = KontrolaPZCheckBox.Checked;
            Settings.PrintPZ = TiskPZCheckBox.Checked;
            Settings.Updating = UpdatingCheckBox.Checked;
            Settings.EditorFont = editorFont;
            // SelectedItem is null when nothing was selected, so the stored value is kept.
            if (KartComboBox.SelectedItem != null)
                Settings.KartFile = KartComboBox.SelectedItem.ToString();
            if (PrinterComboBox.SelectedItem != null)
                Settings.DefaultPrinter = PrinterComboBox.SelectedItem.ToString();
            // Runs after all settings are written, so it sees the new values.
            Vstup.Reset();
            Close();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AcceptButton and CancelButton make Enter trigger OK and Esc trigger Storno.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormNast));
            this.KlubLabel = new System.Windows.Forms.Label();
            this.ExplorerLabel = new System.Windows.Forms.Label();
            this.KlubTextBox = new System.Windows.Forms.TextBox();
            this.FileManagerTextBox = new System.Windows.Forms.TextBox();
            this.StornoButton = new System.Windows.Forms.Button();
            this.OKButton = new System.Windows.Forms.Button();
            this.PrintCardLabel = new System.Windows.Forms.Label();
            this.XLabel = new System.Windows.Forms.Label();
            this.YLabel = new System.Windows.Forms.Label();
            this.XTiskTextBox = new System.Windows.Forms.TextBox();
            this.YTiskTextBox = new System.Windows.Forms.TextBox();
            this.FontButton = new System.Windows.Forms.Button();
            this.ContinuousPrintCheckBox = new System.Windows.Forms.CheckBox();
            this.PrinterComboBox = new System.Windows.Forms.ComboBox();
            this.PrinterLabel = new System.Windows.Forms.Label();
            this.LimitniZnamkyCheckBox = new System.Windows.Forms.CheckBox();
            this.KontrolaPZCheckBox = new System.Windows.Forms.CheckBox();
            this.TiskPZCheckBox = new System.Windows.Forms.CheckBox();
            this.KartComboBox = new System.Windows.Forms.ComboBox();
            this.KartLabel = new System.Windows.Forms.Label();
            this.UpdatingCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // KlubLabel
            // 
            this.KlubLabel.AutoSize = true;
            this.KlubLabel.Location = new System.Drawing.Point(20, 10);
            this.KlubLabel.Name = "KlubLabel";
            this.KlubLabel.Size = new System.Drawing.Size(56, 13);
            this.KlubLabel.TabIndex = 0;
            this.KlubLabel.Text = "Pořadatel:";
            // 
            // ExplorerLabel
            // 
            this.ExplorerLabel.AutoSize = true;
            this.ExplorerLabel.Location = new System.Drawing.Point(20, 65);
            this.ExplorerLabel.Name = "ExplorerLabel";
            this.ExplorerLabel.Size = new System.Drawing.Size(67, 13);
            this.ExplorerLabel.TabIndex = 1;
            this.ExplorerLabel.Text = "Průzkumník:";
            // 
            // KlubTextBox
            // 
            this.KlubTextBox.Location = new System.Drawing.Point(23, 26);
            this.KlubTextBox.Name = "KlubTextBox";
            this.KlubTextBox.Size = new System.Drawing.Size(343, 20);
            this.KlubTextBox.TabIndex = 2;
            // 
            // FileManagerTextBox
            // 
            this.FileManagerTextBox.Location = new System.Drawing.Point(20, 81);
            this.FileManagerTextBox.Name = "FileManagerTextBox";
            this.FileManagerTextBox.Size = new System.Drawing.Size(346, 20);
            this.FileManagerTextBox.TabIndex = 3;
            // 
            // StornoButton
            // 
            this.StornoButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.StornoButton.Location = new System.Drawing.Point(25, 326);
            this.StornoButton.Name = "StornoButton";
            this.StornoButton.Size = new System.Drawing.Size(89, 25);
            this.StornoButton.TabIndex = 4;
            this.StornoButton.Text = "Storno";
            this.StornoButton.UseVisualStyleBackColor = true;
            this.StornoButton.Click += new System.EventHandler(this.StornoButton_Click);
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(277, 326);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(89, 25);
            this.OKButton.TabIndex = 5;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // PrintCardLabel
            // 
            this.PrintCardLabel.AutoSize = true;
            this.PrintCardLabel.Location = new System.Drawing.Point(17, 275);
            this.PrintCardLabel.Name = "PrintCardLabel";
            this.PrintCardLabel.Size = new System.Drawing.Size(93, 13);
            this.PrintCardLabel.TabIndex = 6;
            this.PrintCardLabel.Text = "Tisk kartiček [mm]";
            // 
            // XLabel
            // 
            this.XLabel.AutoSize = true;
            this.XLabel.Location = new System.Drawing.Point(20, 294);
            this.XLabel.Name = "XLabel";
            this.XLabel.Size = new System.Drawing.Size(17, 13);
            this.XLabel.TabIndex = 7;
            this.XLabel.Text = "X:";
            // 
            // YLabel
            // 
            this.YLabel.AutoSize = true;
            this.YLabel.Location = new System.Drawing.Point(146, 294);
            this.YLabel.Name = "YLabel";
            this.YLabel.Size = new System.Drawing.Size(17, 13);
            this.YLabel.TabIndex = 8;
            this.YLabel.Text = "Y:";
            // 
            // XTiskTextBox
            // 
            this.XTiskTextBox.Location = new System.Drawing.Point(44, 291);
            this.XTiskTextBox.Name = "XTiskTextBox";
            this.XTiskTextBox.Size = new System.Drawing.Size(65, 20);
            this.XTiskTextBox.TabIndex = 9;
            // 
            // YTiskTextBox
            // 
            this.YTiskTextBox.Location = new System.Drawing.Point(173, 291);
            this.YTiskTextBox.Name = "YTiskTextBox";
            this.YTiskTextBox.Size = new System.Drawing.Size(65, 20);
            this.YTiskTextBox.TabIndex = 10;
            // 
            // FontButton
            // 
            this.FontButton.Location = new System.Drawing.Point(277, 263);
            this.FontButton.Name = "FontButton";
            this.FontButton.Size = new System.Drawing.Size(89, 25);
            this.FontButton.TabIndex = 11;
            this.FontButton.Text = "Písmo";
            this.FontButton.UseVisualStyleBackColor = true;
            this.FontButton.Click += new System.EventHandler(this.FontButton_Click);
            // 
            // ContinuousPrintCheckBox
            // 
            this.ContinuousPrintCheckBox.AutoSize = true;
            this.ContinuousPrintCheckBox.Location = new System.Drawing.Point(20, 190);
            this.ContinuousPrintCheckBox.Name = "ContinuousPrintCheckBox";
            this.ContinuousPrintCheckBox.Size = new System.Drawing.Size(128, 17);
            this.ContinuousPrintCheckBox.TabIndex = 13;
            this.ContinuousPrintCheckBox.Text = "Průběžný tisk diplomů";
            this.ContinuousPrintCheckBox.UseVisualStyleBackColor = true;
            // 
            // PrinterComboBox
            // 
            this.PrinterComboBox.FormattingEnabled = true;
            this.PrinterComboBox.Location = new System.Drawing.Point(20, 236);
            this.PrinterComboBox.Name = "PrinterComboBox";
            this.PrinterComboBox.Size = new System.Drawing.Size(229, 21);
            this.PrinterComboBox.TabIndex = 15;
            // 
            // PrinterLabel
            // 
            this.PrinterLabel.AutoSize = true;
            this.PrinterLabel.Location = new System.Drawing.Point(20, 220);
            this.PrinterLabel.Name = "PrinterLabel";
            this.PrinterLabel.Size = new System.Drawing.Size(89, 13);
            this.PrinterLabel.TabIndex = 16;
            this.PrinterLabel.Text = "Tiskárna:";
            // 
            // LimitniZnamkyCheckBox
            // 
            this.LimitniZnamkyCheckBox.AutoSize = true;
            this.LimitniZnamkyCheckBox.Location = new System.Drawing.Point(20, 167);
            this.LimitniZnamkyCheckBox.Name = "LimitniZnamkyCheckBox";
            this.LimitniZnamkyCheckBox.Size = new System.Drawing.Size(143, 17);
            this.LimitniZnamkyCheckBox.TabIndex = 17;
            this.LimitniZnamkyCheckBox.Text = "Zvýraznit limitní výsledky";
            this.LimitniZnamkyCheckBox.UseVisualStyleBackColor = true;
            // 
            // KontrolaPZCheckBox
            // 
            this.KontrolaPZCheckBox.AutoSize = true;
            this.KontrolaPZCheckBox.Location = new System.Drawing.Point(20, 144);
            this.KontrolaPZCheckBox.Name = "KontrolaPZCheckBox";
            this.KontrolaPZCheckBox.Size = new System.Drawing.Size(163, 17);
            this.KontrolaPZCheckBox.TabIndex = 18;
            this.KontrolaPZCheckBox.Text = "Kontrola pomocných známek";
            this.KontrolaPZCheckBox.UseVisualStyleBackColor = true;
            // 
            // TiskPZCheckBox
            // 
            this.TiskPZCheckBox.AutoSize = true;
            this.TiskPZCheckBox.Location = new System.Drawing.Point(19, 121);
            this.TiskPZCheckBox.Name = "TiskPZCheckBox";
            this.TiskPZCheckBox.Size = new System.Drawing.Size(144, 17);
            this.TiskPZCheckBox.TabIndex = 19;
            this.TiskPZCheckBox.Text = "Tisk pomocných známek";
            this.TiskPZCheckBox.UseVisualStyleBackColor = true;
            // 
            // KartComboBox
            // 
            this.KartComboBox.FormattingEnabled = true;
            this.KartComboBox.Location = new System.Drawing.Point(223, 134);
            this.KartComboBox.Name = "KartComboBox";
            this.KartComboBox.Size = new System.Drawing.Size(121, 21);
            this.KartComboBox.TabIndex = 22;
            // 
            // KartLabel
            // 
            this.KartLabel.AutoSize = true;
            this.KartLabel.Location = new System.Drawing.Point(220, 112);
            this.KartLabel.Name = "KartLabel";
            this.KartLabel.Size = new System.Drawing.Size(149, 13);
            this.KartLabel.TabIndex = 23;
            this.KartLabel.Text = "Typ kartičky lovecké upotřeb.";
            // 
            // UpdatingCheckBox
            // 
            this.UpdatingCheckBox.AutoSize = true;
            this.UpdatingCheckBox.Location = new System.Drawing.Point(223, 190);
            this.UpdatingCheckBox.Name = "UpdatingCheckBox";
            this.UpdatingCheckBox.Size = new System.Drawing.Size(142, 17);
            this.UpdatingCheckBox.TabIndex = 24;
            this.UpdatingCheckBox.Text = "Automatické aktualizace";
            this.UpdatingCheckBox.UseVisualStyleBackColor = true;
            // 
            // FormNast
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.StornoButton;
            this.ClientSize = new System.Drawing.Size(385, 387);
            this.Controls.Add(this.UpdatingCheckBox);
            this.Controls.Add(this.KartLabel);
            this.Controls.Add(this.KartComboBox);
            this.Controls.Add(this.TiskPZCheckBox);
            this.Controls.Add(this.KontrolaPZCheckBox);
            this.Controls.Add(this.LimitniZnamkyCheckBox);
            this.Controls.Add(this.PrinterLabel);
            this.Controls.Add(this.PrinterComboBox);
            this.Controls.Add(this.ContinuousPrintCheckBox);
            this.Controls.Add(this.FontButton);
            this.Controls.Add(this.YTiskTextBox);
            this.Controls.Add(this.XTiskTextBox);
            this.Controls.Add(this.YLabel);
            this.Controls.Add(this.XLabel);
            this.Controls.Add(this.PrintCardLabel);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.StornoButton);
            this.Controls.Add(this.FileManagerTextBox);
            this.Controls.Add(this.KlubTextBox);
            this.Controls.Add(this.ExplorerLabel);
            this.Controls.Add(this.KlubLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormNast";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Nastavení";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
