using System;
using System.Collections.Generic;
using System.Data;
using LORBEVIO;

namespace LORBEVIO.Example
{
    /// <summary>
    /// Uses CMySQL as a program would: Example host user password database [backup|restore file].
    /// Without a backup or restore it creates a table in SQL Server style, inserts rows with
    /// parameters and in a transaction, and prints the rows. A restore asks for mysql.exe.
    /// </summary>
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length != 4 && args.Length != 6)
            {
                Console.WriteLine("Użycie: Example host użytkownik hasło baza [backup|restore plik]");
                return 2;
            }
            CMySQL db = new CMySQL();
            db.AbortApplication = delegate { Environment.Exit(1); };
            if (!db.Connect(args[0], args[1], args[2], args[3], false))
            {
                Console.WriteLine(db.GetError);
                return 1;
            }
            if (args.Length == 6)
            {
                bool ok = args[4] == "backup" ? db.Export(args[5]) : db.Import(args[5]);
                Console.WriteLine(args[4] + (ok ? " OK" : " nie powiódł się"));
                db.Disconnect();
                return ok ? 0 : 1;
            }

            db.ExecuteNonQuery("DROP TABLE IF EXISTS [Oceny]");
            db.ExecuteNonQuery("DROP TABLE IF EXISTS [Kursanci]");
            db.ExecuteNonQuery("CREATE TABLE [Kursanci] ([KursantID] int IDENTITY(1,1), [Nazwisko] nvarchar(64) NOT NULL, [Zdal] bit NOT NULL);");
            db.ExecuteNonQuery("CREATE TABLE [Oceny] ([OcenaID] int IDENTITY(1,1), [KursantID] int NOT NULL, [Ocena] int NOT NULL);");

            foreach (string nazwisko in new[] { "Kowalski", "Nowak" })
            {
                Command insert = new Command("INSERT INTO [Kursanci] ([Nazwisko], [Zdal]) VALUES (@Nazwisko, @Zdal)");
                insert.AddParameter("@Nazwisko", 64, nazwisko);
                insert.AddParameter("@Zdal", SqlDbType.Bit, true);
                db.ExecuteNonQuery(insert);
            }

            // The grade takes the id of the trainee inserted just before it, through "SET @lastid".
            Command kursant = new Command("INSERT INTO [Kursanci] ([Nazwisko], [Zdal]) VALUES (@Nazwisko, @Zdal)");
            kursant.AddParameter("@Nazwisko", 64, "Wiśniewska");
            kursant.AddParameter("@Zdal", SqlDbType.Bit, false);
            List<Command> transakcja = new List<Command>();
            transakcja.Add(kursant);
            transakcja.Add(new Command("SET @lastid"));
            transakcja.Add(new Command("INSERT INTO [Oceny] ([KursantID], [Ocena]) VALUES (@lastid, 5)"));
            db.Transaction(transakcja);

            DataTable dt = db.ExecuteDataTable(@"SELECT k.[KursantID], k.[Nazwisko], k.[Zdal], o.[Ocena]
FROM [Kursanci] k LEFT JOIN [Oceny] o ON o.[KursantID] = k.[KursantID] ORDER BY k.[KursantID]");
            foreach (DataRow row in dt.Rows)
                Console.WriteLine("{0}\t{1}\t{2}\t{3}", row["KursantID"], row["Nazwisko"], row["Zdal"], row["Ocena"]);
            db.Disconnect();
            return 0;
        }
    }
}
