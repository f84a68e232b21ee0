/*
 * Loads client, course and course-expiry data from the Klienci, Szkolenia, SzkolKlienta and
 * TypSzkolenia tables and lays it out in WinForms DataGridViews. An instance holds one client row,
 * which the constructor fills through Otworz. The static GetTable methods build parameterised SQL
 * and run it through DataBase.Basic.ExecuteDataTable2. GetTable, GetTable2 and GetTable3 also
 * append an empty Lp column. The MakeDataGreadView methods define bound columns before a table is
 * assigned to a grid. GetTableView and GetTableView2 run after binding to hide key columns and
 * number the Lp cells.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using LORBEVIO;
using System.Data;


namespace KSzkol.mod_klient
{
    public class CKlient
    {

        /// <summary>
        /// Both ids stay 0 for an instance built with id 0. FirmaID also stays 0 when the stored
        /// FirmaID is NULL.
        /// </summary>
        public int KlientID;  
        public int FirmaID;
        public string Nazwisko = "";
        public string Imie = "";
        public string Firma = "";
        public string Adres = "";
        public string Telefon = "";
        public string TelefonKom = "";
        public string GG = "";
        public string Email = "";
        /// <summary>
        /// A client built with id 0 keeps today's date as its birth date.
        /// </summary>
        public DateTime DataUr = DateTime.Today;
        public string MiejsceUr = "";
        public string WojewodztwoUr = "";
        public string Uwagi  = "";

        public CKlient(int id)
        {
            // An id of 0 skips the database entirely, so every field keeps its default.
            if (id != 0)
            {
                Otworz(id); 
            }
        }

        /// <summary>
        /// Reads the row whose KlientID matches id. If no row matches, Rows[0] throws, so callers
        /// must pass an existing id. Columns are read by name, so the SELECT order does not matter.
        /// </summary>
        private void Otworz(int id)
        {

            string sql = @"SELECT [KlientID],[Nazwisko],[Imie],[Firma],[Adres],[Telefon],[TelefonKom],[GG],[Email],[DataUr],[MiejsceUr],[WojewodztwoUr],[Uwagi],[FirmaID]
      FROM [Klienci] where KlientID=@id";


            Command zapytanie = new Command(sql);
            zapytanie.AddParameter("@id", SqlDbType.Int, id);

            var dane = DataBase.Basic.ExecuteDataTable2(zapytanie);


            KlientID = (int)dane.Rows[0]["KlientID"];
            // ToString turns a NULL column (DBNull) into an empty string, so text fields never
            // become null.
            Nazwisko = dane.Rows[0]["Nazwisko"].ToString();
            Imie = dane.Rows[0]["Imie"].ToString();
            Firma = dane.Rows[0]["Firma"].ToString();
            Adres = dane.Rows[0]["Adres"].ToString();
            Telefon = dane.Rows[0]["Telefon"].ToString();
            TelefonKom = dane.Rows[0]["TelefonKom"].ToString();
            GG = dane.Rows[0]["GG"].ToString();
            Email = dane.Rows[0]["Email"].ToString();
            // DataUr comes back as a date, whatever the culture; a NULL DataUr throws.
            DataUr = Convert.ToDateTime(dane.Rows[0]["DataUr"]);
            MiejsceUr = dane.Rows[0]["MiejsceUr"].ToString();
            WojewodztwoUr = dane.Rows[0]["WojewodztwoUr"].ToString();
            Uwagi = dane.Rows[0]["Uwagi"].ToString();
            // The empty-string test catches DBNull, whose ToString is empty. Otherwise the cast
            // requires the column to hold an int.
            if (dane.Rows[0]["FirmaID"].ToString()!="") FirmaID = (int)dane.Rows[0]["FirmaID"];
        }

        public static void MakeDataGreadView(DataGridView dgv)
        {
            // Clearing DataSource and Columns first drops the layout of any earlier binding, so
            // the fixed columns below replace it.
            dgv.DataSource = null;
            dgv.Columns.Clear();
            int x = 0;
            dgv.ColumnCount = 5;
            dgv.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.None;


            // The left-hand Columns[x] is evaluated before the right-hand x++, so both sides
            // address the same column and x then moves on. For example, with x at 0, column 0 gets
            // Name and DataPropertyName "Lp", and x becomes 1.
            dgv.Columns[x].Name = dgv.Columns[x++].DataPropertyName = "Lp";
            dgv.Columns["Lp"].HeaderText = "Lp.";
            dgv.Columns["Lp"].Width = 30;
            dgv.Columns[x].Name = dgv.Columns[x++].DataPropertyName = "KlientID";
            // KlientID is bound but hidden, so each row still carries the client's id.
            dgv.Columns["KlientID"].Visible = false;
            dgv.Columns[x].Name = dgv.Columns[x++].DataPropertyName = "Nazwisko";
            dgv.Columns["Nazwisko"].HeaderText = "Nazwisko";
            dgv.Columns["Nazwisko"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dgv.Columns[x].Name = dgv.Columns[x++].DataPropertyName = "Imie";
            dgv.Columns["Imie"].HeaderText = "Imie";
            dgv.Columns["Imie"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dgv.Columns[x].Name = dgv.Columns[x++].DataPropertyName = "Firma";
            dgv.Columns["Firma"].HeaderText = "Firma";
            // Fill gives Firma the remaining width, while the name columns size to their content.
            dgv.Columns["Firma"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
           

            
        }


        /// <summary>
        /// The RIGHT OUTER JOINs keep every client, including those with no course, and GROUP BY
        /// collapses a client with several courses into one row. When odRoku is set, the WHERE on
        /// Szkolenia.DateS rejects the NULL dates of clients without courses. Only clients with a
        /// course starting from 1 January of odRoku up to, but not including, 1 January of the next
        /// year then remain.
        /// </summary>
        public static DataTable GetTable(int? odRoku)
        {
            String sql = @"
SELECT     Klienci.KlientID, Klienci.Nazwisko, Klienci.Imie, Klienci.Firma
FROM            Szkolenia RIGHT OUTER JOIN
                         SzkolKlienta ON Szkolenia.SzkolenieNr = SzkolKlienta.SzkolenieNr RIGHT OUTER JOIN
                         Klienci ON SzkolKlienta.KlientID = Klienci.KlientID";
            if (odRoku  != null )
                sql += " WHERE Szkolenia.DateS >= @DataS AND Szkolenia.DateS < @DataK";

            sql += @" GROUP BY Klienci.KlientID, Klienci.Nazwisko, Klienci.Imie, Klienci.Firma
ORDER BY Klienci.Nazwisko, Klienci.KlientID";

            LORBEVIO.Command zapytanie = new Command(sql);
           if (odRoku != null )
            {
            zapytanie.AddParameter("@DataS", SqlDbType.DateTime, new DateTime(odRoku.Value,1,1));
            zapytanie.AddParameter("@DataK", SqlDbType.DateTime, new DateTime(odRoku.Value + 1, 1, 1));
            }

           
            var dane = DataBase.Basic.ExecuteDataTable2(zapytanie);

            // Lp is added empty. GetTableView2 or GetTableView fills it by numbering the grid
            // rows.
            dane.Columns.Add(new System.Data.DataColumn("Lp",
                System.Type.GetType("System.Int32")));

            return dane;


        }

        /// <summary>
        /// Returns all clients with no joins, no ordering and no Lp column.
        /// </summary>
        public static DataTable GetTableF()
        {
            String sql = @"
SELECT     Klienci.KlientID, Klienci.Nazwisko, Klienci.Imie, Klienci.Firma from Klienci ";


            LORBEVIO.Command zapytanie = new Command(sql);

            var dane = DataBase.Basic.ExecuteDataTable2(zapytanie);

            return dane;


        }

        // TABELA 2

        public static void MakeDataGreadView2(DataGridView dgv)
        {
            dgv.DataSource = null;
            dgv.Columns.Clear();
            int x = 0;
            dgv.ColumnCount = 7;
            dgv.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.None;


            // The course key is bound but hidden, so each row keeps it without showing it.
            dgv.Columns[x].Name = dgv.Columns[x++].DataPropertyName = "SzkolenieID";
            dgv.Columns["SzkolenieID"].Visible = false;
            dgv.Columns[x].Name = dgv.Columns[x++].DataPropertyName = "DateKon";
            dgv.Columns["DateKon"].HeaderText = "Data Rozp";
            dgv.Columns["DateKon"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dgv.Columns[x].Name = dgv.Columns[x++].DataPropertyName = "Rodzaj";
            dgv.Columns["Rodzaj"].HeaderText = "Rodzaj szkolenia";
            dgv.Columns["Rodzaj"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dgv.Columns[x].Name = dgv.Columns[x++].DataPropertyName = "DataWaz";
            dgv.Columns["DataWaz"].HeaderText = "Data waż.";
            dgv.Columns["DataWaz"].Width = 60;
            dgv.Columns[x].Name = dgv.Columns[x++].DataPropertyName = "Firma";
            dgv.Columns["Firma"].HeaderText = "Organizator";
            dgv.Columns["Firma"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgv.Columns[x].Name = dgv.Columns[x++].DataPropertyName = "Miejsce";
            dgv.Columns["Miejsce"].HeaderText = "Miejsce";
            dgv.Columns["Miejsce"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;



        }


        /// <summary>
        /// Lists courses by their start, optionally only those starting in the year odRoku, using
        /// the same half-open range as GetTable.
        /// </summary>
        public static DataTable GetTable2(int? odRoku)
        {
            // The LEFT OUTER JOIN keeps courses whose TypSzkoleniaID matches no type; for those,
            // Rodzaj is NULL.
            String sql = @"
SELECT        Szkolenia.SzkolenieNr, Szkolenia.DateS, TypSzkolenia.Nazwa AS Rodzaj, Szkolenia.DateKon, Szkolenia.Firma
FROM            Szkolenia LEFT OUTER JOIN
                         TypSzkolenia ON Szkolenia.TypSzkoleniaID = TypSzkolenia.TypSzkoleniaID";
            if (odRoku != null)
                sql += " WHERE Szkolenia.DateS >= @DataS AND Szkolenia.DateS < @DataK";

            sql += @" ORDER BY Szkolenia.DateS";

            LORBEVIO.Command zapytanie = new Command(sql);
            if (odRoku != null)
            {
                zapytanie.AddParameter("@DataS", SqlDbType.DateTime, new DateTime(odRoku.Value, 1, 1));
                zapytanie.AddParameter("@DataK", SqlDbType.DateTime, new DateTime(odRoku.Value + 1, 1, 1));
            }


            var dane = DataBase.Basic.ExecuteDataTable2(zapytanie);

            dane.Columns.Add(new System.Data.DataColumn("Lp",
                System.Type.GetType("System.Int32")));

            return dane;
        }



        /// <summary>
        /// Returns one row per client and course type, with the latest DateKon of that client's
        /// courses of that type as DataWaznosci. The inner joins pair courses with attendees and
        /// types, and the final RIGHT OUTER JOIN keeps a client with no course as a single row with
        /// NULL type and date.
        /// </summary>
        public static DataTable GetTable3(int? odRoku, int? KlientID)
        {
            String sql = @"
SELECT     Szkolenia.TypSzkoleniaID, Klienci.KlientID, Klienci.Nazwisko, Klienci.Imie, Klienci.Firma, MAX(Szkolenia.DateKon) AS DataWaznosci, TypSzkolenia.Nazwa AS Szkolenie
FROM            Szkolenia INNER JOIN
                         SzkolKlienta ON Szkolenia.SzkolenieNr = SzkolKlienta.SzkolenieNr INNER JOIN
                         TypSzkolenia ON Szkolenia.TypSzkoleniaID = TypSzkolenia.TypSzkoleniaID RIGHT OUTER JOIN
                         Klienci ON SzkolKlienta.KlientID = Klienci.KlientID";
            // Unlike GetTable and GetTable2, this filter is strict and has only a lower bound: it
            // matches courses starting after midnight on 1 January of odRoku, in that year or any
            // later one. Like any condition on Szkolenia, it drops clients without courses.
            if (odRoku != null)
                sql += " WHERE Szkolenia.DateS > @DataS ";
            // The KlientID condition is joined with AND when the year filter has already opened a
            // WHERE clause; otherwise it starts one. The parameters below are added under the same
            // tests, so placeholders and parameters always match.
            if (KlientID != null)
                sql += (odRoku != null ? " AND" : " WHERE") + " Klienci.KlientID = @KlientID ";

            // Ordering by DataWaznosci within each client lists that client's course types by
            // expiry, earliest first.
            sql += @" GROUP BY Szkolenia.TypSzkoleniaID, Klienci.KlientID, Klienci.Nazwisko, Klienci.Imie, Klienci.Firma, TypSzkolenia.Nazwa
ORDER BY Klienci.Nazwisko, Klienci.KlientID, DataWaznosci";

            LORBEVIO.Command zapytanie = new Command(sql);
            if (odRoku != null)
            {
                zapytanie.AddParameter("@DataS", SqlDbType.DateTime, new DateTime(odRoku.Value, 1, 1));
            }
            if (KlientID != null)
                zapytanie.AddParameter("@KlientID", SqlDbType.Int, KlientID);


            var dane = DataBase.Basic.ExecuteDataTable2(zapytanie);

            dane.Columns.Add(new System.Data.DataColumn("Lp",
                System.Type.GetType("System.Int32")));

            return dane;
        }

        /// <summary>
        /// Call this after binding a table from GetTable, since it needs KlientID and Lp columns in
        /// the grid. It numbers Lp from 1 in the grid's row order at the time of the call.
        /// </summary>
        public static void GetTableView2(DataGridView dgv)
        {
            dgv.Columns["KlientID"].Visible = false;

            int i = 0;
            foreach (DataGridViewRow row in dgv.Rows)
            {
                row.Cells["Lp"].Value = ++i;
            }

            
        }
        /// <summary>
        /// Call this after binding GetTable3's table. It shows DataWaznosci as year-month-day,
        /// hides both id columns and numbers Lp the same way as GetTableView2.
        /// </summary>
        public static void GetTableView(DataGridView dgv)
        {
            dgv.Columns["DataWaznosci"].DefaultCellStyle.Format = "yyyy-MM-dd";
            dgv.Columns["DataWaznosci"].HeaderText = "Data Waż.";
            dgv.Columns["DataWaznosci"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dgv.Columns["TypSzkoleniaID"].Visible = false;
            dgv.Columns["KlientID"].Visible = false;

            int i = 0;
            foreach (DataGridViewRow row in dgv.Rows)
            {
                row.Cells["Lp"].Value = ++i;
            }

            
        }

    

    /// <summary>
    /// Returns every column of every client, in no particular order and without an Lp column.
    /// </summary>
    public static DataTable GetKlienci()
    {
        String sql = @"SELECT * FROM Klienci";
        LORBEVIO.Command zapytanie = new Command(sql);

        var dane = DataBase.Basic.ExecuteDataTable2(zapytanie);
        return dane;
    }
}
}
