/*
 * Reads course data for the course windows: the active course types, and a join of enrolments with
 * their courses, clients and course types, optionally limited to one start year and one client.
 * MakeDataGreadView2 rebuilds a grid's columns so that each is tied by DataPropertyName to a
 * column that GetTable returns, including the Lp column that GetTable adds. Both queries run
 * through Basic.ExecuteDataTable2 with their values passed as parameters.
 */
using System;
using System.Data;
using System.Windows.Forms;
using LORBEVIO;
using static KSzkol.DataBase;


namespace KSzkol.mod_szkol
{
    /// <summary>
    /// The course types that their dialog edits, and the enrolment history that SDIHistoriaKli shows.
    /// </summary>
    class CSzkolenia
    {
        /// <summary>
        /// The active course types with every column that DodajTypSzkoleniaForm and CTypySzkolenia.Save
        /// read.
        /// </summary>
        public static DataTable GetTableSzkolenia()
        {
            // Course types with Active other than 1 are left out, so a deactivated type is not
            // returned.
            string sql = @"SELECT TypSzkoleniaID, Nazwa, TypNumeracjiID, TypNumOsobID, Dni, Lat, Opis, Path, SwiadectwoID, SwiadectwoID2, country
FROM TypSzkolenia WHERE Active = 1";
            Command c = new Command(sql);
            return Basic.ExecuteDataTable2(c);
        }

        /// <summary>
        /// Builds fixed columns whose DataPropertyName matches the columns of GetTable, as
        /// CKlient.MakeDataGreadView does.
        /// </summary>
        public static void MakeDataGreadView2(DataGridView dgv)
        {
            // Detaches any earlier table before the columns are cleared, so the grid holds only
            // the nine columns built below until a table is bound again.
            dgv.DataSource = null;
            dgv.Columns.Clear();
            int x = 0;
            // This count must equal the number of columns named below; one more assignment would
            // index past the last column.
            dgv.ColumnCount = 9;
            dgv.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.None;

            // C# evaluates the left index before x++ runs, so both sides address the same column:
            // here both are column 0, and x becomes 1 for the next line.
            dgv.Columns[x].Name = dgv.Columns[x++].DataPropertyName = "Lp";
            dgv.Columns["Lp"].HeaderText = "Lp.";
            dgv.Columns["Lp"].Width = 30;
            dgv.Columns[x].Name = dgv.Columns[x++].DataPropertyName = "Nazwisko";
            dgv.Columns["Nazwisko"].HeaderText = "Nazwisko";
            dgv.Columns["Nazwisko"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dgv.Columns[x].Name = dgv.Columns[x++].DataPropertyName = "Imie";
            dgv.Columns["Imie"].HeaderText = "Imie";
            dgv.Columns["Imie"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dgv.Columns[x].Name = dgv.Columns[x++].DataPropertyName = "Firma";
            dgv.Columns["Firma"].HeaderText = "Firma";
            dgv.Columns["Firma"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgv.Columns[x].Name = dgv.Columns[x++].DataPropertyName = "Rodzaj";
            dgv.Columns["Rodzaj"].HeaderText = "Rodzaj szkolenia";
            dgv.Columns["Rodzaj"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dgv.Columns[x].Name = dgv.Columns[x++].DataPropertyName = "DataWaznosci";
            dgv.Columns["DataWaznosci"].HeaderText = "Data waż.";
            dgv.Columns["DataWaznosci"].DefaultCellStyle.Format = "yyyy-MM-dd";
            dgv.Columns["DataWaznosci"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dgv.Columns[x].Name = dgv.Columns[x++].DataPropertyName = "SzkolenieNr";
            dgv.Columns["SzkolenieNr"].HeaderText = "Nr szkolenia";
            dgv.Columns["SzkolenieNr"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dgv.Columns[x].Name = dgv.Columns[x++].DataPropertyName = "KursantNr";
            dgv.Columns["KursantNr"].HeaderText = "Nr kursanta";
            dgv.Columns["KursantNr"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            // KlientID is bound but hidden, so a row still carries the client's key for code that
            // reads it.
            dgv.Columns[x].Name = dgv.Columns[x++].DataPropertyName = "KlientID";
            dgv.Columns["KlientID"].Visible = false;
        }

        /// <summary>
        /// One row per enrolment in the courses that start in the year odRoku (the half-open range of
        /// CKlient.GetTable), optionally of one client only. DataWaznosci is the course's DateKon; Lp
        /// is added empty, for the window to number.
        /// </summary>
        public static DataTable GetTable(int? odRoku, int? KlientID)
        {
            // The inner joins drop enrolments whose course or client row is missing, while the
            // left join keeps courses without a matching type, whose Rodzaj is then NULL.
            String sql = @"
SELECT     Klienci.Nazwisko, Klienci.Imie, Klienci.Firma, TypSzkolenia.Nazwa AS Rodzaj, Szkolenia.DateKon AS DataWaznosci, Szkolenia.SzkolenieNr, SzkolKlienta.KursantNr, Klienci.KlientID
FROM            SzkolKlienta INNER JOIN
                         Szkolenia ON SzkolKlienta.SzkolenieNr = Szkolenia.SzkolenieNr INNER JOIN
                         Klienci ON SzkolKlienta.KlientID = Klienci.KlientID LEFT OUTER JOIN
                         TypSzkolenia ON Szkolenia.TypSzkoleniaID = TypSzkolenia.TypSzkoleniaID";
            // For a year Y, DataS is 1 January of Y and DataK is 1 January of Y+1, so a course
            // starting on 31 December of Y counts, and one starting on 1 January of Y+1 does not.
            if (odRoku != null)
                sql += " WHERE Szkolenia.DateS >= @DataS AND Szkolenia.DateS < @DataK";
            // The connective depends on whether a WHERE clause already exists. With both arguments
            // null there is no filter, and every enrolment is returned.
            if (KlientID != null)
                sql += (odRoku != null ? " AND" : " WHERE") + " Klienci.KlientID = @KlientID";
            // KlientID follows the surname so that the rows of two clients with the same surname
            // are not interleaved.
            sql += " ORDER BY Klienci.Nazwisko, Klienci.KlientID, Szkolenia.DateKon";

            Command zapytanie = new Command(sql);
            if (odRoku != null)
            {
                // odRoku must lie between 1 and 9998, or one of these DateTime constructors throws
                // ArgumentOutOfRangeException.
                zapytanie.AddParameter("@DataS", SqlDbType.DateTime, new DateTime(odRoku.Value, 1, 1));
                zapytanie.AddParameter("@DataK", SqlDbType.DateTime, new DateTime(odRoku.Value + 1, 1, 1));
            }
            if (KlientID != null)
                zapytanie.AddParameter("@KlientID", SqlDbType.Int, KlientID);

            DataTable dane = Basic.ExecuteDataTable2(zapytanie);
            // Lp is appended after the fill as an Int32 column, last in the table. Its position
            // there does not matter, because the grid finds it by DataPropertyName.
            dane.Columns.Add(new System.Data.DataColumn("Lp", System.Type.GetType("System.Int32")));
            return dane;
        }
    }
}
