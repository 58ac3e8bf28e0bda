/*
 * Runs the main window of the trial program. The drop-down lists the subfolders of
 * Settings.SrlFolder, and choosing one stores it in Settings.WorkFolderShort, resets Vstup and
 * recalculates which buttons are enabled. Most print and view handlers follow the same order:
 * initialise Vstup at the level the output needs, build a LINQ query over Vstup.Ucastnici, usually
 * pass it to Vstup.SetPoradi, have Tabulky or Zpravy write a file into the work folder, then print
 * or open that file. Errors arrive as SrlException and go to SrlExHandling. The filterName field
 * is shared state that the name-filter menu items set around a synchronous PerformClick, so the
 * same button handlers can also run filtered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.IO;

namespace SrLovNS {
/// <summary>
/// Main window. It selects the trial folder and starts each print, view and edit action on the data
/// loaded through Vstup.
/// </summary>
public sealed class MainForm : Form {

  /// <summary>
  /// Container that owns the context menu strips created in InitializeComponent; Dispose releases
  /// them through it.
  /// </summary>
  private IContainer components;
  private Label TitleLabel;
  private Button TabRozhSouhrnButton;
  private Button TabRozhJedButton;
  private Button TabCelkButton;
  private Button SoudTabButton;
  private Button DiplomyButton;
  private Button TabSoutezButton;
  private Button ExplorerButton;
  private Button NoveZkouskyButton;
  private Button EditPsiButton;
  private Button EditZkouskyButton;
  private Button TabPlatbyButton;
  private Button TiskKartButton;
  private Button ZpravaVRButton;
  private Button NapovedaButton;
  private Button SettingsButton;
  private Button EndButton;
  private Button KartotekaButton;
  /// <summary>
  /// Lists the trial folder names, and its selection is the current work folder.
  /// </summary>
  private ComboBox ZkouskyComboBox;
  private PictureBox LogoPictureBox;
  private Button TabPrubeznaButton;
  private Button TiskLuButton;
  private Label CountLabel;
  private ContextMenuStrip contextMenuStripTabPlatby;
  private ToolStripMenuItem tabPlatbyToolStripMenuItem;
  private ToolStripMenuItem tabFotoToolStripMenuItem;
  private ContextMenuStrip contextMenuStripTabPrubezna;
  private ToolStripMenuItem tiskToolStripMenuItem;
  private ToolStripMenuItem zobrazeniToolStripMenuItem;
  private ContextMenuStrip contextMenuStripTabCelk;
  private ToolStripMenuItem tiskToolStripMenuItem1;
  private ToolStripMenuItem zobrazeniToolStripMenuItem1;
  private ContextMenuStrip contextMenuStripTabSoutez;
  private ToolStripMenuItem tiskToolStripMenuItem2;
  private ToolStripMenuItem zobrazeniToolStripMenuItem2;
  private ContextMenuStrip contextMenuStripExplorer;
  private ToolStripMenuItem workFolderToolStripMenuItem;
  private ToolStripMenuItem systemFolderToolStripMenuItem;
  /// <summary>
  /// Shared by TabRozhJedButton and SoudTabButton; its items find the button to click through
  /// SourceControl, the control the menu was opened on.
  /// </summary>
  private ContextMenuStrip contextMenuStripFilter;
  private ToolStripMenuItem filterTiskStripMenuItem;
  private ToolStripMenuItem filterNameStripMenuItem;
  /// <summary>
  /// Menu of DiplomyButton with three runs: plain print, print by name, and the run with the
  /// competition name emptied.
  /// </summary>
  private ContextMenuStrip contextMenuStripDiplomy;
  private ToolStripMenuItem diplomyTiskStripMenuItem;
  private ToolStripMenuItem diplomyNameStripMenuItem;
  private ToolStripMenuItem diplomyZkouskyStripMenuItem;

  /// <summary>
  /// enteredName keeps the last typed name as the default for the next prompt. filterName stays
  /// empty except during a filtered click.
  /// </summary>
  private string enteredName = string.Empty, filterName = string.Empty;

//=============================================================================

  public MainForm() {
    // The controls must exist before the lines below touch the combo box and the label.
    InitializeComponent();
    Text = Program.Version;
    // F1 pressed in the form raises HelpRequested, which opens the same help as NapovedaButton.
    HelpRequested += NapovedaButton_Click;

    // The handler is attached before the initial selection is made, so selecting the saved folder
    // runs Reset and EnableButtons. If that folder is not in the list, nothing gets selected and
    // the buttons keep their designer state, disabled.
    ZkouskyComboBox.SelectedValueChanged += ZkouskyComboBox_SelectedValueChanged;
    // GetDirectories returns full paths, so only the last path segment is kept as the item text;
    // the designer's Sorted flag keeps the list in alphabetical order.
    ZkouskyComboBox.Items.AddRange(Array.ConvertAll(Directory.GetDirectories(Settings.SrlFolder), x => Path.GetFileName(x)));
    // The system folder sits beside the trial folders but is not a trial. Remove needs an exact,
    // case-sensitive match.
    ZkouskyComboBox.Items.Remove("system");
    // Clears the designer placeholder text; EnableButtons writes the participant count once a
    // folder is selected.
    CountLabel.Text = string.Empty;
    ZkouskyComboBox.SelectedItem = Settings.WorkFolderShort;
  }

//=============================================================================

  private void TabRozhSouhrnButton_Click(object sender, EventArgs e) {
    try {
      // If initialisation throws an SrlException, the catch ends the action before the copies
      // prompt is shown.
      Vstup.InitZkouska();
      int copies = Utils.InputCopiesNumber("Tabulka pro rozhodčí souhrnná");
      // The query is deferred and is evaluated only when TabRozhSouhrnna enumerates it, in draw
      // order by Los.
      IEnumerable<TUcastnik> query = Vstup.Ucastnici
        .OrderBy(ucastnik => ucastnik.Los);
      Tabulky.TabRozhSouhrnna(query, Vstup.IsLosEntered);
      Utils.PrintHtmlFile(Extensions.InWorkFolder("Tab_rozhodci.html"), false, copies);
    }
    catch (SrlException ex) { SrlExHandling(ex); }
  }

//-----------------------------------------------------------------------------

  private void TabRozhJedButton_Click(object sender, EventArgs e) {
    // Created outside the try. Each sheet is queued in the loop and the whole batch is printed
    // once at the end, so an exception in the loop skips the Print call.
    var spoolPrint = new SpoolPrint();
    try {
      Vstup.InitZkouska();
      IEnumerable<TUcastnik> query;
      // The leader-name order is offered only without a name filter; a filtered run always uses
      // draw order.
      if (string.IsNullOrEmpty(filterName) && Utils.Question("Tisk podle jména vůdce? (Ne = podle losu/zadání)"))
        query = Vstup.Ucastnici.OrderBy(ucastnik => ucastnik.Vudce);
      else
        query = Vstup.Ucastnici
          .Where(ucastnik => ucastnik.JmenoStarts(filterName))
          .OrderBy(ucastnik => ucastnik.Los);
      // The lambdas read the filterName field when the query is enumerated, here and again in the
      // foreach. Both happen inside this click, while a filtered run still has the name set.
      Vstup.SetPoradi(query);

      int copies = Utils.InputCopiesNumber("Tabulky pro rozhodčí - jednotlivé");
      // Each enumeration re-runs the Where and OrderBy, so the sequence matches the one passed to
      // SetPoradi as long as Vstup.Ucastnici is unchanged in between.
      foreach (TUcastnik ucastnik in query) {
        // The PZ sheet is used only when PZ marks are on and this participant's ruleset actually
        // lists PZ items; otherwise the plain sheet is produced.
        if (Vstup.PZnamky && ucastnik.ZkusebniRad.PzList.Any())
          Tabulky.TabRozhJednotlivaPZ(ucastnik, Vstup.IsLosEntered);
        else
          Tabulky.TabRozhJednotliva(ucastnik, Vstup.IsLosEntered);
        // The sheet is queued by its RozhFileName inside the work folder, one file per
        // participant.
        spoolPrint.Add(Extensions.InWorkFolder(ucastnik.RozhFileName));
      }
      // One print job covers all queued sheets and passes the requested copy count.
      spoolPrint.Print(copies, true);
    }
    catch (SrlException ex) { SrlExHandling(ex); }
  }

//-----------------------------------------------------------------------------

  private void TabCelkButton_Click(object sender, EventArgs e) {
    try {
      // Both table variants are built before the copies prompt; Tab_celkova.html is the file
      // printed here.
      CreateTabCelkova();
      int copies = Utils.InputCopiesNumber("Celková tabulka");
      Utils.PrintHtmlFile(Extensions.InWorkFolder("Tab_celkova.html"), false, copies);
    }
    catch (SrlException ex) { SrlExHandling(ex); }
  }

//-----------------------------------------------------------------------------

  private void TabCelkToolStripMenuItem_Click(object sender, EventArgs e) {
    try {
      CreateTabCelkova();
      // Opens the file in a viewer instead of printing, so no copy count is asked.
      Utils.ViewHtmlFile(Extensions.InWorkFolder("Tab_web_{0}.html"));
    }
    catch (SrlException ex) { SrlExHandling(ex); }
  }

//-----------------------------------------------------------------------------

  private static void CreateTabCelkova() {
    // Uses the complete initialisation, the same level used by the judge sheets, diplomas and
    // reports.
    Vstup.InitZkouskaComplete();
    IEnumerable<TUcastnik> query = Vstup.Ucastnici
      .OrderBy(ucastnik => ucastnik);
    Vstup.SetPoradi(query);
    // Selects the generator by the exact TypZkousek string, and any other value falls to the
    // generic table.
    switch (Vstup.TypZkousek) {
      // Each table type is generated twice, with true and with false. Printing and viewing open
      // different files (Tab_celkova.html and Tab_web_{0}.html), so both calls are needed
      // whichever one is used.
      case "OVVR":
        Tabulky.TabCelkovaOvvr(query, true);
        Tabulky.TabCelkovaOvvr(query, false);
        break;
      case "CMKP":
        Tabulky.TabCelkovaMemKP(query, true);
        Tabulky.TabCelkovaMemKP(query, false);
        break;
      case "CZN":
        Tabulky.TabCelkovaZN(query, true);
        Tabulky.TabCelkovaZN(query, false);
        break;
      default:
        // SubTotal is passed to both calls, so the printed and the viewed tables use the same
        // setting.
        Tabulky.TabCelkova(query, true, Vstup.SubTotal);
        Tabulky.TabCelkova(query, false, Vstup.SubTotal);
        break;
    }
  }

//-----------------------------------------------------------------------------

  private void SoudTabButton_Click(object sender, EventArgs e) {
    try {
      Vstup.InitZkouskaComplete();
      // A name filter forces printAll, so a named dog that did not pass still gets its sheet.
      // Otherwise the user chooses all or only successful participants.
      bool printAll = !string.IsNullOrEmpty(filterName) || Utils.Question("Tisk všech účastníků? (Ne = jen úspěšných)");
      // Asked after the all-or-successful choice and before any sheet is generated.
      int copies = Utils.InputCopiesNumber("Soudcovské tabulky");
      // For example, with printAll false only participants with Uspel true are kept, then ordered
      // by the same default comparison as the overall table.
      IEnumerable<TUcastnik> query = Vstup.Ucastnici
        .Where(ucastnik => (printAll || ucastnik.Uspel) && ucastnik.JmenoStarts(filterName))
        .OrderBy(ucastnik => ucastnik);
      Vstup.SetPoradi(query);
      var spoolPrint = new SpoolPrint();
      // Sheets are generated and queued in the same order that SetPoradi received.
      foreach (TUcastnik ucastnik in query) {
        switch (Vstup.TypZkousek) {
          // The sheet generator is chosen by trial type; CMKP has no case here and takes the
          // generic sheet.
          case "OVVR": Tabulky.TabSoudcovskaOvvr(ucastnik); break;
          case "CZN": Tabulky.TabSoudcovskaZN(ucastnik); break;
          default: Tabulky.TabSoudcovska(ucastnik); break;
        }
        // SoudFileName is queued the same way RozhFileName is for the referee sheets.
        spoolPrint.Add(Extensions.InWorkFolder(ucastnik.SoudFileName));
      }
      spoolPrint.Print(copies, true);

      // Rebuilds the overall tables after the sheets are spooled; CreateTabCelkova reinitialises
      // the input and sets the order again by itself.
      CreateTabCelkova();
    }
    catch (SrlException ex) { SrlExHandling(ex); }
  }

//-----------------------------------------------------------------------------

  private void DiplomyButton_Click(object sender, EventArgs e) {
    try {
      IEnumerable<TUcastnik> query;
      string zkouskaTypName;
      // Competition trials take this path, which uses InitSoutez and selects by DoselSoutez
      // instead of Uspel.
      if (Vstup.IsSoutez) {
        Vstup.InitSoutez();
        query = Vstup.Ucastnici
          .Where(ucastnik => ucastnik.Soutez.DoselSoutez && ucastnik.JmenoStarts(filterName));
        // Sort takes the query by ref and replaces it with the sorted sequence.
        SoutezType.Sort(ref query);
        // The competition name itself is passed to Zpravy.Diplom as the type name.
        zkouskaTypName = Vstup.Soutez;
      }
      else {
        Vstup.InitZkouskaComplete();
        query = Vstup.Ucastnici
          .Where(ucastnik => ucastnik.Uspel && ucastnik.JmenoStarts(filterName))
          .OrderBy(ucastnik => ucastnik);
        // Ordinary trials pass either OVVR or ZK, depending on IsOvvr.
        zkouskaTypName = Vstup.IsOvvr ? "OVVR" : "ZK";
      }
      Vstup.SetPoradi(query);
      foreach (TUcastnik ucastnik in query) {
        // With ContinuousPrint every diploma counts as Yes and no dialog is shown. No still
        // generates the diploma file but skips printing. Cancel stops the remaining participants.
        DialogResult dialogResult = Settings.ContinuousPrint ?
          DialogResult.Yes :
          MessageBox.Show("Tisk diplomu?\r\n" + ucastnik.Jmeno, Program.Version,
            MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        if (dialogResult == DialogResult.Cancel)
          break;
        Zpravy.Diplom(ucastnik, zkouskaTypName);
        if (dialogResult == DialogResult.Yes)
          Utils.PrintRtfFile(Extensions.InWorkFolder(ucastnik.DiplomFileName), true);
      }
    }
    catch (SrlException ex) { SrlExHandling(ex); }
  }

  private void DiplomyNameStripMenuItem_Click(object sender, EventArgs e) {
    // enteredName is passed by ref, so the dialog opens prefilled with the last name typed, and
    // the new value is kept for the next prompt.
    if (Utils.InputBox("Tisk podle jména", "Jméno psa", ref enteredName) == DialogResult.OK) {
      filterName = enteredName;
      // filterName is set only for the duration of this PerformClick; it is cleared right after,
      // so later diploma runs are unfiltered.
      DiplomyButton.PerformClick();
      filterName = string.Empty;
    }
  }

  private void DiplomyZkouskyStripMenuItem_Click(object sender, EventArgs e) {
    string soutez = Vstup.Soutez;
    // Vstup.Soutez is emptied only while the diploma handler runs, so that run sees an empty
    // competition name; the previous value is restored afterwards.
    Vstup.Soutez = string.Empty;
    // Button.PerformClick raises Click only when the button can be selected, so with DiplomyButton
    // disabled nothing runs and the name is still restored.
    DiplomyButton.PerformClick();
    Vstup.Soutez = soutez;
  }

//-----------------------------------------------------------------------------

  private void TabSoutezButton_Click(object sender, EventArgs e) {
    try {
      // The table is built differently for MS trials; CreateTabSoutez makes that choice.
      CreateTabSoutez();
      int copies = Utils.InputCopiesNumber("Tabulka soutěž");
      Utils.PrintHtmlFile(Extensions.InWorkFolder("Tab_soutez.html"), false, copies);
    }
    catch (SrlException ex) { SrlExHandling(ex); }
  }

//-----------------------------------------------------------------------------

  private void TabSoutezToolStripMenuItem_Click(object sender, EventArgs e) {
    try {
      CreateTabSoutez();
      Utils.ViewHtmlFile(Extensions.InWorkFolder("Tab_soutez.html"));
    }
    catch (SrlException ex) { SrlExHandling(ex); }
  }

//-----------------------------------------------------------------------------

  private static void CreateTabSoutez() {
    // MS trials build their table from the complete trial input in default order, while other
    // trials use the competition input and keep only those who started.
    if (Vstup.IsMS) {
      Vstup.InitZkouskaComplete();
      IEnumerable<TUcastnik> query = Vstup.Ucastnici
        .OrderBy(ucastnik => ucastnik);
      Vstup.SetPoradi(query);
      Tabulky.TabMistrovstviSumavy(query);
    }
    else {
      Vstup.InitSoutez();
      IEnumerable<TUcastnik> query = Vstup.Ucastnici
        .Where(ucastnik => ucastnik.Soutez.Startoval);
      // SoutezType.Sort fixes the competition order before SetPoradi receives the sequence.
      SoutezType.Sort(ref query);
      Vstup.SetPoradi(query);
      Tabulky.TabSoutez(query);
    }
  }

//-----------------------------------------------------------------------------

  private void TabPrubeznaButton_Click(object sender, EventArgs e) {
    try {
      CreateTabPrubezna();
      int copies = Utils.InputCopiesNumber("Průběžná tabulka");
      Utils.PrintHtmlFile(Extensions.InWorkFolder("Tab_prubezna.html"), false, copies);
    }
    catch (SrlException ex) { SrlExHandling(ex); }
  }

//-----------------------------------------------------------------------------

  private void TabPrubeznaToolStripMenuItem_Click(object sender, EventArgs e) {
    try {
      CreateTabPrubezna();
      Utils.ViewHtmlFile(Extensions.InWorkFolder("Tab_prubezna.html"));
    }
    catch (SrlException ex) { SrlExHandling(ex); }
  }

//-----------------------------------------------------------------------------

  private static void CreateTabPrubezna() {
    // Uses its own initialisation, separate from the complete one used for the final tables.
    Vstup.InitPrubezna();
    IEnumerable<TUcastnik> query = Vstup.Ucastnici
      .OrderBy(ucastnik => ucastnik.Los);
    bool printSoucty = false;
    // Only asked when there is a single group and its first ruleset has more than one summary;
    // otherwise no sums are printed.
    if (!Vstup.ViceSkupin && Vstup.ZkusebniRady[0].PocetSouhrnu > 1) {
      printSoucty = Utils.Question("Tisk součtů bodů za les, vodu...?");
    }
    // printSoucty stays false unless the user confirmed the question above.
    Tabulky.TabPrubezna(query, printSoucty);
  }

//-----------------------------------------------------------------------------

  private void ZpravaVRButton_Click(object sender, EventArgs e) {
    try {
      // All reports below use the completely initialised input.
      Vstup.InitZkouskaComplete();
      IEnumerable<TUcastnik> query = Vstup.Ucastnici
        .OrderBy(ucastnik => ucastnik);
      // The chief referee report covers every participant in default order and is generated
      // whether or not it is then printed.
      Zpravy.ZpravaVR(query);
      if (Utils.Question("Tisk zprávy vrchního rozhodčího?"))
        Utils.PrintRtfFile(Extensions.InWorkFolder("Zprava_VR_{0}.rtf"), false);

      // Participants flagged A or B go into the CACIT report; C or D go into the CACT report,
      // grouped by breed.
      query = Vstup.Ucastnici
        .Where(ucastnik => ucastnik.Flags.Overlaps("AB"))
        .OrderBy(ucastnik => ucastnik);
      // A report is generated and offered for printing only when at least one participant
      // qualifies.
      if (query.Any()) {
        // true selects the CACIT variant and false the CACT variant of the same generator,
        // matching the print question that follows each call.
        Zpravy.ZpravaCactCacit(query, true);
        if (Utils.Question("Tisk zprávy CACIT?"))
          Utils.PrintRtfFile(Extensions.InWorkFolder("Zprava_CACIT_{0}.rtf"), true);
      }

      // Sorted by Plemeno first, then by the default comparison within each breed, so dogs of one
      // breed stay together even when other dogs would rank between them.
      query = Vstup.Ucastnici
        .Where(ucastnik => ucastnik.Flags.Overlaps("CD"))
        .OrderBy(ucastnik => ucastnik.Plemeno).ThenBy(ucastnik => ucastnik);
      if (query.Any()) {
        Zpravy.ZpravaCactCacit(query, false);
        if (Utils.Question("Tisk zprávy CACT?"))
          Utils.PrintRtfFile(Extensions.InWorkFolder("Zprava_CACT_{0}.rtf"), true);
      }

      // Dogs with IsLU go into the hunting usability report in CisloLU order, the same order
      // TiskLuButton uses for its cards.
      query = Vstup.Ucastnici
        .Where(ucastnik => ucastnik.IsLU)
        .OrderBy(ucastnik => ucastnik.CisloLU);
      if (query.Any()) {
        Zpravy.ZpravaLovUpo(query);
        if (Utils.Question("Tisk zprávy o lovecké upotřebitelnosti?"))
          Utils.PrintRtfFile(Extensions.InWorkFolder("Zprava_LovUpo_{0}.rtf"), false);
      }
    }
    catch (SrlException ex) { SrlExHandling(ex); }
  }

//-----------------------------------------------------------------------------

  private void TabPlatbyButton_Click(object sender, EventArgs e) {
    // Asks before overwriting an existing payment workbook. The photo table has no such check.
    if (!File.Exists(Extensions.InWorkFolder("Platby_{0}.xls")) ||
        Utils.Question("Soubor již existuje, přepsat?")) {
      try {
        // The button is enabled by okInput alone, and this handler initialises only through
        // InitBasic.
        Vstup.InitBasic();
        IEnumerable<TUcastnik> query = Vstup.Ucastnici
          .OrderBy(ucastnik => ucastnik.Vudce);
        Zpravy.TabPlatby(query);
        // Only confirms creation; nothing is printed or opened.
        MessageBox.Show("Tabulka plateb vytvořena.");
      }
      catch (SrlException ex) { SrlExHandling(ex); }
    }
  }

//-----------------------------------------------------------------------------

  private void TabFotoToolStripMenuItem_Click(object sender, EventArgs e) {
    try {
      Vstup.InitBasic();
      IEnumerable<TUcastnik> query = Vstup.Ucastnici
          .OrderBy(ucastnik => ucastnik.Vudce);
      // Writes the photo table from the same leader-ordered list that the payment table uses.
      Zpravy.TabFoto(query);
      MessageBox.Show("Tabulka foto vytvořena.");
    }
    catch (SrlException ex) { SrlExHandling(ex); }
  }

//-----------------------------------------------------------------------------

  private void TiskLuButton_Click(object sender, EventArgs e) {
    // The card printer is created once for the whole run and disposed even on Cancel or an error.
    using (Karticka karticka = new Karticka(Settings.KartFile)) {
      try {
        Vstup.InitZkouskaComplete();
        // Only IsLU participants get cards, in CisloLU order.
        IEnumerable<TUcastnik> query = Vstup.Ucastnici
          .Where(ucastnik => ucastnik.IsLU)
          .OrderBy(ucastnik => ucastnik.CisloLU);
        foreach (TUcastnik lu in query) {
          DialogResult dialogResult =
            Utils.QuestionWithCancel(string.Format("Tisk kartičky č. {0:D5}?\r\n{1}", lu.CisloLU, lu.Jmeno));
          // Cancel leaves the loop, while No skips this card and moves on to the next question.
          if (dialogResult == DialogResult.Cancel)
            break;
          // Each card is printed twice, once per side, with a prompt in between to turn the card
          // over.
          if (dialogResult == DialogResult.Yes) {
            karticka.Print(lu);
            MessageBox.Show("Vložte druhou stranu kartičky", Program.Version);
            karticka.Print(lu);
          }
        }
      }
      catch (SrlException ex) { SrlExHandling(ex); }
    }
  }

//-----------------------------------------------------------------------------

  private void TiskKartButton_Click(object sender, EventArgs e) {
    // Constructed with the fixed "CACT" argument for all four letters, whereas TiskLuButton passes
    // Settings.KartFile.
    using (Karticka karticka = new Karticka("CACT")) {
      try {
        Vstup.InitZkouskaComplete();
        // Letters 'A' to 'D' are handled in turn. A participant whose flags hold several of them
        // is offered one card per matching letter.
        for (char zkratkaTitulu = 'A'; zkratkaTitulu <= 'D'; ++zkratkaTitulu) {
          // The lambda captures the loop variable, and the query is enumerated within the same
          // iteration, so it filters by the current letter. Enumerating it after the loop would
          // see the value after the last increment.
          IEnumerable<TUcastnik> query = Vstup.Ucastnici
            .Where(ucastnik => ucastnik.Flags.Contains(zkratkaTitulu))
            .OrderBy(ucastnik => ucastnik);
          // SeznamTitulu.Fetch supplies the title text for this letter, which is shown in each
          // prompt.
          string tituly = Vstup.SeznamTitulu.Fetch(zkratkaTitulu);
          foreach (TUcastnik ucastnik in query) {
            DialogResult dialogResult =
              Utils.QuestionWithCancel("Tisk kartičky " + tituly + "?\r\n" + ucastnik.Jmeno);
            if (dialogResult == DialogResult.Cancel)
              return;
            if (dialogResult == DialogResult.Yes) {
              karticka.Print(ucastnik);
            }
          }
        }
      }
      catch (SrlException ex) { SrlExHandling(ex); }
    }
  }

//=============================================================================

  private void ZkouskyComboBox_SelectedValueChanged(object sender, EventArgs e) {
    // A folder change discards the loaded input and recomputes which actions are available.
    Settings.WorkFolderShort = ZkouskyComboBox.SelectedItem.ToString();
    Vstup.Reset();
    EnableButtons();
  }

//-----------------------------------------------------------------------------

  private void ExplorerButton_Click(object sender, EventArgs e) {
    // Opens the current work folder; the context menu adds the system folder as a second target.
    Utils.LaunchExplorer(Settings.WorkFolder);
  }

//-----------------------------------------------------------------------------

  private void ExplorerButtonToolStripMenuItem_Click(object sender, EventArgs e) {
    Utils.LaunchExplorer(Settings.SystemFolder);
  }

//-----------------------------------------------------------------------------

  private void NoveZkouskyButton_Click(object sender, EventArgs e) {
    string folderName = string.Empty;
    // Cancelling the name prompt ends the action without any change.
    if (Utils.InputBox("Nové zkoušky", "Název složky zkoušek", ref folderName) != DialogResult.OK)
      return;
    // Only the first invalid character found, in GetInvalidFileNameChars order, is reported; for
    // example, a name containing a backslash is refused.
    foreach (char invalidChar in Path.GetInvalidFileNameChars()) {
      if (folderName.Contains(invalidChar)) {
        Utils.Problem(string.Format("Nepovolený znak '{0}' v názevu složky.", invalidChar));
        return;
      }
    }
    // An empty name combines to SrlFolder itself, which exists, so it is rejected here as an
    // existing folder.
    if (Directory.Exists(Path.Combine(Settings.SrlFolder, folderName))) {
      Utils.Problem("Složka '" + folderName + "' již existuje.");
      return;
    }
    // WorkFolderShort must be set first, because WorkFolder and MakeDataFiles resolve against it.
    // Adding and selecting the item then fires SelectedValueChanged, which resets the input and
    // enables the buttons.
    Settings.WorkFolderShort = folderName;
    Directory.CreateDirectory(Settings.WorkFolder);
    // MakeDataFiles runs on the new folder before the folder is added to the list.
    Utils.MakeDataFiles();
    // The list is sorted, so the new name lands in its alphabetical position.
    ZkouskyComboBox.Items.Add(folderName);
    ZkouskyComboBox.SelectedItem = folderName;
  }

//-----------------------------------------------------------------------------

  private void EditPsiButton_Click(object sender, EventArgs e) {
    // Buttons are re-evaluated after editing because the input file may have changed.
    Utils.LaunchEditor(Extensions.InWorkFolder("Psi.txt"), 0, "");
    EnableButtons();
  }

//-----------------------------------------------------------------------------

  private void EditZkouskyButton_Click(object sender, EventArgs e) {
    Utils.LaunchEditor(Extensions.InWorkFolder("Zkousky.txt"), 0, "");
    EnableButtons();
  }

//-----------------------------------------------------------------------------

  private void KartotekaButton_Click(object sender, EventArgs e) {
    // Shown modally, so the main form stays inactive until FormDbase closes.
    FormDbase formDbase = new FormDbase();
    formDbase.ShowDialog();
    // A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
    formDbase.Dispose();
    // Buttons are recomputed after the dialog, as after the text-file edits.
    EnableButtons();
  }

//-----------------------------------------------------------------------------

  private void SettingsButton_Click(object sender, EventArgs e) {
    FormNast formNast = new FormNast();
    formNast.ShowDialog();
    // Disposed after the modal dialog closes, as FormDbase is.
    formNast.Dispose();
  }

//-----------------------------------------------------------------------------

  private void NapovedaButton_Click(object sender, EventArgs e) {
    // The same handler also serves F1 through HelpRequested, which is attached in the constructor.
    Utils.ShowHelp(string.Empty);
  }

//-----------------------------------------------------------------------------

  private void EndButton_Click(object sender, EventArgs e) { Close(); }

//-----------------------------------------------------------------------------

  private void FilterTiskStripMenuItem_Click(object sender, EventArgs e) {
    ((Button)contextMenuStripFilter.SourceControl).PerformClick();
  }

//-----------------------------------------------------------------------------

  private void FilterNameStripMenuItem_Click(object sender, EventArgs e) {
    if (Utils.InputBox("Tisk podle jména", "Jméno psa", ref enteredName) == DialogResult.OK) {
      // filterName is non-empty only while this synchronous PerformClick runs, so the shared
      // handler (TabRozhJed or SoudTab, whichever opened the menu) applies the name filter once
      // and every later click runs unfiltered.
      filterName = enteredName;
      ((Button)contextMenuStripFilter.SourceControl).PerformClick();
      filterName = string.Empty;
    }
  }

//=============================================================================

  private void EnableButtons() {
    // Printing needs input files with at least one participant. Results, judge sheets and diplomas
    // also need entered marks.
    bool okInput = Vstup.IsInputFiles && Vstup.PocetUcast > 0;
    // okZadane includes okInput, so no action that needs marks is enabled without participants.
    // For example, input files with 0 participants give okInput false, and of the buttons set here
    // only the two edit buttons and Kartoteka stay on.
    bool okZadane = okInput && Vstup.IsZadaneZnamky;

    TabRozhSouhrnButton.Enabled = okInput;
    TabRozhJedButton.Enabled = okInput;
    TabCelkButton.Enabled = okZadane;
    TabPrubeznaButton.Enabled = okInput;
    SoudTabButton.Enabled = okZadane;
    DiplomyButton.Enabled = okZadane;
    // The competition table exists only for MS or competition trials.
    TabSoutezButton.Enabled = okZadane && (Vstup.IsMS || Vstup.IsSoutez);
    // The edit buttons need only the files, so an empty participant list can still be corrected in
    // the editor.
    EditPsiButton.Enabled = Vstup.IsInputFiles;
    EditZkouskyButton.Enabled = Vstup.IsInputFiles;
    TabPlatbyButton.Enabled = okInput;
    // Cards and reports are not offered for OVVR trials.
    TiskKartButton.Enabled = okZadane && !Vstup.IsOvvr;
    TiskLuButton.Enabled = okZadane && !Vstup.IsOvvr;
    ZpravaVRButton.Enabled = okZadane && !Vstup.IsOvvr;
    KartotekaButton.Enabled = Vstup.IsInputFiles;

    // The exam-only diploma run makes sense only when a competition is set.
    diplomyZkouskyStripMenuItem.Enabled = Vstup.IsSoutez;
    // For example, 12 participants show as "12 účastníků".
    CountLabel.Text = string.Format("{0} účastníků", Vstup.PocetUcast);
  }

//-----------------------------------------------------------------------------

  private void SrlExHandling(SrlException ex) {
    // Only exceptions that name a file lead anywhere: the file opens in the editor at the error
    // line with the message. Others end the action with no further response here.
    if (!string.IsNullOrEmpty(ex.FileName)) {
      // Buttons are recomputed after the editor call, as after the EditPsi and EditZkousky
      // handlers.
      Utils.LaunchEditor(ex.FileName, ex.ErrLine, ex.Message);
      EnableButtons();
    }
  }

//=============================================================================

  protected override void Dispose(bool disposing) {
    // components is set in InitializeComponent and owns the context menu strips, so disposing it
    // releases them together with the form.
    if (disposing && components != null)
      components.Dispose();
    base.Dispose(disposing);
  }

//-----------------------------------------------------------------------------

  private void InitializeComponent() {
    components = new Container();
    ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
    TitleLabel = new Label();
    TabRozhSouhrnButton = new Button();
    TabRozhJedButton = new Button();
    contextMenuStripFilter = new ContextMenuStrip(components);
    filterTiskStripMenuItem = new ToolStripMenuItem();
    filterNameStripMenuItem = new ToolStripMenuItem();
    TabCelkButton = new Button();
    contextMenuStripTabCelk = new ContextMenuStrip(components);
    tiskToolStripMenuItem1 = new ToolStripMenuItem();
    zobrazeniToolStripMenuItem1 = new ToolStripMenuItem();
    SoudTabButton = new Button();
    DiplomyButton = new Button();
    contextMenuStripDiplomy = new ContextMenuStrip(components);
    diplomyTiskStripMenuItem = new ToolStripMenuItem();
    diplomyNameStripMenuItem = new ToolStripMenuItem();
    diplomyZkouskyStripMenuItem = new ToolStripMenuItem();
    TabSoutezButton = new Button();
    contextMenuStripTabSoutez = new ContextMenuStrip(components);
    tiskToolStripMenuItem2 = new ToolStripMenuItem();
    zobrazeniToolStripMenuItem2 = new ToolStripMenuItem();
    ExplorerButton = new Button();
    contextMenuStripExplorer = new ContextMenuStrip(components);
    workFolderToolStripMenuItem = new ToolStripMenuItem();
    systemFolderToolStripMenuItem = new ToolStripMenuItem();
    NoveZkouskyButton = new Button();
    EditPsiButton = new Button();
    EditZkouskyButton = new Button();
    TabPlatbyButton = new Button();
    contextMenuStripTabPlatby = new ContextMenuStrip(components);
    tabPlatbyToolStripMenuItem = new ToolStripMenuItem();
    tabFotoToolStripMenuItem = new ToolStripMenuItem();
    TiskKartButton = new Button();
    ZpravaVRButton = new Button();
    NapovedaButton = new Button();
    SettingsButton = new Button();
    EndButton = new Button();
    KartotekaButton = new Button();
    ZkouskyComboBox = new ComboBox();
    LogoPictureBox = new PictureBox();
    TabPrubeznaButton = new Button();
    contextMenuStripTabPrubezna = new ContextMenuStrip(components);
    tiskToolStripMenuItem = new ToolStripMenuItem();
    zobrazeniToolStripMenuItem = new ToolStripMenuItem();
    TiskLuButton = new Button();
    CountLabel = new Label();
    contextMenuStripFilter.SuspendLayout();
    contextMenuStripTabCelk.SuspendLayout();
    contextMenuStripDiplomy.SuspendLayout();
    contextMenuStripTabSoutez.SuspendLayout();
    contextMenuStripExplorer.SuspendLayout();
    contextMenuStripTabPlatby.SuspendLayout();
    ((ISupportInitialize)LogoPictureBox).BeginInit();
    contextMenuStripTabPrubezna.SuspendLayout();
    SuspendLayout();

    TitleLabel.AutoSize = true;
    TitleLabel.Font = new Font("Arial", 24f, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, 238);
    TitleLabel.ForeColor = Color.LightSeaGreen;
    TitleLabel.Location = new Point(342, 15);
    TitleLabel.Name = "TitleLabel";
    TitleLabel.Size = new Size(127, 36);
    TitleLabel.TabIndex = 0;
    TitleLabel.Text = "SR-Lov";

    TabRozhSouhrnButton.Enabled = false;
    TabRozhSouhrnButton.Location = new Point(30, 30);
    TabRozhSouhrnButton.Name = "TabRozhSouhrnButton";
    TabRozhSouhrnButton.Size = new Size(255, 35);
    TabRozhSouhrnButton.TabIndex = 3;
    TabRozhSouhrnButton.Text = "Tabulka pro &rozhodčí - souhrnná";
    TabRozhSouhrnButton.UseVisualStyleBackColor = true;
    TabRozhSouhrnButton.Click += TabRozhSouhrnButton_Click;

    TabRozhJedButton.ContextMenuStrip = contextMenuStripFilter;
    TabRozhJedButton.Enabled = false;
    TabRozhJedButton.Location = new Point(30, 75);
    TabRozhJedButton.Name = "TabRozhJedButton";
    TabRozhJedButton.Size = new Size(255, 35);
    TabRozhJedButton.TabIndex = 4;
    TabRozhJedButton.Text = "Tabulky pro rozhodčí - &jednotlivé";
    TabRozhJedButton.UseVisualStyleBackColor = true;
    TabRozhJedButton.Click += TabRozhJedButton_Click;

    contextMenuStripFilter.BackColor = SystemColors.Control;
    contextMenuStripFilter.Items.AddRange(new ToolStripItem[] { filterTiskStripMenuItem, filterNameStripMenuItem });
    contextMenuStripFilter.Name = "contextMenuStripFilter";
    contextMenuStripFilter.Size = new Size(164, 48);

    filterTiskStripMenuItem.Name = "filterTiskStripMenuItem";
    filterTiskStripMenuItem.Size = new Size(163, 22);
    filterTiskStripMenuItem.Text = "Tisk";
    filterTiskStripMenuItem.Click += FilterTiskStripMenuItem_Click;

    filterNameStripMenuItem.Name = "filterNameStripMenuItem";
    filterNameStripMenuItem.Size = new Size(163, 22);
    filterNameStripMenuItem.Text = "Tisk podle jména";
    filterNameStripMenuItem.Click += FilterNameStripMenuItem_Click;

    TabCelkButton.ContextMenuStrip = contextMenuStripTabCelk;
    TabCelkButton.Enabled = false;
    TabCelkButton.Location = new Point(30, 120);
    TabCelkButton.Name = "TabCelkButton";
    TabCelkButton.Size = new Size(255, 35);
    TabCelkButton.TabIndex = 5;
    TabCelkButton.Text = "&Celková tabulka";
    TabCelkButton.UseVisualStyleBackColor = true;
    TabCelkButton.Click += TabCelkButton_Click;

    contextMenuStripTabCelk.Items.AddRange(new ToolStripItem[] { tiskToolStripMenuItem1, zobrazeniToolStripMenuItem1 });
    contextMenuStripTabCelk.Name = "contextMenuStripTabCelk";
    contextMenuStripTabCelk.Size = new Size(127, 48);

    tiskToolStripMenuItem1.Name = "tiskToolStripMenuItem1";
    tiskToolStripMenuItem1.Size = new Size(126, 22);
    tiskToolStripMenuItem1.Text = "Tisk";
    tiskToolStripMenuItem1.Click += TabCelkButton_Click;

    zobrazeniToolStripMenuItem1.Name = "zobrazeniToolStripMenuItem1";
    zobrazeniToolStripMenuItem1.Size = new Size(126, 22);
    zobrazeniToolStripMenuItem1.Text = "Zobrazení";
    zobrazeniToolStripMenuItem1.Click += TabCelkToolStripMenuItem_Click;

    SoudTabButton.ContextMenuStrip = contextMenuStripFilter;
    SoudTabButton.Enabled = false;
    SoudTabButton.Location = new Point(30, 165);
    SoudTabButton.Name = "SoudTabButton";
    SoudTabButton.Size = new Size(255, 35);
    SoudTabButton.TabIndex = 6;
    SoudTabButton.Text = "&Soudcovské tabulky";
    SoudTabButton.UseVisualStyleBackColor = true;
    SoudTabButton.Click += SoudTabButton_Click;

    DiplomyButton.ContextMenuStrip = contextMenuStripDiplomy;
    DiplomyButton.Enabled = false;
    DiplomyButton.Location = new Point(30, 210);
    DiplomyButton.Name = "DiplomyButton";
    DiplomyButton.Size = new Size(255, 35);
    DiplomyButton.TabIndex = 7;
    DiplomyButton.Text = "&Diplomy";
    DiplomyButton.UseVisualStyleBackColor = true;
    DiplomyButton.Click += DiplomyButton_Click;

    contextMenuStripDiplomy.BackColor = SystemColors.Control;
    contextMenuStripDiplomy.Items.AddRange(new ToolStripItem[] { diplomyTiskStripMenuItem, diplomyNameStripMenuItem, diplomyZkouskyStripMenuItem });
    contextMenuStripDiplomy.Name = "contextMenuStripDiplomy";
    contextMenuStripDiplomy.Size = new Size(164, 70);

    diplomyTiskStripMenuItem.Name = "diplomyTiskStripMenuItem";
    diplomyTiskStripMenuItem.Size = new Size(163, 22);
    diplomyTiskStripMenuItem.Text = "Tisk";
    diplomyTiskStripMenuItem.Click += DiplomyButton_Click;

    diplomyNameStripMenuItem.Name = "diplomyNameStripMenuItem";
    diplomyNameStripMenuItem.Size = new Size(163, 22);
    diplomyNameStripMenuItem.Text = "Tisk podle jména";
    diplomyNameStripMenuItem.Click += DiplomyNameStripMenuItem_Click;

    diplomyZkouskyStripMenuItem.Name = "diplomyZkouskyStripMenuItem";
    diplomyZkouskyStripMenuItem.Size = new Size(163, 22);
    diplomyZkouskyStripMenuItem.Text = "Tisk - zkoušky";
    diplomyZkouskyStripMenuItem.Click += DiplomyZkouskyStripMenuItem_Click;

    TabSoutezButton.ContextMenuStrip = contextMenuStripTabSoutez;
    TabSoutezButton.Enabled = false;
    TabSoutezButton.Location = new Point(30, 255);
    TabSoutezButton.Name = "TabSoutezButton";
    TabSoutezButton.Size = new Size(120, 35);
    TabSoutezButton.TabIndex = 8;
    TabSoutezButton.Text = "Soutěž - tabulka";
    TabSoutezButton.UseVisualStyleBackColor = true;
    TabSoutezButton.Click += TabSoutezButton_Click;

    contextMenuStripTabSoutez.Items.AddRange(new ToolStripItem[] { tiskToolStripMenuItem2, zobrazeniToolStripMenuItem2 });
    contextMenuStripTabSoutez.Name = "contextMenuStripTabSoutez";
    contextMenuStripTabSoutez.Size = new Size(127, 48);

    tiskToolStripMenuItem2.Name = "tiskToolStripMenuItem2";
    tiskToolStripMenuItem2.Size = new Size(126, 22);
    tiskToolStripMenuItem2.Text = "Tisk";
    tiskToolStripMenuItem2.Click += TabSoutezButton_Click;

    zobrazeniToolStripMenuItem2.Name = "zobrazeniToolStripMenuItem2";
    zobrazeniToolStripMenuItem2.Size = new Size(126, 22);
    zobrazeniToolStripMenuItem2.Text = "Zobrazení";
    zobrazeniToolStripMenuItem2.Click += TabSoutezToolStripMenuItem_Click;

    ExplorerButton.ContextMenuStrip = contextMenuStripExplorer;
    ExplorerButton.Location = new Point(335, 120);
    ExplorerButton.Name = "ExplorerButton";
    ExplorerButton.Size = new Size(120, 35);
    ExplorerButton.TabIndex = 14;
    ExplorerButton.Text = "Průzkumník";
    ExplorerButton.UseVisualStyleBackColor = true;
    ExplorerButton.Click += ExplorerButton_Click;

    contextMenuStripExplorer.Items.AddRange(new ToolStripItem[] { workFolderToolStripMenuItem, systemFolderToolStripMenuItem });
    contextMenuStripExplorer.Name = "contextMenuStripExplorer";
    contextMenuStripExplorer.Size = new Size(167, 48);

    workFolderToolStripMenuItem.Name = "workFolderToolStripMenuItem";
    workFolderToolStripMenuItem.Size = new Size(166, 22);
    workFolderToolStripMenuItem.Text = "Pracovní složka";
    workFolderToolStripMenuItem.Click += ExplorerButton_Click;

    systemFolderToolStripMenuItem.Name = "systemFolderToolStripMenuItem";
    systemFolderToolStripMenuItem.Size = new Size(166, 22);
    systemFolderToolStripMenuItem.Text = "Systémová složka";
    systemFolderToolStripMenuItem.Click += ExplorerButtonToolStripMenuItem_Click;

    NoveZkouskyButton.Location = new Point(470, 120);
    NoveZkouskyButton.Name = "NoveZkouskyButton";
    NoveZkouskyButton.Size = new Size(120, 35);
    NoveZkouskyButton.TabIndex = 15;
    NoveZkouskyButton.Text = "Nové zkoušky";
    NoveZkouskyButton.UseVisualStyleBackColor = true;
    NoveZkouskyButton.Click += NoveZkouskyButton_Click;

    EditPsiButton.Enabled = false;
    EditPsiButton.Location = new Point(335, 165);
    EditPsiButton.Name = "EditPsiButton";
    EditPsiButton.Size = new Size(255, 35);
    EditPsiButton.TabIndex = 16;
    EditPsiButton.Text = "Editace &PSI.TXT";
    EditPsiButton.UseVisualStyleBackColor = true;
    EditPsiButton.Click += EditPsiButton_Click;

    EditZkouskyButton.Enabled = false;
    EditZkouskyButton.Location = new Point(335, 210);
    EditZkouskyButton.Name = "EditZkouskyButton";
    EditZkouskyButton.Size = new Size(255, 35);
    EditZkouskyButton.TabIndex = 17;
    EditZkouskyButton.Text = "Editace &ZKOUSKY.TXT";
    EditZkouskyButton.UseVisualStyleBackColor = true;
    EditZkouskyButton.Click += EditZkouskyButton_Click;

    TabPlatbyButton.ContextMenuStrip = contextMenuStripTabPlatby;
    TabPlatbyButton.Enabled = false;
    TabPlatbyButton.Location = new Point(165, 304);
    TabPlatbyButton.Name = "TabPlatbyButton";
    TabPlatbyButton.Size = new Size(120, 35);
    TabPlatbyButton.TabIndex = 11;
    TabPlatbyButton.Text = "Tabulka platby";
    TabPlatbyButton.UseVisualStyleBackColor = true;
    TabPlatbyButton.Click += TabPlatbyButton_Click;

    contextMenuStripTabPlatby.Items.AddRange(new ToolStripItem[] { tabPlatbyToolStripMenuItem, tabFotoToolStripMenuItem });
    contextMenuStripTabPlatby.Name = "contextMenuStripTabPlatby";
    contextMenuStripTabPlatby.Size = new Size(144, 48);

    tabPlatbyToolStripMenuItem.Name = "tabPlatbyToolStripMenuItem";
    tabPlatbyToolStripMenuItem.ShowShortcutKeys = false;
    tabPlatbyToolStripMenuItem.Size = new Size(143, 22);
    tabPlatbyToolStripMenuItem.Text = "Tabulka platby";
    tabPlatbyToolStripMenuItem.Click += TabPlatbyButton_Click;

    tabFotoToolStripMenuItem.Name = "tabFotoToolStripMenuItem";
    tabFotoToolStripMenuItem.ShowShortcutKeys = false;
    tabFotoToolStripMenuItem.Size = new Size(143, 22);
    tabFotoToolStripMenuItem.Text = "Tabulka foto";
    tabFotoToolStripMenuItem.Click += TabFotoToolStripMenuItem_Click;

    TiskKartButton.Enabled = false;
    TiskKartButton.Location = new Point(165, 345);
    TiskKartButton.Name = "TiskKartButton";
    TiskKartButton.Size = new Size(120, 35);
    TiskKartButton.TabIndex = 13;
    TiskKartButton.Text = "Kartičky CACT/CACIT";
    TiskKartButton.UseVisualStyleBackColor = true;
    TiskKartButton.Click += TiskKartButton_Click;

    ZpravaVRButton.Enabled = false;
    ZpravaVRButton.Location = new Point(30, 300);
    ZpravaVRButton.Name = "ZpravaVRButton";
    ZpravaVRButton.Size = new Size(120, 35);
    ZpravaVRButton.TabIndex = 10;
    ZpravaVRButton.Text = "Zprávy a hlášení";
    ZpravaVRButton.UseVisualStyleBackColor = true;
    ZpravaVRButton.Click += ZpravaVRButton_Click;

    NapovedaButton.Location = new Point(335, 345);
    NapovedaButton.Name = "NapovedaButton";
    NapovedaButton.Size = new Size(120, 35);
    NapovedaButton.TabIndex = 20;
    NapovedaButton.Text = "Nápověda";
    NapovedaButton.UseVisualStyleBackColor = true;
    NapovedaButton.Click += NapovedaButton_Click;

    SettingsButton.Location = new Point(468, 300);
    SettingsButton.Name = "SettingsButton";
    SettingsButton.Size = new Size(120, 35);
    SettingsButton.TabIndex = 19;
    SettingsButton.Text = "Nastavení";
    SettingsButton.UseVisualStyleBackColor = true;
    SettingsButton.Click += SettingsButton_Click;

    EndButton.DialogResult = DialogResult.Cancel;
    EndButton.Location = new Point(468, 345);
    EndButton.Name = "EndButton";
    EndButton.Size = new Size(120, 35);
    EndButton.TabIndex = 21;
    EndButton.Text = "Konec";
    EndButton.UseVisualStyleBackColor = true;
    EndButton.Click += EndButton_Click;

    KartotekaButton.Enabled = false;
    KartotekaButton.Location = new Point(335, 300);
    KartotekaButton.Name = "KartotekaButton";
    KartotekaButton.Size = new Size(120, 35);
    KartotekaButton.TabIndex = 18;
    KartotekaButton.Text = "Kartotéka";
    KartotekaButton.UseVisualStyleBackColor = true;
    KartotekaButton.Click += KartotekaButton_Click;

    ZkouskyComboBox.DropDownHeight = 300;
    ZkouskyComboBox.FormattingEnabled = true;
    ZkouskyComboBox.IntegralHeight = false;
    ZkouskyComboBox.Location = new Point(335, 69);
    ZkouskyComboBox.Name = "ZkouskyComboBox";
    ZkouskyComboBox.Size = new Size(255, 21);
    ZkouskyComboBox.Sorted = true;
    ZkouskyComboBox.TabIndex = 2;
    ZkouskyComboBox.Text = "--- vyberte zkoušky ---";

    LogoPictureBox.Image = Properties.Resources.Dog;
    LogoPictureBox.Location = new Point(540, 15);
    LogoPictureBox.Name = "LogoPictureBox";
    LogoPictureBox.Size = new Size(48, 48);
    LogoPictureBox.TabIndex = 28;
    LogoPictureBox.TabStop = false;

    TabPrubeznaButton.ContextMenuStrip = contextMenuStripTabPrubezna;
    TabPrubeznaButton.Enabled = false;
    TabPrubeznaButton.Location = new Point(165, 255);
    TabPrubeznaButton.Name = "TabPrubeznaButton";
    TabPrubeznaButton.Size = new Size(120, 35);
    TabPrubeznaButton.TabIndex = 9;
    TabPrubeznaButton.Text = "Průběžná tabulka";
    TabPrubeznaButton.UseVisualStyleBackColor = true;
    TabPrubeznaButton.Click += TabPrubeznaButton_Click;

    contextMenuStripTabPrubezna.Items.AddRange(new ToolStripItem[] { tiskToolStripMenuItem, zobrazeniToolStripMenuItem });
    contextMenuStripTabPrubezna.Name = "contextMenuStripTabPrubezna";
    contextMenuStripTabPrubezna.Size = new Size(127, 48);

    tiskToolStripMenuItem.Name = "tiskToolStripMenuItem";
    tiskToolStripMenuItem.Size = new Size(126, 22);
    tiskToolStripMenuItem.Text = "Tisk";
    tiskToolStripMenuItem.Click += TabPrubeznaButton_Click;

    zobrazeniToolStripMenuItem.Name = "zobrazeniToolStripMenuItem";
    zobrazeniToolStripMenuItem.Size = new Size(126, 22);
    zobrazeniToolStripMenuItem.Text = "Zobrazení";
    zobrazeniToolStripMenuItem.Click += TabPrubeznaToolStripMenuItem_Click;

    TiskLuButton.Location = new Point(32, 345);
    TiskLuButton.Name = "TiskLuButton";
    TiskLuButton.Size = new Size(118, 35);
    TiskLuButton.TabIndex = 12;
    TiskLuButton.Text = "Kartičky lovecké upotřebitelnosti";
    TiskLuButton.UseVisualStyleBackColor = true;
    TiskLuButton.Click += TiskLuButton_Click;

    CountLabel.AutoSize = true;
    CountLabel.Location = new Point(332, 97);
    CountLabel.Name = "CountLabel";
    CountLabel.Size = new Size(61, 13);
    CountLabel.TabIndex = 29;
    CountLabel.Text = "CountLabel";

    AutoScaleDimensions = new SizeF(6f, 13f);
    AutoScaleMode = AutoScaleMode.Font;
    CancelButton = EndButton;
    ClientSize = new Size(619, 413);
    Controls.Add(CountLabel);
    Controls.Add(TiskLuButton);
    Controls.Add(TabPrubeznaButton);
    Controls.Add(LogoPictureBox);
    Controls.Add(ZkouskyComboBox);
    Controls.Add(KartotekaButton);
    Controls.Add(EndButton);
    Controls.Add(SettingsButton);
    Controls.Add(NapovedaButton);
    Controls.Add(ZpravaVRButton);
    Controls.Add(TiskKartButton);
    Controls.Add(TabPlatbyButton);
    Controls.Add(EditZkouskyButton);
    Controls.Add(EditPsiButton);
    Controls.Add(NoveZkouskyButton);
    Controls.Add(ExplorerButton);
    Controls.Add(TabSoutezButton);
    Controls.Add(DiplomyButton);
    Controls.Add(SoudTabButton);
    Controls.Add(TabCelkButton);
    Controls.Add(TabRozhJedButton);
    Controls.Add(TabRozhSouhrnButton);
    Controls.Add(TitleLabel);
    FormBorderStyle = FormBorderStyle.FixedSingle;
    Icon = (Icon)resources.GetObject("$this.Icon");
    MaximizeBox = false;
    MinimizeBox = false;
    Name = "MainForm";
    StartPosition = FormStartPosition.CenterScreen;
    contextMenuStripFilter.ResumeLayout(false);
    contextMenuStripTabCelk.ResumeLayout(false);
    contextMenuStripDiplomy.ResumeLayout(false);
    contextMenuStripTabSoutez.ResumeLayout(false);
    contextMenuStripExplorer.ResumeLayout(false);
    contextMenuStripTabPlatby.ResumeLayout(false);
    ((ISupportInitialize)LogoPictureBox).EndInit();
    contextMenuStripTabPrubezna.ResumeLayout(false);
    ResumeLayout(false);
    PerformLayout();
  }

//-----------------------------------------------------------------------------

}  // end class MainForm

}  // end namespace
