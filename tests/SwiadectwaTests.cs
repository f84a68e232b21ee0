/*
 * Tests certificate templates (their import, export, deletion, loading, filling and printing),
 * course registers, instructors and the lookup helpers, each against the database that KSzkolBaza
 * creates. The constructor sets static state that the tested code reads: the print folder in
 * KSZKOL_DRUKARKA, the Drukuj setting and the PodmienDane values that fill placeholders. Because
 * of this, every test starts from the same values. Plik writes input files under the test folder,
 * Wydruk reads printed output back, and Docx builds Word documents.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using KSzkol;
using KSzkol.mod_swiadectwa;
using KSzkol.mod_szkol;
using Xunit;
using CSwiadectwa = KSzkol.mod_swiadectwa.CSwiadectwa;

namespace Tests
{
    /// <summary>
    /// Certificates (mod_swiadectwa), course registers, instructors and the lookups, on a database made
    /// by the program's start. Prints go to the lpr stand-in, which writes them to $KSZKOL_DRUKARKA.
    /// </summary>
    public class SwiadectwaTests : KSzkolBaza
    {
        readonly string drukarka;

        public SwiadectwaTests()
        {
            // Prints are expected as files in this folder inside the test's own directory, so
            // Wydruk sees only this test's output.
            drukarka = Path.Combine(dir, "drukarka");
            Directory.CreateDirectory(drukarka);
            Environment.SetEnvironmentVariable("KSZKOL_DRUKARKA", drukarka);
            // XDoc is the default here; the template test switches to Doc and back again.
            KSzkol.Settings.Main.Drukuj = "XDoc";
            // These values fill the placeholders in the Word tests. DataKon is the date that
            // appears after "ważne do".
            PodmienDane.SzkolenieNr = "3/2026";
            PodmienDane.NazwaSzkolenia = "BHP";
            PodmienDane.DataS = new DateTime(2026, 2, 1);
            PodmienDane.DataKon = new DateTime(2031, 2, 3);
            PodmienDane.KursantNr = "12/2026";
            PodmienDane.Imie = "Jan";
            PodmienDane.Nazwisko = "Kowalski";
        }

        string Plik(string name, string text)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>The single print that the stand-in received.</summary>
        string Wydruk()
        {
            // Waits up to 100 times 100 ms for the first print file to appear, then 200 ms more so
            // that writing can finish. Single fails if no file, or more than one, is there.
            for (int i = 0; i < 100 && Directory.GetFiles(drukarka).Length == 0; i++) Thread.Sleep(100);
            Thread.Sleep(200);
            return File.ReadAllText(Directory.GetFiles(drukarka).Single());
        }

        [Fact]
        public void A_template_is_imported_updated_and_exported_with_its_XDoc_copy()
        {
            // Import with ID 0 adds a new template, and its ID is then read as the highest one in
            // the table.
            Assert.True(CSwiadectwa.Import(0, Plik("wzor.doc", "pierwszy"), "Wzór"));
            int id = (int)Scalar("SELECT MAX(SwiadectwoID) FROM Swiadectwa");
            // Importing under an existing ID replaces both the stored content and the name.
            Assert.True(CSwiadectwa.Import(id, Plik("wzor2.doc", "drugi"), "Wzór 2"));
            Assert.Equal("Wzór 2", Scalar("SELECT Nazwa FROM Swiadectwa WHERE SwiadectwoID = " + id));

            string eksport = Path.Combine(dir, "eksport.doc");
            // With Drukuj set to Doc, only the given file is written. With XDoc, a copy whose name
            // has an extra x is written as well, with the same content.
            KSzkol.Settings.Main.Drukuj = "Doc";
            Assert.True(CSwiadectwa.Export(id, eksport));
            Assert.Equal("drugi", File.ReadAllText(eksport));
            Assert.False(File.Exists(eksport + "x"));
            KSzkol.Settings.Main.Drukuj = "XDoc";
            Assert.True(CSwiadectwa.Export(id, eksport));
            Assert.Equal("drugi", File.ReadAllText(eksport + "x"));

            bool wynik = true;
            // An unknown ID shows one dialog and returns false. wynik starts as true, so the check
            // proves the return value was assigned.
            Assert.Single(Dialogs.Answer(() => wynik = CSwiadectwa.Export(999, eksport), Dialogs.Close));
            Assert.False(wynik);
        }

        [Fact]
        public void Usun_asks_then_deletes_or_only_deactivates_a_template_still_in_use()
        {
            // A training type uses template 1, which the new database already holds. The imported
            // template becomes number 2 and is used by nothing.
            DataBase.Basic.ExecuteNonQuery("INSERT INTO [TypSzkolenia] ([Nazwa], [SwiadectwoID]) VALUES ('BHP', 1)");
            CSwiadectwa.Import(0, Plik("wzor.doc", "x"), "Wolny");
            bool wynik = true;
            // Answering No keeps template 2 and returns false; answering Yes deletes it.
            Dialogs.Answer(() => wynik = CSwiadectwa.Usun(2), Dialogs.Click("No"));
            Assert.False(wynik);
            Dialogs.Answer(() => wynik = CSwiadectwa.Usun(2), Dialogs.Click("Yes"));
            Assert.True(wynik);
            // Template 1 is still in use, so Yes only sets its Active flag to false. The row stays
            // and is the only one left.
            Dialogs.Answer(() => wynik = CSwiadectwa.Usun(1), Dialogs.Click("Yes"));
            Assert.True(wynik);
            Assert.Equal(new object[] { 1, false }, DataBase.Basic.ExecuteDataTable("SELECT SwiadectwoID, Active FROM Swiadectwa").Rows.Cast<DataRow>().Single().ItemArray);
        }

        [Fact]
        public void ZaladujSwiadectwo_gives_the_document_the_HTML_editor_or_nothing()
        {
            CSwiadectwa.Import(0, Plik("wzor.doc", "dokument"), "Wzór");
            // Course D points at the imported template 2, course H at template 1, and course B has
            // no template.
            DataBase.Basic.ExecuteNonQuery("INSERT INTO [Szkolenia] ([SzkolenieNr], [SwiadectwoID1]) VALUES ('D', 2)");
            DataBase.Basic.ExecuteNonQuery("INSERT INTO [Szkolenia] ([SzkolenieNr], [SwiadectwoID1]) VALUES ('H', 1)");
            DataBase.Basic.ExecuteNonQuery("INSERT INTO [Szkolenia] ([SzkolenieNr]) VALUES ('B')");
            MDIMain main = new MDIMain();
            main.Show();

            // docFile is static, and setting it chooses where a loaded document template is
            // written.
            CSwiadectwa.docFile = Path.Combine(dir, "temp.doc");
            // A document template is written to docFile with its stored content and reported as
            // dok.
            Assert.Equal(CSwiadectwa.RodzajSwia.dok, CSwiadectwa.ZaladujSwiadectwo("D", SDIHistoriaKli.aForm));
            Assert.Equal("dokument", File.ReadAllText(CSwiadectwa.docFile));
            // Template 1 opens in MDIChildHtmlEdit as a child of the shown main window, with HTML
            // that holds the {KURSANTNR} placeholder.
            Assert.Equal(CSwiadectwa.RodzajSwia.html, CSwiadectwa.ZaladujSwiadectwo("H", SDIHistoriaKli.aForm));
            Assert.Same(main, MDIChildHtmlEdit.aForm.MdiParent);
            Assert.StartsWith("<html><body><h1>Zaświadczenie nr {KURSANTNR}", Field<TextBox>(MDIChildHtmlEdit.aForm, "txtHtml").Text);
            // A course with no template gives brak without a dialog. An unknown course number
            // gives brak with one dialog; rodzaj starts as dok, so the brak is known to come from
            // the call.
            Assert.Equal(CSwiadectwa.RodzajSwia.brak, CSwiadectwa.ZaladujSwiadectwo("B", SDIHistoriaKli.aForm));
            CSwiadectwa.RodzajSwia rodzaj = CSwiadectwa.RodzajSwia.dok;
            Assert.Single(Dialogs.Answer(() => rodzaj = CSwiadectwa.ZaladujSwiadectwo("brak", SDIHistoriaKli.aForm), Dialogs.Close));
            Assert.Equal(CSwiadectwa.RodzajSwia.brak, rodzaj);
            main.Close();
        }

        [Fact]
        public void Word_fills_the_placeholders_and_prints_the_certificate()
        {
            // The template here is plain text holding every placeholder. Replace reads docFile and
            // writes the filled copy to the path it is given.
            CSwiadectwa.docFile = Plik("temp.doc", "Świadectwo {KURSANTNR}: {IMIE} {NAZWISKO}, {NAZWASZKOLENIA} {SZKOLENIENR} od {DATA_ROZ}, ważne do {DATA_WAZ}.");
            string wynik = Path.Combine(dir, "wynik.doc");
            Assert.True(CSwiadectwa.Replace(wynik));
            // Dates come out as dd.MM.yyyy: DataS (1 February 2026) becomes 01.02.2026, and
            // DataKon becomes the validity date 03.02.2031.
            string tekst = "Świadectwo 12/2026: Jan Kowalski, BHP 3/2026 od 01.02.2026, ważne do 03.02.2031.";
            Assert.Equal(tekst, File.ReadAllText(wynik));

            Assert.True(CSwiadectwa.Drukuj(wynik, "3/2026", "12/2026"));
            Assert.Contains(tekst, Wydruk());
        }

        static void Docx(string path, params string[][] akapity)
        {
            // Each inner array is one paragraph and each string one run. Space = Preserve keeps
            // spaces at the edges of runs, such as the one after "dla ".
            using (WordprocessingDocument doc = WordprocessingDocument.Create(path, WordprocessingDocumentType.Document))
                doc.AddMainDocumentPart().Document = new Document(new Body(akapity.Select(runs =>
                    new Paragraph(runs.Select(t => new Run(new Text(t) { Space = SpaceProcessingModeValues.Preserve }))))));
        }

        [Fact]
        public void CDocx_fills_every_placeholder_saves_under_the_number_and_prints()
        {
            CDocx.docFile = Path.Combine(dir, "temp.docx");
            // {NAZWISKO} is split over three runs and {IMIE} appears twice, so the fill must work
            // across run borders and replace every occurrence.
            Docx(CDocx.docFile, new[] { "Świadectwo {KURSANTNR} dla {IMIE} {NAZ", "WIS", "KO}" },
                new[] { "{NAZWASZKOLENIA}, ważne do {DATA_WAZ}; {IMIE}" });
            // Drukuj takes the folder to save into. The result is named after KursantNr with its
            // slash turned into a dash, so 12/2026 gives 12-2026.docx.
            CDocx.Drukuj(dir);

            string zapisany = Path.Combine(dir, "12-2026.docx");
            using (WordprocessingDocument doc = WordprocessingDocument.Open(zapisany, false))
                Assert.Equal(new[] { "Świadectwo 12/2026 dla Jan Kowalski", "BHP, ważne do 03.02.2031; Jan" },
                    doc.MainDocumentPart.Document.Body.Elements<Paragraph>().Select(p => p.InnerText));
            // The print starts with a line holding the saved path, followed by each paragraph's
            // text on its own line.
            Assert.Equal("Wydruk: " + zapisany + "\nŚwiadectwo 12/2026 dla Jan Kowalski\nBHP, ważne do 03.02.2031; Jan\n", Wydruk());
        }

        [Fact]
        public void A_course_register_is_saved_named_exported_and_deleted()
        {
            string plik = Plik("dziennik.doc", "dziennik 1");
            // Save with a null ID inserts a register and returns its new ID, and the stored name
            // is the file path given.
            int? id = CDziennik.Save(plik, null);
            Assert.Equal(plik, CDziennik.GetDziennikName(id.Value));
            // Saving under the same ID replaces the content without a new ID, and Export then
            // writes that new content out.
            Assert.Equal(id, CDziennik.Save(Plik("dziennik2.doc", "dziennik 2"), id));
            Assert.True(CDziennik.Export(id.Value, Path.Combine(dir, "eksport.doc")));
            Assert.Equal("dziennik 2", File.ReadAllText(Path.Combine(dir, "eksport.doc")));
            CDziennik.Delete(id.Value);
            // After Delete, the name lookup returns an empty string.
            Assert.Equal("", CDziennik.GetDziennikName(id.Value));
        }

        [Fact]
        public void An_instructor_is_saved_and_updated()
        {
            KSzkol.mod_stale.CProwadzacy prowadzacy = new KSzkol.mod_stale.CProwadzacy { Nazwa = "Jan Nowak", Uwagi = "BHP" };
            // The first Save inserts, because ProwadzacyID is unset. The ID is then read from the
            // table so that the second Save updates the same row.
            prowadzacy.Save();
            prowadzacy.ProwadzacyID = (int)KSzkol.mod_stale.CProwadzacy.GetTable().Rows[0]["ProwadzacyID"];
            prowadzacy.Nazwa = "Jan Nowak-Kowalski";
            prowadzacy.Active = false;
            prowadzacy.Save();
            DataRow row = KSzkol.mod_stale.CProwadzacy.GetTable().Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { "Jan Nowak-Kowalski", "BHP", false }, new[] { row["Nazwa"], row["Uwagi"], row["Active"] });

            ComboBox lista = new ComboBox();
            // The ComboBox sits on a shown form so that it has a binding context and SelectedValue
            // works. FillComboBox from mod_szkol selects the only instructor.
            new Form { Controls = { lista } }.Show();
            KSzkol.mod_szkol.CProwadzacy.FillComboBox(lista);
            Assert.Equal(row["ProwadzacyID"], lista.SelectedValue);
        }

        [Fact]
        public void The_lookups_read_types_companies_and_enrolments()
        {
            foreach (string sql in new[] {
                "INSERT INTO [TypNumeracji] ([Nazwa]) VALUES ('Roczna')",
                "INSERT INTO [TypSzkolenia] ([Nazwa], [TypNumeracjiID], [TypNumOsobID], [Dni], [Lat], [SwiadectwoID]) VALUES ('BHP', 1, 1, 2, 5, 1)",
                "INSERT INTO [Firma] ([Nazwa], [Adres], [Active]) VALUES ('Zeta', 'Gdańsk', 1)",
                "INSERT INTO [Firma] ([Nazwa], [Active]) VALUES ('Alfa', 1)",
                "INSERT INTO [Firma] ([Nazwa], [Active]) VALUES ('Stara', 0)",
                "INSERT INTO [Szkolenia] ([SzkolenieNr], [TypSzkoleniaID]) VALUES ('1/2026', 1)",
                "INSERT INTO [Klienci] ([Nazwisko]) VALUES ('Nowak')",
                "INSERT INTO [SzkolKlienta] ([KursantNr], [SzkolenieNr], [KlientID]) VALUES ('K1', '1/2026', 1)" })
                DataBase.Basic.ExecuteNonQuery(sql);

            // Type 1 has 2 days, 5 years, template 1 and numbering 1 for both kinds. Its second
            // template was never set and reads 0, as does GetDni for an unknown ID.
            Assert.Equal(new[] { 2, 0, 5, 1, 1, 1 }, new[] { CTypySzkolenia.GetDni(1), CTypySzkolenia.GetSwiad2(1), CTypySzkolenia.GetLat(1),
                CTypySzkolenia.GetSwiad1(1), CTypySzkolenia.GetTypNumeracjiID(1), CTypySzkolenia.GetTypNumeracjiOsobID(1) });
            Assert.Equal(0, CTypySzkolenia.GetDni(99));
            // GetTyp goes from the course to its type and on to the name of that type's numbering.
            // An unknown course gives an empty string.
            Assert.Equal("Roczna", CSzkolKlient.GetTyp("1/2026"));
            Assert.Equal("", CSzkolKlient.GetTyp("brak"));

            CFirma zeta = new CFirma(1);
            Assert.Equal("Zeta Gdańsk", zeta.Nazwa + " " + zeta.Adres);
            Assert.Equal("Alfa", CFirma.GetNazwa(2));
            // GetTableAll leaves out the inactive firm Stara, so two firms remain.
            Assert.Equal(2, CFirma.GetTableAll().Rows.Count);

            RibbonComboBox ribbon = new RibbonComboBox();
            // Both fills add to the same list without clearing it. Numbering buttons carry their
            // name as Value, and firm buttons carry their ID as a string.
            CTypyNumeracji.FillComboBox(ribbon);
            CFirma.FillComboBox(ribbon);
            Assert.Equal(new[] { "(brak)", "Roczna", "Zeta", "Alfa" }, ribbon.DropDownItems.Cast<RibbonButton>().Select(b => b.Text));
            Assert.Equal("Roczna", ((RibbonButton)ribbon.DropDownItems[1]).Value);
            Assert.Equal("2", ((RibbonButton)ribbon.DropDownItems[3]).Value);

            ComboBox firmy = new ComboBox(), aktywne = new ComboBox(), typy = new ComboBox();
            new Form { Controls = { firmy, aktywne, typy } }.Show();
            // FillComboBox3 binds all three firms in ID order, the inactive one included, and Alfa
            // (ID 2) ends up selected.
            CFirma.FillComboBox3(firmy);
            Assert.Equal(new object[] { 1, 2, 3 }, ((DataTable)firmy.DataSource).Rows.Cast<DataRow>().Select(r => r["FirmaID"]));
            Assert.Equal(2, firmy.SelectedValue);
            // FillComboBox2 binds only the active firms, sorted by name.
            CFirma.FillComboBox2(aktywne);
            Assert.Equal(new object[] { "Alfa", "Zeta" }, ((DataTable)aktywne.DataSource).Rows.Cast<DataRow>().Select(r => r["Nazwa"]));
            // A list that can't be typed in has no highlighted text: the item's text is compared.
            aktywne.DropDownStyle = ComboBoxStyle.DropDownList;
            // SelectComboBox accepts either a name or an ID: by name it sets the value to 1, and
            // by ID it sets the text to Zeta.
            CFirma.SelectComboBox(aktywne, "Zeta");
            Assert.Equal(1, aktywne.SelectedValue);
            CFirma.SelectComboBox(aktywne, 1);
            Assert.Equal("Zeta", aktywne.Text);
            CTypySzkolenia.FillComboBox(typy);
            Assert.Equal("BHP", typy.Text);

            // Removing an unknown enrolment reports false; removing an existing one reports true.
            Assert.False(Helper.SzkolKlientRowUsun("brak"));
            Assert.True(Helper.SzkolKlientRowUsun("K1"));
        }
    }
}
