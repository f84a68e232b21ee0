/*
 * Runs CMsCeSQL against a SQL Server Compact file in a temporary folder of its own. The
 * constructor registers that folder as the app domain's DataDirectory before connecting, so
 * Connect with an empty folder puts Baza.sdf there. It then builds Osoby, whose identity key
 * starts at 1, and Adresy, whose OsobaID must name an existing row of Osoby; Dispose disconnects
 * and clears DataDirectory. Calls that may open message boxes run inside Dialogs.Answer, which
 * clicks the given buttons and returns the box texts. AbortApplication is swapped for a counter so
 * that each Abort can be counted.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LORBEVIO;
using Xunit;

namespace Tests
{
    /// <summary>CMsCeSQL's jobs on a database file in a folder of the test's own (its |DataDirectory|).</summary>
    public class CMsCeSQLTests : IDisposable
    {
        /// <summary>
        /// A new GUID for each instance, and xUnit builds a new instance for each test, so every
        /// test starts with an empty folder and a fresh Baza.sdf.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "cetest" + Guid.NewGuid().ToString("N"));
        readonly CMsCeSQL db = new CMsCeSQL();
        /// <summary>
        /// Counts calls to AbortApplication; the failing-transaction test expects exactly one after
        /// its Abort answer.
        /// </summary>
        int aborted = 0;

        public CMsCeSQLTests()
        {
            Directory.CreateDirectory(dir);
            // The |DataDirectory| token in a connection string resolves to this value, which is
            // why Connect with an empty folder below creates its file in dir, as the first test
            // checks.
            AppDomain.CurrentDomain.SetData("DataDirectory", dir);
            db.AbortApplication = delegate { aborted++; };
            Assert.True(db.Connect("", "", "", "Baza", false), db.GetError);
            // Osoby has one column for each type the typed-parameter test writes, and IDENTITY
            // (1,1) makes the first insert get OsobaID 1, which several assertions expect.
            db.ExecuteNonQuery("CREATE TABLE [Osoby] ([OsobaID] int NOT NULL IDENTITY (1,1) PRIMARY KEY, [Nazwisko] nvarchar(32) NULL, [Wiek] int NULL, [Zdal] bit NULL, [Cena] numeric(13,2) NULL, [Data] datetime NULL)");
            // The REFERENCES clause makes an address for a person who does not exist fail, which
            // the failing-transaction test relies on.
            db.ExecuteNonQuery("CREATE TABLE [Adresy] ([AdresID] int NOT NULL IDENTITY (1,1) PRIMARY KEY, [OsobaID] int NOT NULL REFERENCES Osoby(OsobaID), [Miasto] nvarchar(32) NOT NULL)");
        }

        public void Dispose()
        {
            db.Disconnect();
            AppDomain.CurrentDomain.SetData("DataDirectory", null);
        }

        /// <summary>
        /// SQL CE returns COUNT(*) as an int, so a direct cast works here, unlike the MySQL tests,
        /// which need Convert.ToInt32.
        /// </summary>
        int Count(string table) { return (int)db.ExecuteScalar("SELECT COUNT(*) FROM [" + table + "]"); }

        [Fact]
        public void Connect_opens_the_file_that_its_arguments_name()
        {
            Assert.True(File.Exists(Path.Combine(dir, "Baza.sdf")));
            CMsCeSQL other = new CMsCeSQL();
            // A named folder, a password and the name Druga create Druga.sdf next to Baza.sdf in
            // the same test folder.
            Assert.True(other.Connect(dir, "", "tajne", "Druga", false), other.GetError);
            Assert.True(File.Exists(Path.Combine(dir, "Druga.sdf")));
            // The one-string overload takes a whole connection string; the path is turned to
            // backslashes to match the \Baza.sdf tail.
            Assert.True(other.Connect(@"Data Source=" + dir.Replace('/', '\\') + @"\Baza.sdf"), other.GetError);
            // Zero rows from Osoby through the second object shows that it opened the same file
            // that the constructor filled with tables.
            Assert.Equal(0, (int)other.ExecuteScalar("SELECT COUNT(*) FROM [Osoby]"));
            other.Disconnect();

            // The subfolder brak does not exist, so Connect returns false and GetError starts with
            // the fixed Polish prefix.
            Assert.False(other.Connect(@"Data Source=" + dir + @"\brak\Baza.sdf"));
            Assert.StartsWith("Nie można połączyć się z bazą danych:", other.GetError);
        }

        [Fact]
        public void Commands_store_nulls_and_give_SQL_CE_types()
        {
            Command insert = new Command("INSERT INTO [Osoby] ([Nazwisko], [Wiek], [Zdal], [Cena], [Data]) VALUES (@Nazwisko, @Wiek, @Zdal, @Cena, @Data)");
            insert.AddParameter("@Nazwisko", SqlDbType.NVarChar, null);
            insert.AddParameter("@Wiek", SqlDbType.Int, null);
            insert.AddParameter("@Zdal", SqlDbType.Bit, true);
            insert.AddParameter("@Cena", SqlDbType.Decimal, 12.5m);
            insert.AddParameter("@Data", SqlDbType.DateTime, new DateTime(2024, 3, 5));
            Assert.Equal(1, db.ExecuteNonQuery(insert));
            Assert.Equal(1, db.ExecuteScalar("SELECT MAX([OsobaID]) FROM [Osoby]"));

            DataTable dt = db.ExecuteDataTable("SELECT * FROM [Osoby]");
            // A null NVarChar parameter reads back as an empty string, while the null Int below
            // stays DBNull.
            Assert.Equal("", dt.Rows[0]["Nazwisko"]);
            Assert.Equal(DBNull.Value, dt.Rows[0]["Wiek"]);
            // The values come back typed: identity 1 as int, bit as bool, numeric(13,2) as decimal
            // 12.5, datetime as DateTime.
            Assert.Equal(new object[] { 1, true, 12.5m, new DateTime(2024, 3, 5) },
                new[] { dt.Rows[0]["OsobaID"], dt.Rows[0]["Zdal"], dt.Rows[0]["Cena"], dt.Rows[0]["Data"] });

            Command max = new Command("SELECT MAX([OsobaID]) AS Ostatni, COUNT(*) AS Ile FROM [Osoby] WHERE [Zdal] = @Zdal");
            max.AddParameter("@Zdal", SqlDbType.Bit, true);
            DataTable dt2 = db.ExecuteDataTable2(max);
            // Through ExecuteDataTable2 the MAX column keeps the int type of OsobaID.
            Assert.Equal(typeof(int), dt2.Columns["Ostatni"].DataType);
            Assert.Equal(new object[] { 1, 1 }, dt2.Rows[0].ItemArray);
        }

        [Fact]
        public void Both_transactions_pass_lastid_on()
        {
            // Each list passes @lastid on twice. An error is answered with Przerwij, so that it fails the test instead of waiting.
            Dialogs.Answer(() => Assert.True(db.Transaction(new List<string> {
                "INSERT INTO [Osoby] ([Nazwisko]) VALUES ('Kowalski')",
                "SET @lastid",
                "INSERT INTO [Adresy] ([OsobaID], [Miasto]) VALUES (@lastid, 'Kraków')",
                "INSERT INTO [Osoby] ([Nazwisko]) VALUES ('Wiśniewska')",
                "SET @lastid",
                "INSERT INTO [Adresy] ([OsobaID], [Miasto]) VALUES (@lastid, 'Poznań')" })), Dialogs.Click("Przerwij"));
            Command osoba = new Command("INSERT INTO [Osoby] ([Nazwisko]) VALUES (@Nazwisko)");
            osoba.AddParameter("@Nazwisko", 32, "Nowak");
            Command adres = new Command("INSERT INTO [Adresy] ([OsobaID], [Miasto]) VALUES (@lastid, @Miasto)");
            adres.AddParameter("@Miasto", 32, "Gdańsk");
            // The same osoba and adres objects run twice in one list, and each SET @lastid takes
            // the newest identity, so the two Nowak rows get 3 and 4.
            Dialogs.Answer(() => Assert.True(db.Transaction(new List<Command> { osoba, new Command("SET @lastid"), adres, osoba, new Command("SET @lastid"), adres })),
                Dialogs.Click("Przerwij"));

            DataTable dt = db.ExecuteDataTable("SELECT a.[OsobaID], o.[Nazwisko], a.[Miasto] FROM [Adresy] a JOIN [Osoby] o ON o.[OsobaID] = a.[OsobaID] ORDER BY a.[AdresID]");
            // Trace: Kowalski gets id 1 and Kraków points to it, Wiśniewska 2 with Poznań, then
            // both Nowak rows 3 and 4 with Gdańsk.
            Assert.Equal(new[] { "1 Kowalski Kraków", "2 Wiśniewska Poznań", "3 Nowak Gdańsk", "4 Nowak Gdańsk" },
                dt.Rows.Cast<DataRow>().Select(r => r[0] + " " + r[1] + " " + r[2]));
        }

        [Fact]
        public void ExecuteDataTable_loads_an_outer_join()
        {
            db.ExecuteNonQuery("INSERT INTO [Osoby] ([Nazwisko]) VALUES ('Kowalski')");
            db.ExecuteNonQuery("INSERT INTO [Osoby] ([Nazwisko]) VALUES ('Nowak')");
            db.ExecuteNonQuery("INSERT INTO [Adresy] ([OsobaID], [Miasto]) VALUES (1, 'Kraków')");
            db.ExecuteNonQuery("INSERT INTO [Adresy] ([OsobaID], [Miasto]) VALUES (1, 'Gdańsk')");
            DataTable dt = null;
            // No dialog opens while the outer join loads, and GetError stays empty afterwards.
            Assert.Empty(Dialogs.Answer(() => dt = db.ExecuteDataTable(
                "SELECT o.[OsobaID], o.[Nazwisko], a.[Miasto] FROM [Osoby] o LEFT JOIN [Adresy] a ON a.[OsobaID] = o.[OsobaID] ORDER BY o.[OsobaID], a.[AdresID]")));
            Assert.Equal("", db.GetError);
            // LEFT JOIN: Kowalski (1) appears once per address, and Nowak (2) once with a DBNull
            // city because he has no address.
            Assert.Equal(new object[] { 1, 1, 2 }, new[] { dt.Rows[0][0], dt.Rows[1][0], dt.Rows[2][0] });
            Assert.Equal(new object[] { "Kraków", "Gdańsk", DBNull.Value }, new[] { dt.Rows[0][2], dt.Rows[1][2], dt.Rows[2][2] });
        }

        [Fact]
        public void A_failing_transaction_rolls_back_and_asks_Retry_or_Abort()
        {
            bool result = true;
            // The second insert names OsobaID 99, which breaks the foreign key; Ponów retries and
            // fails again, then Przerwij gives up.
            List<string> texts = Dialogs.Answer(() => result = db.Transaction(new List<Command> {
                new Command("INSERT INTO [Osoby] ([Nazwisko]) VALUES ('Kowalski')"),
                new Command("INSERT INTO [Adresy] ([OsobaID], [Miasto]) VALUES (99, 'Brak osoby')") }),
                Dialogs.Click("Ponów"), Dialogs.Click("Przerwij"));
            Assert.False(result);
            // One identical message for each failed attempt, two in all.
            Assert.Equal(new[] { "Błąd wykonania polecenia SQL", "Błąd wykonania polecenia SQL" }, texts);
            Assert.Equal(1, aborted);
            // The Kowalski insert that succeeded was rolled back with the rest, so Osoby is empty.
            Assert.Equal(0, Count("Osoby"));
        }

        [Fact]
        public void FillDataTable_then_UpdateDataTable_saves_the_changes()
        {
            db.ExecuteNonQuery("INSERT INTO [Osoby] ([Nazwisko]) VALUES ('Kowalski')");
            DataTable dt = new DataTable();
            // FillDataTable returns its adapter as an object, and UpdateDataTable is handed that
            // object to write the table's changes back.
            object adapter = db.FillDataTable("SELECT [OsobaID], [Nazwisko], [Wiek] FROM [Osoby]", dt);
            dt.Rows[0]["Nazwisko"] = "Kowalska";
            // OsobaID is left null so that the database assigns the identity.
            dt.Rows.Add(null, "Nowak", 30);
            // Two rows written: one modified and one added; the second call finds nothing pending
            // and writes none.
            Assert.Equal(2, db.UpdateDataTable(dt, adapter));
            Assert.Equal(0, db.UpdateDataTable(dt, adapter));
            DataTable saved = db.ExecuteDataTable("SELECT [Nazwisko], [Wiek] FROM [Osoby] ORDER BY [OsobaID]");
            Assert.Equal("Kowalska Nowak 30", saved.Rows[0][0] + " " + saved.Rows[1][0] + " " + saved.Rows[1][1]);
        }

        [Fact]
        public void Export_and_Import_copy_the_file_in_the_program_folder()
        {
            // A unique name keeps this file apart from others in the program folder, which is
            // shared and is not the test folder.
            string name = "cetest" + Guid.NewGuid().ToString("N");
            string copy = Path.Combine(dir, "kopia.sdf");
            CMsCeSQL ce = new CMsCeSQL();
            try
            {
                // Connects with Application.StartupPath as the folder, so the database file lies
                // in the program folder.
                Assert.True(ce.Connect(Application.StartupPath, "", "", name, false), ce.GetError);
                ce.ExecuteNonQuery("CREATE TABLE [Osoby] ([Nazwisko] nvarchar(32) NOT NULL)");
                ce.ExecuteNonQuery("INSERT INTO [Osoby] ([Nazwisko]) VALUES ('Kowalski')");
                Assert.True(ce.Export(copy));
                // Emptying the table makes the effect of the Import below visible.
                ce.ExecuteNonQuery("DELETE FROM [Osoby]");

                Assert.True(ce.Import(copy));
                // After Import the test connects again before querying.
                Assert.True(ce.Connect());
                Assert.Equal("Kowalski", ce.ExecuteScalar("SELECT [Nazwisko] FROM [Osoby]"));

                // A file that can't be copied leaves the database as it was.
                bool wynik = true;
                // Copying a missing file opens exactly one message box, which is closed; Import
                // returns false.
                Assert.Single(Dialogs.Answer(() => wynik = ce.Import(Path.Combine(dir, "brak.sdf")), Dialogs.Close));
                Assert.False(wynik);
                Assert.True(ce.Connect());
                Assert.Equal("Kowalski", ce.ExecuteScalar("SELECT [Nazwisko] FROM [Osoby]"));
            }
            finally
            {
                ce.Disconnect();
                // Removes the file from the program folder, because it lies outside the per-test
                // folder.
                File.Delete(Path.Combine(Application.StartupPath, name + ".sdf"));
            }
        }
    }
}
