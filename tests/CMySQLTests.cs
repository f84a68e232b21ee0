/*
 * Runs CMySQL against a live MariaDB server whose address and credentials come from environment
 * variables, with defaults when they are unset. For each test the constructor connects without a
 * database, drops and recreates lorbevio_test, and reconnects to it. It then creates Osoby and
 * Adresy in SQL Server syntax (brackets, IDENTITY, nvarchar), the same syntax that most later
 * queries use. Calls that may open message boxes run inside Dialogs.Answer, which clicks the given
 * buttons and returns the box texts. AbortApplication is replaced by a counter, and Dispose
 * disconnects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using LORBEVIO;
using MySql.Data.MySqlClient;
using Xunit;

namespace Tests
{
    /// <summary>CMySQL against the MariaDB that the test command starts (LORBEVIO_HOST, _USER, _PASSWORD).</summary>
    public class CMySQLTests : IDisposable
    {
        internal static readonly string Host = Environment.GetEnvironmentVariable("LORBEVIO_HOST") ?? "127.0.0.1";
        internal static readonly string User = Environment.GetEnvironmentVariable("LORBEVIO_USER") ?? "lorbevio";
        internal static readonly string Password = Environment.GetEnvironmentVariable("LORBEVIO_PASSWORD") ?? "lorbevio";
        /// <summary>
        /// Dropped and recreated for every test, so each test starts with empty tables; this relies
        /// on test parallelization being disabled, as Dialogs.cs sets for the assembly.
        /// </summary>
        internal const string Baza = "lorbevio_test";

        internal readonly CMySQL db = new CMySQL();
        internal int aborted = 0;

        public CMySQLTests()
        {
            db.AbortApplication = delegate { aborted++; };
            // The three-argument Connect names no database, so the DROP and CREATE below run at
            // server level.
            Assert.True(db.Connect(Host, User, Password), db.GetError);
            db.ExecuteNonQuery("DROP DATABASE IF EXISTS " + Baza);
            db.ExecuteNonQuery("CREATE DATABASE " + Baza);
            // This connection, with its database, is the one a later Connect() with no arguments
            // reopens.
            Assert.True(db.Connect(Host, User, Password, Baza, false), db.GetError);
            // Wiek is smallint so that the SmallInt parameters below compare against a matching
            // column.
            db.ExecuteNonQuery("CREATE TABLE [Osoby] ([OsobaID] int IDENTITY(1,1), [Nazwisko] nvarchar(32) NULL, [Wiek] smallint NULL);");
            db.ExecuteNonQuery("CREATE TABLE [Adresy] ([AdresID] int IDENTITY(1,1), [OsobaID] int NOT NULL, [Miasto] nvarchar(32) NOT NULL);");
        }

        public void Dispose() { db.Disconnect(); }

        /// <summary>
        /// MySQL returns COUNT(*) as a 64-bit value, so it is converted rather than cast to int.
        /// </summary>
        internal int Count(string table) { return Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM [" + table + "]")); }

        [Fact]
        public void Connect_overloads_and_reconnect()
        {
            CMySQL other = new CMySQL();
            // A wrong password makes Connect return false, and GetError starts with the fixed
            // Polish prefix.
            Assert.False(other.Connect(Host, User, "złe hasło", Baza, false));
            Assert.StartsWith("Nie można połączyć się z bazą danych:", other.GetError);
            // The one-string overload takes a complete MySQL connection string.
            Assert.True(other.Connect(string.Format("server={0}; database={1}; user id={2}; password={3};", Host, Baza, User, Password)));
            other.Disconnect();

            db.Disconnect();
            // With no arguments Connect reopens the stored connection to Baza, shown by Osoby
            // being readable.
            Assert.True(db.Connect());
            Assert.Equal(0, Count("Osoby"));
            // The three-argument connection has no database and is not kept: Connect() goes back to the last stored one.
            Assert.True(db.Connect(Host, User, Password));
            Assert.True(db.Connect());
            Assert.Equal(0, Count("Osoby"));
        }

        [Fact]
        public void Commands_take_parameters_with_nulls_and_smallints()
        {
            Command insert = new Command("INSERT INTO [Osoby] ([Nazwisko], [Wiek]) VALUES (@Nazwisko, @Wiek)");
            // Here a null NVarChar is stored as NULL and reads back as DBNull, unlike in SQL CE,
            // where it reads as an empty string.
            insert.AddParameter("@Nazwisko", SqlDbType.NVarChar, null);
            insert.AddParameter("@Wiek", SqlDbType.SmallInt, (short)42);
            Assert.Equal(1, db.ExecuteNonQuery(insert));
            insert = new Command("INSERT INTO [Osoby] ([Nazwisko], [Wiek]) VALUES (@Nazwisko, @Wiek)");
            // The int overload of AddParameter, used for text values here and in the transactions.
            insert.AddParameter("@Nazwisko", 32, "Nowak");
            insert.AddParameter("@Wiek", SqlDbType.SmallInt, null);
            Assert.Equal(1, db.ExecuteNonQuery(insert));

            Command scalar = new Command("SELECT COUNT(*) FROM [Osoby] WHERE [Wiek] = @Wiek");
            scalar.AddParameter("@Wiek", SqlDbType.SmallInt, (short)42);
            Assert.Equal(1, Convert.ToInt32(db.ExecuteScalar(scalar)));

            Command byAge = new Command("SELECT [Nazwisko], [Wiek] FROM [Osoby] WHERE [Wiek] = @Wiek");
            byAge.AddParameter("@Wiek", SqlDbType.SmallInt, (short)42);
            // Of the two inserted rows only the first has Wiek 42, so one row comes back, with a
            // null name.
            DataTable dt = db.ExecuteDataTable(byAge);
            Assert.Single(dt.Rows);
            Assert.Equal(DBNull.Value, dt.Rows[0]["Nazwisko"]);

            Command byName = new Command("SELECT [Nazwisko], [Wiek] FROM [Osoby] WHERE [Nazwisko] = @Nazwisko");
            byName.AddParameter("@Nazwisko", SqlDbType.NVarChar, "Nowak");
            // ExecuteDataTable2 finds the Nowak row, whose SmallInt parameter was null, and its
            // Wiek is DBNull.
            DataTable dt2 = db.ExecuteDataTable2(byName);
            Assert.Single(dt2.Rows);
            Assert.Equal(DBNull.Value, dt2.Rows[0]["Wiek"]);
        }

        [Fact]
        public void Parameters_keep_their_SQL_Server_types()
        {
            // One column for each SqlDbType inserted below, so that every value read back can be
            // compared with its .NET type.
            db.ExecuteNonQuery("CREATE TABLE [Typy] ([V] varchar(20) NULL, [D] numeric(20,4) NULL, [M] money NULL, [S] smallint NULL, [B] bit NULL, [I] longblob NULL);");
            Command insert = new Command("INSERT INTO [Typy] ([V], [D], [M], [S], [B], [I]) VALUES (@V, @D, @M, @S, @B, @I)");
            insert.AddParameter("@V", SqlDbType.VarChar, "abc");
            // 1234567890123456.1234 has 16 integer and 4 decimal digits, exactly filling
            // numeric(20,4), so any rounding or truncation would fail the comparison.
            insert.AddParameter("@D", SqlDbType.Decimal, 1234567890123456.1234m);
            insert.AddParameter("@M", SqlDbType.Money, 12.5m);
            insert.AddParameter("@S", SqlDbType.SmallInt, (short)500);
            insert.AddParameter("@B", SqlDbType.Bit, true);
            insert.AddParameter("@I", SqlDbType.Image, new byte[] { 1, 2, 3 });
            // Przerwij is given in case the insert fails; Assert.Empty checks that no dialog
            // opened at all.
            Assert.Empty(Dialogs.Answer(() => db.ExecuteNonQuery(insert), Dialogs.Click("Przerwij")));
            // Read back, smallint is a short, bit a bool, and longblob a byte array equal to the
            // one written.
            Assert.Equal(new object[] { "abc", 1234567890123456.1234m, 12.5m, (short)500, true, new byte[] { 1, 2, 3 } },
                db.ExecuteDataTable("SELECT * FROM [Typy]").Rows[0].ItemArray);
        }

        [Fact]
        public void ExecuteNonQueryTry_returns_false_without_a_dialog()
        {
            bool result = true;
            // The table Brak does not exist; the Try variant returns false and opens no dialog.
            Assert.Empty(Dialogs.Answer(() => result = db.ExecuteNonQueryTry("INSERT INTO [Brak] VALUES (1)")));
            Assert.False(result);
            // True on success, even though DELETE removes no rows from the empty table.
            Assert.True(db.ExecuteNonQueryTry("DELETE FROM [Osoby]"));
        }

        [Fact]
        public void Both_transactions_pass_lastid_on()
        {
            // The string list uses plain names without brackets, and @lastid carries Kowalski's
            // new id into the address insert.
            Assert.True(db.Transaction(new List<string> {
                "INSERT INTO Osoby (Nazwisko) VALUES ('Kowalski')",
                "SET @lastid",
                "INSERT INTO Adresy (OsobaID, Miasto) VALUES (@lastid, 'Kraków')" }));

            Command osoba = new Command("INSERT INTO [Osoby] ([Nazwisko]) VALUES (@Nazwisko)");
            osoba.AddParameter("@Nazwisko", 32, "Nowak");
            Command adres = new Command("INSERT INTO [Adresy] ([OsobaID], [Miasto]) VALUES (@lastid, @Miasto)");
            adres.AddParameter("@Miasto", 32, "Gdańsk");
            // The Command list does the same with parameters, giving the second person-address
            // pair.
            Assert.True(db.Transaction(new List<Command> { osoba, new Command("SET @lastid"), adres }));

            DataTable dt = db.ExecuteDataTable("SELECT o.[Nazwisko], a.[Miasto] FROM [Adresy] a JOIN [Osoby] o ON o.[OsobaID] = a.[OsobaID] ORDER BY a.[AdresID]");
            Assert.Equal(2, dt.Rows.Count);
            Assert.Equal("Kowalski Kraków", dt.Rows[0]["Nazwisko"] + " " + dt.Rows[0]["Miasto"]);
            Assert.Equal("Nowak Gdańsk", dt.Rows[1]["Nazwisko"] + " " + dt.Rows[1]["Miasto"]);
        }

        [Fact]
        public void A_failing_transaction_rolls_back_and_asks_Retry_or_Abort()
        {
            bool result = true;
            // A single Przerwij answer: the first failure is not retried, so exactly one message
            // text is recorded.
            List<string> texts = Dialogs.Answer(() => result = db.Transaction(new List<string> {
                "INSERT INTO Osoby (Nazwisko) VALUES ('Kowalski')", "INSERT INTO Brak VALUES (1)" }),
                Dialogs.Click("Przerwij"));
            Assert.False(result);
            Assert.Equal(new[] { "Błąd wykonania polecenia SQL" }, texts);

            Command osoba = new Command("INSERT INTO [Osoby] ([Nazwisko]) VALUES (@Nazwisko)");
            osoba.AddParameter("@Nazwisko", 32, "Nowak");
            // Ponów, then Przerwij gives two messages; aborted reaches 2, one for each transaction
            // that gave up.
            texts = Dialogs.Answer(() => result = db.Transaction(new List<Command> { osoba, new Command("INSERT INTO [Brak] VALUES (1)") }),
                Dialogs.Click("Ponów"), Dialogs.Click("Przerwij"));
            Assert.False(result);
            Assert.Equal(2, texts.Count);
            Assert.Equal(2, aborted);
            // Both Kowalski and Nowak were rolled back, so Osoby is empty.
            Assert.Equal(0, Count("Osoby"));
        }

        [Fact]
        public void A_failing_command_is_retried_until_Abort_which_rethrows()
        {
            // ExecuteNonQuery shows the error, runs again on Ponów, and on Przerwij rethrows the
            // MySqlException that Assert.Throws expects.
            List<string> texts = Dialogs.Answer(
                () => Assert.Throws<MySqlException>(() => db.ExecuteNonQuery("INSERT INTO [Brak] VALUES (1)")),
                Dialogs.Click("Ponów"), Dialogs.Click("Przerwij"));
            Assert.Equal(2, texts.Count);
            Assert.Equal(1, aborted);
        }

        [Fact]
        public void FillDataTable_then_UpdateDataTable_saves_the_changes()
        {
            db.ExecuteNonQuery("INSERT INTO [Osoby] ([Nazwisko]) VALUES ('Kowalski')");
            DataTable dt = new DataTable();
            object adapter = db.FillDataTable("SELECT OsobaID, Nazwisko, Wiek FROM Osoby", dt);
            dt.Rows[0]["Nazwisko"] = "Kowalska";
            dt.Rows.Add(null, "Nowak", 30);
            // Two rows written: Kowalska updated and Nowak added; the second call writes none.
            Assert.Equal(2, db.UpdateDataTable(dt, adapter));
            Assert.Equal(0, db.UpdateDataTable(dt, adapter));
            // GROUP_CONCAT ordered by OsobaID joins the names with commas, so this checks both
            // rows and their order at once.
            Assert.Equal("Kowalska,Nowak", db.ExecuteScalar("SELECT GROUP_CONCAT(Nazwisko ORDER BY OsobaID) FROM Osoby"));
        }

        [Fact]
        public void Export_writes_a_dump_that_Import_brings_back()
        {
            db.ExecuteNonQuery("INSERT INTO [Osoby] ([Nazwisko], [Wiek]) VALUES ('Wiśniewska', 30)");
            // A unique file in the temporary folder, so runs do not overwrite each other's dumps.
            string plik = Path.Combine(Path.GetTempPath(), "lorbevio" + Guid.NewGuid().ToString("N") + ".sql");
            Assert.True(db.Export(plik));
            // The dump is in mysqldump's format, with backtick-quoted names.
            Assert.Contains("INSERT INTO `Osoby` VALUES", File.ReadAllText(plik));

            // Dropping the table means the later read only works if Import recreated it.
            db.ExecuteNonQuery("DROP TABLE [Osoby]");
            // Import asks for mysql.exe, as where the Windows client is missing: the stand-in on PATH is picked.
            string mysql = Environment.GetEnvironmentVariable("PATH").Split(':').Select(d => Path.Combine(d, "mysql.exe")).First(File.Exists);
            bool wynik = false;
            // Pick types the mysql.exe path into the file dialog that Import opens and presses
            // Open.
            Dialogs.Answer(() => wynik = db.Import(plik), Dialogs.Pick(mysql));
            Assert.True(wynik);
            // Aggregate joins the row's values with spaces, giving name and age.
            Assert.Equal("Wiśniewska 30", db.ExecuteDataTable("SELECT [Nazwisko], [Wiek] FROM [Osoby]").Rows[0].ItemArray.Aggregate((a, b) => a + " " + b));

            // A dump that mysqldump refuses (here a wrong password) is no backup.
            CMySQL other = new CMySQL();
            other.Connect(Host, User, "złe hasło", Baza, false);
            // Export returns false for this connection, so no file is taken as a backup.
            Assert.False(other.Export(plik));
        }

        [Fact]
        public void Export_and_Import_without_a_file_name_return_false_when_the_dialog_is_cancelled()
        {
            bool wynik = true;
            // An empty file name makes Export open one save dialog; closing it cancels, and Export
            // returns false.
            Assert.Single(Dialogs.Answer(() => wynik = db.Export(""), Dialogs.Close));
            Assert.False(wynik);
            // Import behaves the same way: one open dialog, cancelled, returns false.
            Assert.Single(Dialogs.Answer(() => wynik = db.Import(""), Dialogs.Close));
            Assert.False(wynik);
        }

        [Fact]
        public void GetSchema_lists_the_databases()
        {
            // GetSchema lists the databases on the server; the first column holds the name, which
            // must include the database just created.
            DataTable dt = db.GetSchema(Host, User, Password);
            Assert.Contains(dt.Rows.Cast<DataRow>(), r => r[0].ToString() == Baza);
        }
    }
}
