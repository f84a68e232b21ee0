/*
 * Seeds two clients, two training types, three courses and four enrolments, then checks the year
 * queries of CSzkolenia and CKlient, the filters that MDIMain applies to the history grid of
 * SDIHistoriaKli, and the two ways of adding an enrolment. xUnit builds a new instance for each
 * test, so the base constructor first gives it a fresh database and this constructor seeds it
 * again. Grid contents are read through Widoczne, private controls through Field, and private
 * handlers through Handler or reflection. Each test that opens MDIMain closes it at its end.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using KSzkol;
using KSzkol.mod_klient;
using KSzkol.mod_szkol;
using Xunit;

namespace Tests
{
    /// <summary>
    /// SDIHistoriaKli inside MDIMain, its filters on the main window, and DodajPrzydzialForm, on
    /// courses that start in this year and in the last.
    /// </summary>
    public class HistoriaTests : KSzkolBaza
    {
        /// <summary>
        /// Dates are built from the current year, so the "this year" and "last year" cases hold on
        /// whatever day the tests run.
        /// </summary>
        static readonly int rok = DateTime.Today.Year;

        /// <summary>
        /// Runs after KSzkolBaza has created the database, so IDs start from 1: BHP is type 1 and
        /// PPOŻ type 2, O'Brien is client 1 and Nowak client 2. The numbers passed to Szkolenie and
        /// Zapis below rely on these IDs.
        /// </summary>
        public HistoriaTests()
        {
            foreach (string sql in new[] {
                "INSERT INTO [TypSzkolenia] ([Nazwa], [SwiadectwoID]) VALUES ('BHP', 1)",
                "INSERT INTO [TypSzkolenia] ([Nazwa], [SwiadectwoID]) VALUES ('PPOŻ', 1)",
                "INSERT INTO [Klienci] ([Nazwisko], [Imie], [Firma], [DataUr]) VALUES ('O''Brien', 'Jan', 'Alfa', '1980-01-02')",
                "INSERT INTO [Klienci] ([Nazwisko], [Imie], [Firma], [DataUr]) VALUES ('Nowak', 'Anna', 'Beta', '1990-05-06')" })
                DataBase.Basic.ExecuteNonQuery(sql);
            // Course 1/rok is BHP and ends on 15 March, and 2/rok is PPOŻ and ends on 15 May. The
            // last-year course starts on 31 December but ends in this year, so only its start puts
            // it in last year.
            Szkolenie("1/" + rok, 1, new DateTime(rok, 2, 1), new DateTime(rok, 3, 15));
            Szkolenie("2/" + rok, 2, new DateTime(rok, 4, 1), new DateTime(rok, 5, 15));
            Szkolenie("1/" + (rok - 1), 1, new DateTime(rok - 1, 12, 31), new DateTime(rok, 3, 20));
            // K1 and K2 are O'Brien's BHP and PPOŻ, K3 is Nowak's BHP this year, and K4 is Nowak's
            // BHP on last year's course.
            Zapis("K1", "1/" + rok, 1);
            Zapis("K2", "2/" + rok, 1);
            Zapis("K3", "1/" + rok, 2);
            Zapis("K4", "1/" + (rok - 1), 2);
        }

        static void Szkolenie(string nr, int typ, DateTime od, DateTime kon)
        {
            // Dates are sent as typed parameters rather than as text in the SQL, so the current
            // culture's date format never enters the statement.
            LORBEVIO.Command c = new LORBEVIO.Command("INSERT INTO [Szkolenia] ([SzkolenieNr], [TypSzkoleniaID], [DateS], [DateKon], [Firma]) VALUES (@nr, @typ, @od, @kon, 'Ośrodek')");
            c.AddParameter("@nr", SqlDbType.NVarChar, nr);
            c.AddParameter("@typ", SqlDbType.Int, typ);
            c.AddParameter("@od", SqlDbType.DateTime, od);
            c.AddParameter("@kon", SqlDbType.DateTime, kon);
            DataBase.Basic.ExecuteNonQuery(c);
        }

        static void Zapis(string kursant, string szkolenie, int klient)
        {
            DataBase.Basic.ExecuteNonQuery(string.Format("INSERT INTO [SzkolKlienta] ([KursantNr], [SzkolenieNr], [KlientID]) VALUES ('{0}', '{1}', {2})", kursant, szkolenie, klient));
        }

        /// <summary>The rows that the history window shows, as "Lp Nazwisko Rodzaj".</summary>
        static string[] Widoczne()
        {
            // Reads the private grid of the static SDIHistoriaKli.aForm after its filters have
            // run. Lp is the number the window gives each shown row, so "1 Nowak BHP" means Nowak
            // comes first.
            return Field<DataGridView>(SDIHistoriaKli.aForm, "dgvKlienci").Rows.Cast<DataGridViewRow>()
                .Select(r => r.Cells["Lp"].Value + " " + r.Cells["Nazwisko"].Value + " " + r.Cells["Rodzaj"].Value).ToArray();
        }

        MDIMain Start()
        {
            MDIMain main = new MDIMain();
            main.Show();
            // Only the first six characters are compared, so the title may carry more text after
            // the program name.
            Assert.Equal("KSzkol", main.Text.Substring(0, 6));
            // Showing the main window is expected to open the history window as its one and only
            // MDI child.
            Assert.Same(SDIHistoriaKli.aForm, main.MdiChildren.Single());
            return main;
        }

        [Fact]
        public void GetTable_lists_the_enrolments_of_the_courses_of_one_year()
        {
            // Only K1 to K3 come back for this year. K4 is left out although its course ends this
            // year, because the course starts on 31 December of last year.
            DataTable dt = CSzkolenia.GetTable(rok, null);
            Assert.Equal(new[] { "K1", "K2", "K3" }, dt.Rows.Cast<DataRow>().Select(r => r["KursantNr"]).OrderBy(k => k));
            DataRow r1 = dt.Select("KursantNr = 'K1'")[0];
            // K1's DataWaznosci equals its course's end date, and Lp is still DBNull in the table:
            // the numbering seen in Widoczne is added by the window.
            Assert.Equal(new object[] { "O'Brien", "Alfa", "BHP", new DateTime(rok, 3, 15), "1/" + rok, 1, DBNull.Value },
                new[] { r1["Nazwisko"], r1["Firma"], r1["Rodzaj"], r1["DataWaznosci"], r1["SzkolenieNr"], r1["KlientID"], r1["Lp"] });
            // With last year and a second argument of 2, only K4 (Nowak on last year's course) is
            // left.
            Assert.Equal(new object[] { "K4" }, CSzkolenia.GetTable(rok - 1, 2).Rows.Cast<DataRow>().Select(r => r["KursantNr"]));
        }

        [Fact]
        public void GetTable2_lists_the_courses_of_one_year_or_all_by_their_start()
        {
            DataTable zRoku = null, wszystkie = null;
            // Both calls run under Dialogs.Answer, and the empty result shows that neither one
            // raised a dialog.
            Assert.Empty(Dialogs.Answer(() => { zRoku = CKlient.GetTable2(rok); wszystkie = CKlient.GetTable2(null); }));
            Assert.Equal(new object[] { "1/" + rok, "2/" + rok }, zRoku.Rows.Cast<DataRow>().Select(r => r["SzkolenieNr"]));
            // With null, every course comes back, ordered by start date: 31 December of last year,
            // then 1 February and 1 April of this year.
            Assert.Equal(new object[] { "1/" + (rok - 1), "1/" + rok, "2/" + rok }, wszystkie.Rows.Cast<DataRow>().Select(r => r["SzkolenieNr"]));
        }

        [Fact]
        public void The_main_window_filters_the_history_and_numbers_what_it_shows()
        {
            MDIMain main = Start();
            // Unfiltered, this year's three rows are sorted by surname and numbered from 1.
            Assert.Equal(new[] { "1 Nowak BHP", "2 O'Brien BHP", "3 O'Brien PPOŻ" }, Widoczne());

            // A surname fragment that contains an apostrophe still matches, and Lp is renumbered 1
            // and 2 for the rows that remain.
            Field<TextBox>(main, "tbNazwisko").Text = "O'Br";
            Assert.Equal(new[] { "1 O'Brien BHP", "2 O'Brien PPOŻ" }, Widoczne());
            Field<TextBox>(main, "tbNazwisko").Text = "";
            Field<TextBox>(main, "tbFirma").Text = "Bet";
            Assert.Equal(new[] { "1 Nowak BHP" }, Widoczne());
            Field<TextBox>(main, "tbFirma").Text = "";
            DateTimePicker waznosc = Field<DateTimePicker>(main, "dtpWaznosc");
            waznosc.Checked = true;
            // With the picker checked at 10 May, the PPOŻ row (valid to 15 May) stays and both BHP
            // rows (valid to 15 March) drop out. Unchecking the picker lifts this filter again.
            waznosc.Value = new DateTime(rok, 5, 10);
            Assert.Equal(new[] { "1 O'Brien PPOŻ" }, Widoczne());
            waznosc.Checked = false;
            RibbonComboBox rodzaj = Field<RibbonComboBox>(main, "cbRodzaj");
            // Index 2 of the type list keeps only PPOŻ. Index 0 is the "(Wszystkie)" entry, which
            // brings every row back.
            rodzaj.SelectedIndex = 2;
            Assert.Equal(new[] { "1 O'Brien PPOŻ" }, Widoczne());
            rodzaj.SelectedIndex = 0;
            Assert.Equal("(Wszystkie)", rodzaj.Text);
            Assert.Equal(3, Widoczne().Length);

            // All four filters combine: O'Brien, Alfa, a validity date of 1 March and type index 1
            // (BHP) leave only K1.
            Field<TextBox>(main, "tbNazwisko").Text = "O'Brien";
            Field<TextBox>(main, "tbFirma").Text = "Alfa";
            waznosc.Checked = true;
            waznosc.Value = new DateTime(rok, 3, 1);
            rodzaj.SelectedIndex = 1;
            Assert.Equal(new[] { "1 O'Brien BHP" }, Widoczne());

            // btnCzysc_Click clears the filter fields, so the full list of three rows returns.
            Handler(main, "btnCzysc_Click");
            Assert.Equal(new[] { "1 Nowak BHP", "2 O'Brien BHP", "3 O'Brien PPOŻ" }, Widoczne());
            Assert.Equal("", Field<TextBox>(main, "tbNazwisko").Text);
            main.Close();
        }

        [Fact]
        public void Changing_the_year_reloads_the_list()
        {
            MDIMain main = Start();
            // Setting the year to last year reloads the grid with no other step, and only Nowak's
            // K4 is left.
            Field<NumericUpDown>(main, "nudRok").Value = rok - 1;
            Assert.Equal(new[] { "Nowak" }, Widoczne().Select(w => w.Split(' ')[1]));
            main.Close();
        }

        [Fact]
        public void The_edit_control_assigns_a_new_person_to_the_selected_course()
        {
            MDIMain main = Start();
            // The link handler is private and takes a sender and event args, both passed as null.
            // The lambda fills the dialog that the handler opens and confirms it with OK.
            Dialogs.Answer(() => main.GetType().GetMethod("llEdytujKlienta_LinkClicked", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(main, new object[] { null, null }), f =>
                {
                    Field<TextBox>(f, "tbNazwisko").Text = "Zielińska";
                    Field<TextBox>(f, "tbImie").Text = "Ewa";
                    Field<DateTimePicker>(f, "dtpDataUr").Value = new DateTime(1985, 7, 8);
                    Field<TextBox>(f, "tbKursantNr").Text = "K9";
                    Field<NumericUpDown>(f, "nudCena").Value = 150.5m;
                    Dialogs.Click("OK")(f);
                });
            main.Close();

            // The new enrolment K9 belongs to course 1/rok, so its validity (15 March) and its
            // type (BHP) come from that course.
            CSzkolKlient zapis = new CSzkolKlient("K9");
            Assert.Equal(new object[] { "1/" + rok, "Zielińska", 150.5m, new DateTime(rok, 3, 15), "BHP" },
                new object[] { zapis.SzkolenieNr, zapis.Nazwisko, zapis.Cena, zapis.DataWaznosci, zapis.Rodzaj });
            CKlient klient = new CKlient(zapis.KlientID);
            // A client record is created for the new person. Both sides format the birth date with
            // the same current culture, so the string comparison holds.
            Assert.Equal("Ewa " + new DateTime(1985, 7, 8), klient.Imie + " " + klient.DataUr);
        }

        DodajPrzydzialForm Przydzial(string nazwisko, string nr)
        {
            // The form is built on the first row of this year's enrolment view and shown. Only the
            // surname and the number are filled in.
            DodajPrzydzialForm form = new DodajPrzydzialForm(CSzkolenia.GetTable(rok, null).DefaultView[0]);
            form.Show();
            Field<TextBox>(form, "tbNazwisko").Text = nazwisko;
            Field<TextBox>(form, "tbKursantNr").Text = nr;
            return form;
        }

        /// <summary>
        /// Counts every enrolment; the seed leaves 4.
        /// </summary>
        int Kursanci() { return (int)Scalar("SELECT COUNT(*) FROM [SzkolKlienta]"); }

        [Fact]
        public void An_empty_surname_or_number_is_refused()
        {
            // Both forms are created before either click. Each refusal shows the same message,
            // which is closed, and neither click writes a row.
            foreach (DodajPrzydzialForm form in new[] { Przydzial("", "K9"), Przydzial("Zielińska", "") })
                Assert.Equal(new[] { "Uzupełnij wszystkie pola" }, Dialogs.Answer(() => Handler(form, "btnOK_Click"), Dialogs.Close));
            Assert.Equal(4, Kursanci());
        }

        [Fact]
        public void The_demo_limit_warns_from_40_and_stops_at_50()
        {
            // With a client of ID 45 present, the add still goes through but shows the demo-limit
            // warning, so the enrolment count rises to 5.
            DataBase.Basic.ExecuteNonQuery("INSERT INTO [Klienci] ([KlientID], [Nazwisko]) VALUES (45, 'Czterdziesty piąty')");
            DodajPrzydzialForm form = Przydzial("Zielińska", "K9");
            List<string> texts = Dialogs.Answer(() => Handler(form, "btnOK_Click"), Dialogs.Close);
            Assert.Equal(new[] { "Posostało 45 możliwych do wprowadzenia kursantów w wersji demo." }, texts);
            Assert.Equal(5, Kursanci());

            // With a client of ID 50 present, the add is refused: no enrolment is written and no
            // client named Wiśniewski is created.
            DataBase.Basic.ExecuteNonQuery("INSERT INTO [Klienci] ([KlientID], [Nazwisko]) VALUES (50, 'Pięćdziesiąty')");
            form = Przydzial("Wiśniewski", "K10");
            texts = Dialogs.Answer(() => Handler(form, "btnOK_Click"), Dialogs.Close);
            Assert.Equal(new[] { "Wersja demo nie pozwala wprowadzić więcej kursantów." }, texts);
            Assert.Equal(5, Kursanci());
            Assert.Equal(0, Scalar("SELECT COUNT(*) FROM [Klienci] WHERE [Nazwisko] = 'Wiśniewski'"));
        }
    }
}
