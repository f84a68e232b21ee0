/*
 * Drives DodajTypSzkoleniaForm through its private handlers. Dodaj and Usun change only the form's
 * table, OK (zastosujBtn_Click) writes the changes to TypSzkolenia, and Anuluj drops them. Each
 * click runs under Dialogs.Answer, so the returned list holds the texts of any dialogs shown, and
 * replies such as Dialogs.Close or a filled numbering dialog can be passed in. The tests then
 * check the TypSzkolenia and TypNumeracji rows directly.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using KSzkol;
using KSzkol.mod_szkol;
using Xunit;

namespace Tests
{
    /// <summary>DodajTypSzkoleniaForm (Narzędzia -> Rodzaj szkolenia) through its own handlers.</summary>
    public class TypySzkoleniaTests : KSzkolBaza
    {
        /// <summary>
        /// The form loads its table and lists when created, so an existing type is already in the
        /// fields after opening.
        /// </summary>
        DodajTypSzkoleniaForm Otworz()
        {
            DodajTypSzkoleniaForm form = new DodajTypSzkoleniaForm();
            form.Show();
            return form;
        }

        static List<string> Kliknij(Form form, string handler, params Action<Form>[] answers)
        {
            return Dialogs.Answer(() => Handler(form, handler), answers);
        }

        static void Wpisz(Form form, string nazwa, int dni, string opis)
        {
            Field<TextBox>(form, "nazwaTextBox").Text = nazwa;
            Field<NumericUpDown>(form, "dniNUD").Value = dni;
            // Years are always set to 3, the value that the saved rows are checked against.
            Field<NumericUpDown>(form, "latNUD").Value = 3;
            Field<TextBox>(form, "opisTextBox").Text = opis;
        }

        static Action<Form> NowyTypNumeracji(string nazwa)
        {
            // Types the name into the first text box of the numbering dialog, then clicks OK.
            return f => { f.Controls.OfType<TextBox>().First().Text = nazwa; Dialogs.Click("OK")(f); };
        }

        [Fact]
        public void Types_added_with_Dodaj_are_saved_on_OK_with_the_values_entered()
        {
            DodajTypSzkoleniaForm form = Otworz();
            // A fresh database offers only "(brak)" as a numbering type.
            Assert.Equal(new[] { "(brak)" }, ((DataTable)Field<ComboBox>(form, "typNumeruCB").DataSource).Rows.Cast<DataRow>().Select(r => r["Nazwa"]));
            Wpisz(form, "BHP", 2, "Szkolenie okresowe");
            Assert.Empty(Kliknij(form, "dodajBtn_Click"));
            // A numbering type is saved at once, before OK, so its ID can be read here.
            Kliknij(form, "btnTyp_Click", NowyTypNumeracji("Roczna"));
            int roczna = (int)Scalar("SELECT [TypID] FROM [TypNumeracji] WHERE [Nazwa] = 'Roczna'");
            Wpisz(form, "PPOŻ", 1, "Ochrona przeciwpożarowa");
            Field<ComboBox>(form, "typNumeruCB").SelectedValue = roczna;
            Field<ComboBox>(form, "typNumeracjiOsobCB").SelectedValue = roczna;
            Assert.Empty(Kliknij(form, "dodajBtn_Click"));
            Assert.Empty(Kliknij(form, "zastosujBtn_Click"));
            Assert.Equal(DialogResult.OK, form.DialogResult);

            DataTable dt = DataBase.Basic.ExecuteDataTable("SELECT Nazwa, TypNumeracjiID, TypNumOsobID, Dni, Lat, Opis, SwiadectwoID, country, Active FROM TypSzkolenia ORDER BY TypSzkoleniaID");
            // Left at "(brak)", both numbering columns are saved as DBNull. Dni and Lat come back
            // as short, SwiadectwoID as 1, country as "pl" and Active as true.
            Assert.Equal(new object[] { "BHP", DBNull.Value, DBNull.Value, (short)2, (short)3, "Szkolenie okresowe", 1, "pl", true }, dt.Rows[0].ItemArray);
            Assert.Equal(new object[] { "PPOŻ", roczna, roczna, (short)1, (short)3, "Ochrona przeciwpożarowa", 1, "pl", true }, dt.Rows[1].ItemArray);
        }

        [Fact]
        public void A_name_that_exists_is_refused()
        {
            DodajTypSzkoleniaForm form = Otworz();
            Wpisz(form, "BHP", 1, "");
            Kliknij(form, "dodajBtn_Click");
            // The second Dodaj with the same name shows one message, and after OK only one row
            // exists.
            Assert.Equal(new[] { "Rodzaj szkolenia o tej nazwie już istnieje." }, Kliknij(form, "dodajBtn_Click", Dialogs.Close));
            Kliknij(form, "zastosujBtn_Click");
            Assert.Equal(1, Scalar("SELECT COUNT(*) FROM [TypSzkolenia]"));
        }

        [Fact]
        public void Without_certificates_Dodaj_asks_to_fill_all_fields()
        {
            // With every template made inactive, Dodaj refuses and shows the message asking to
            // fill all fields.
            DataBase.Basic.ExecuteNonQuery("UPDATE [Swiadectwa] SET [Active] = 0");
            DodajTypSzkoleniaForm form = Otworz();
            Wpisz(form, "BHP", 1, "");
            Assert.Equal(new[] { "Uzupełnij wszystkie pola" }, Kliknij(form, "dodajBtn_Click", Dialogs.Close));
        }

        [Fact]
        public void Popraw_and_OK_update_the_selected_type()
        {
            DataBase.Basic.ExecuteNonQuery("INSERT INTO [TypSzkolenia] ([Nazwa], [TypNumeracjiID], [Dni], [Lat], [SwiadectwoID]) VALUES ('BHP', -1, 1, 1, 1)");
            DodajTypSzkoleniaForm form = Otworz();
            // The existing row is loaded into the fields on opening, so Popraw works on it.
            Assert.Equal("BHP", Field<TextBox>(form, "nazwaTextBox").Text);
            Wpisz(form, "BHP okresowe", 4, "Poprawione");
            // Popraw changes the selected row, and OK writes its new name, days and description.
            Assert.Empty(Kliknij(form, "edytujBtn_Click"));
            Assert.Empty(Kliknij(form, "zastosujBtn_Click"));
            Assert.Equal("BHP okresowe 4 Poprawione", DataBase.Basic.ExecuteDataTable("SELECT Nazwa, Dni, Opis FROM TypSzkolenia").Rows[0].ItemArray.Aggregate((a, b) => a + " " + b));
        }

        [Fact]
        public void Usun_and_OK_make_the_type_inactive_and_it_leaves_the_list()
        {
            DataBase.Basic.ExecuteNonQuery("INSERT INTO [TypSzkolenia] ([Nazwa], [Dni], [Lat], [SwiadectwoID]) VALUES ('BHP', 1, 1, 1)");
            DodajTypSzkoleniaForm form = Otworz();
            Kliknij(form, "usunBtn_Click");
            // A removed row, still in the table until OK, doesn't stop Dodaj.
            Wpisz(form, "PPOŻ", 1, "");
            Assert.Empty(Kliknij(form, "dodajBtn_Click"));
            Assert.Empty(Kliknij(form, "zastosujBtn_Click"));
            // Usun does not delete the row: after OK it has Active false, and GetTableSzkolenia
            // lists only the active PPOŻ.
            Assert.Equal(false, Scalar("SELECT [Active] FROM [TypSzkolenia] WHERE [Nazwa] = 'BHP'"));
            Assert.Equal(new[] { "PPOŻ" }, CSzkolenia.GetTableSzkolenia().Rows.Cast<DataRow>().Select(r => r["Nazwa"]));
        }

        [Fact]
        public void Anuluj_saves_nothing()
        {
            DodajTypSzkoleniaForm form = Otworz();
            Wpisz(form, "BHP", 1, "");
            Kliknij(form, "dodajBtn_Click");
            // Anuluj sets Cancel and drops the BHP that was added but not saved.
            Kliknij(form, "anulujBtn_Click");
            Assert.Equal(DialogResult.Cancel, form.DialogResult);
            Assert.Equal(0, Scalar("SELECT COUNT(*) FROM [TypSzkolenia]"));
        }

        [Fact]
        public void TypNumeracjiForm_adds_a_type_that_both_lists_show_and_Cancel_adds_none()
        {
            DodajTypSzkoleniaForm form = Otworz();
            // Anuluj in the numbering dialog adds nothing, so only the initial row remains.
            Kliknij(form, "btnTyp_Click", Dialogs.Click("Anuluj"));
            Assert.Equal(1, Scalar("SELECT COUNT(*) FROM [TypNumeracji]"));
            Kliknij(form, "btnTyp_Click", NowyTypNumeracji("Roczna"));
            // After Roczna is added, both numbering lists are bound again and show it.
            foreach (string lista in new[] { "typNumeruCB", "typNumeracjiOsobCB" })
                Assert.Equal(new[] { "(brak)", "Roczna" }, ((DataTable)Field<ComboBox>(form, lista).DataSource).Rows.Cast<DataRow>().Select(r => r["Nazwa"]));
        }
    }
}
