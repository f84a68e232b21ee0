/*
 * Brings the database schema up to the program's major.minor version when the program starts.
 * Start reads the stored schema version from the single row of the [version] table, then runs the
 * upgrade steps in order. After each step that succeeds it writes the new version back through
 * ZapiszWersje, so a later run resumes from the last step that finished. Start returns true only
 * when the stored version ends up equal to the program's version. The upgrade steps branch on
 * whether DataBase.Basic is CMsSQL, with the other branch written for SQL Server Compact.
 */
using System;
using System.Windows.Forms;
using LORBEVIO;
using System.Data;
using System.Reflection;
using System.Diagnostics;

namespace KSzkol
{
    class UpdataBaz
    {
        public static bool Start()
        {
            Version baza = new Version(0, 0, 0, 0);
            Version wersja = new Version(FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion);
            Version wersjaProgramu = new Version(wersja.ToString(2));

            try
            {
                Command cmd = new Command("SELECT [assembly] FROM [version] WHERE ([versionID] = 0)");
                string wersjaBaz = DataBase.Basic.ExecuteScalar(cmd).ToString();
                baza = new Version(wersjaBaz);
            }
            catch (Exception) {
                DataBase.Basic.ExecuteNonQuery("CREATE TABLE [version] ( [versionID] bit PRIMARY KEY, [assembly] NVARCHAR(7) NOT NULL )");
                DataBase.Basic.ExecuteNonQuery("INSERT INTO [version] ([versionID], [assembly]) VALUES (0, '0.0')");
            }



            if (baza == wersjaProgramu)
            {
                return true;
            }
            // After this warning the method keeps going. None of the step conditions below match a
            // version above 2.9, so control reaches the final message and returns false.
            if (baza > wersjaProgramu)
            {
                MessageBox.Show("Program może nie działać prawidłowo. Wersja bazy jest nowsza od wersji programu");
            }
            
            // Step 2.0 records 2.3 rather than 2.0. On a fresh database the chain then goes 0.0,
            // then 2.3, then step 2.5 (because 2.3 <= 2.4), then 2.5 through 2.9. Steps 2.0 and
            // 2.5 have no catch, so an exception in either one leaves Start without saving a
            // version.
            if (baza < new Version(2, 0))
            {
                Aktualizacja_2_0();

                baza = new Version(2, 3);
                ZapiszWersje(baza);
            }

            if (baza <= new Version(2, 4))
            {
                Aktualizacja_2_5();

                baza = new Version(2, 5);
                ZapiszWersje(baza);
            }

            // From here each step runs only when the version matches exactly and the previous step
            // succeeded. If one step returns false, baza stays at the last saved version and every
            // later step is skipped. For example, if step 2.7 fails, the database stays at 2.6.
            if (baza == new Version(2, 5) && Aktualizacja_2_6())
            {
                baza = new Version(2, 6);
                ZapiszWersje(baza);
            }
            if (baza == new Version(2, 6) && Aktualizacja_2_7())
            {
                baza = new Version(2, 7);
                ZapiszWersje(baza);
            }
            if (baza == new Version(2, 7) && Aktualizacja_2_8())
            {
                baza = new Version(2, 8);
                ZapiszWersje(baza);
            }
            if (baza == new Version(2, 8) && Aktualizacja_2_9())
            {
                baza = new Version(2, 9);
                ZapiszWersje(baza);
            }

            // The chain always goes as far as it can, whatever the program's version is. So a
            // program older than 2.9 can still lift the schema to 2.9, and it then gets the
            // "database is newer" message.
            if (wersjaProgramu == baza)
            {
                return true;
            }
            if (wersjaProgramu > baza)
            {
                MessageBox.Show("Aktualizacja nie powiodła się");
                return false;
            }
            MessageBox.Show("Baza danych jest nowsza od programu. Zaktualizuj program");
            return false;
        }

        /// <summary>
        /// Writes the version's default string form, such as "2.5", into the NVARCHAR(7) column of
        /// row 0.
        /// </summary>
        private static void ZapiszWersje(Version versjaAktualna)
        {
            Command commandUpdateWersja = new Command("UPDATE [version] SET [assembly] = @assembly WHERE (versionID = 0)");
            commandUpdateWersja.AddParameter("@assembly", SqlDbType.NVarChar, versjaAktualna.ToString());
            DataBase.Basic.ExecuteNonQuery(commandUpdateWersja);
        }

        private static void Aktualizacja_2_0()
        {
             // The NOT NULL column with a default fills 'pl' into existing rows, which an ALTER on
             // a populated table needs.
             DataBase.Basic.ExecuteNonQuery("ALTER TABLE [TypSzkolenia] ADD COLUMN [country] NVARCHAR(2) NOT NULL DEFAULT 'pl'");
        }

        private static void Aktualizacja_2_5()
        {
            // The Prowadzacy table is created before the Szkolenia column that references it. The
            // Swiadectwa table must already exist for the three references that follow.
            DataBase.Basic.ExecuteNonQuery("ALTER TABLE [SzkolKlienta] ADD CONSTRAINT [FK_Rachunek_FormyPlatnosci] FOREIGN KEY ([KlientID]) REFERENCES [Klienci] ([KlientID])");

            DataBase.Basic.ExecuteNonQuery(@"
CREATE TABLE [Prowadzacy] ([ProwadzacyID] int NOT NULL IDENTITY (1,1) PRIMARY KEY
, [Nazwa] nvarchar(64) NOT NULL
, [Uwagi] nvarchar(64) NULL
, [Active] BIT NOT NULL DEFAULT(1)
, CONSTRAINT uProwadzacyID UNIQUE (ProwadzacyID)
);");
            DataBase.Basic.ExecuteNonQuery(@"
ALTER TABLE [Szkolenia] ADD COLUMN [ProwadzacyID] INT NULL REFERENCES Prowadzacy(ProwadzacyID)");
            DataBase.Basic.ExecuteNonQuery("ALTER TABLE [Szkolenia] ADD COLUMN [Miejsce] NVARCHAR(32) NULL");

            DataBase.Basic.ExecuteNonQuery(@"
ALTER TABLE [Szkolenia] ADD COLUMN [SwiadectwoID1] INT NULL REFERENCES Swiadectwa(SwiadectwoID)");
            DataBase.Basic.ExecuteNonQuery(@"
ALTER TABLE [Szkolenia] ADD COLUMN [SwiadectwoID2] INT NULL REFERENCES Swiadectwa(SwiadectwoID)");
            DataBase.Basic.ExecuteNonQuery(@"
ALTER TABLE [TypSzkolenia] ADD COLUMN [SwiadectwoID2] INT NULL REFERENCES Swiadectwa(SwiadectwoID) ON DELETE SET NULL");
            DataBase.Basic.ExecuteNonQuery("ALTER TABLE [Swiadectwa] ADD COLUMN [Active] bit NOT NULL Default 1");

            // Binary document storage uses varbinary(MAX) on CMsSQL and image on the other engine.
            if (DataBase.Basic is CMsSQL)
            {
                DataBase.Basic.ExecuteNonQuery("ALTER TABLE [Swiadectwa] ADD COLUMN [DocFile] varbinary(MAX) NULL");
            }
            else
            {
                DataBase.Basic.ExecuteNonQuery("ALTER TABLE [Swiadectwa] ADD [DocFile] image NULL");
            }
        }

        /// <summary>
        /// zmiana PK, bez UNIQUE INDEX
        /// </summary>
        private static bool Aktualizacja_2_6()
        {
            try
            {


                // Every change after this first one is reversed in the catch block if a later
                // statement throws.
                DataBase.Basic.ExecuteNonQuery("ALTER TABLE [Szkolenia] ADD COLUMN [ProwadzacyID2] int NULL");




                // The foreign key into Szkolenia has to be dropped before Szkolenia's primary key,
                // because a key that another table references cannot be dropped. It is added back
                // only after both SzkolenieNr columns have the same nvarchar(15) NOT NULL type.
                DataBase.Basic.ExecuteNonQuery("ALTER TABLE [SzkolKLienta] DROP CONSTRAINT FK_SzkolKlienta_Szkolenia");

                if (DataBase.Basic is CMsSQL)
                {
                    DataBase.Basic.ExecuteNonQuery("ALTER TABLE [Szkolenia] DROP CONSTRAINT Pk_Szkolenia");
                    DataBase.Basic.ExecuteNonQuery("ALTER TABLE [Szkolenia] ADD CONSTRAINT Pk_Szkolenia PRIMARY KEY CLUSTERED (SzkolenieNr)");
                }
                else // SQL Server Compact
                {
                    DataBase.Basic.ExecuteNonQuery("ALTER TABLE [Szkolenia] DROP CONSTRAINT PK__Szkolenia__0000000000000087");
                    DataBase.Basic.ExecuteNonQuery("DROP INDEX Szkolenia.UQ_Szkolenia_SwiadectwoID");
                    DataBase.Basic.ExecuteNonQuery("ALTER TABLE [Szkolenia] ALTER COLUMN [SzkolenieNr] nvarchar(15)  NOT NULL");
                    DataBase.Basic.ExecuteNonQuery("ALTER TABLE [Szkolenia] ADD PRIMARY KEY ([SzkolenieNr])");
                }

                // Runs for both engines, so on the SQL Server Compact path SzkolenieNr is altered a
                // second time.
                DataBase.Basic.ExecuteNonQuery("ALTER TABLE [Szkolenia] ALTER COLUMN [SzkolenieNr] nvarchar(15) NOT NULL");
                DataBase.Basic.ExecuteNonQuery("ALTER TABLE [SzkolKLienta] ALTER COLUMN [SzkolenieNr] nvarchar(15) NOT NULL");

                
                if (DataBase.Basic is CMsSQL)
                {
                    DataBase.Basic.ExecuteNonQuery("ALTER TABLE [SzkolKLienta] ALTER COLUMN [KursantNr] nvarchar(15) NOT NULL");
                }
                else
                {
                    DataBase.Basic.ExecuteNonQuery("ALTER TABLE [SzkolKlienta] DROP CONSTRAINT PK__SzkolKlienta__000000000000008C");
                    DataBase.Basic.ExecuteNonQuery("DROP INDEX SzkolKlienta.UQ_SzkolKlienta_SwiadectwoID");
                    DataBase.Basic.ExecuteNonQuery("ALTER TABLE [SzkolKlienta] ALTER COLUMN [SzkolenieNr] nvarchar(15)  NOT NULL");
                    DataBase.Basic.ExecuteNonQuery("ALTER TABLE [SzkolKlienta] ADD PRIMARY KEY ([KursantNr])");
                }

                DataBase.Basic.ExecuteNonQuery("ALTER TABLE [SzkolKLienta]  ADD CONSTRAINT FK_SzkolKlienta_Szkolenia FOREIGN KEY(SzkolenieNr)" +
                                            "REFERENCES Szkolenia(SzkolenieNr)");
                // The NOT NULL DEFAULT 0 columns give every existing row a price of 0.
                DataBase.Basic.ExecuteNonQuery("ALTER TABLE [Szkolenia] ADD COLUMN [Cena] numeric(13,2) NOT NULL DEFAULT 0");
                DataBase.Basic.ExecuteNonQuery("ALTER TABLE [SzkolKlienta] ADD COLUMN [Cena] numeric(13,2) NOT NULL DEFAULT 0");
                return true;
            }
            catch (SystemException)
            {
                // On SQL Server, a column cannot be dropped while a default constraint is bound to
                // it. So the constraint name is looked up from syscolumns.cdefault and dropped
                // before the Cena columns are removed.
                if(DataBase.Basic.ToString() == "CMsSQL")
                {
                    DataBase.Basic.ExecuteNonQueryTry(@"
DECLARE @default sysname
SELECT @default = object_name(cdefault)
FROM syscolumns
WHERE id = object_id('Szkolenia')
AND name = 'Cena'
EXEC ('ALTER TABLE Szkolenia DROP CONSTRAINT ' + @default)
");
                    DataBase.Basic.ExecuteNonQueryTry(@"
DECLARE @default sysname
SELECT @default = object_name(cdefault)
FROM syscolumns
WHERE id = object_id('SzkolKlienta')
AND name = 'Cena'
EXEC ('ALTER TABLE SzkolKlienta DROP CONSTRAINT ' + @default)
");
                }

                // The rollback undoes the forward steps in reverse order: added columns first,
                // then keys and indexes, and the foreign key last, because it needs Szkolenia's
                // key in place.
                DataBase.Basic.ExecuteNonQueryTry(@"
ALTER TABLE [Szkolenia] DROP COLUMN [Cena]");
                DataBase.Basic.ExecuteNonQueryTry(@"
ALTER TABLE [SzkolKlienta] DROP COLUMN [Cena]");
                DataBase.Basic.ExecuteNonQueryTry(@"
ALTER TABLE [Szkolenia] DROP COLUMN [ProwadzacyID2]");

                // The keys and indexes dropped above are put back under their names, so that a retry
                // can drop them again; one that still stands makes its Try fail, and nothing else.
                if (DataBase.Basic is CMsSQL)
                {
                    DataBase.Basic.ExecuteNonQueryTry("ALTER TABLE [Szkolenia] ADD CONSTRAINT Pk_Szkolenia PRIMARY KEY CLUSTERED (SzkolenieNr)");
                }
                else
                {
                    DataBase.Basic.ExecuteNonQueryTry("ALTER TABLE [Szkolenia] ADD CONSTRAINT PK__Szkolenia__0000000000000087 PRIMARY KEY ([SzkolenieNr])");
                    DataBase.Basic.ExecuteNonQueryTry("CREATE UNIQUE INDEX UQ_Szkolenia_SwiadectwoID ON [Szkolenia] ([SzkolenieNr])");
                    DataBase.Basic.ExecuteNonQueryTry("ALTER TABLE [SzkolKlienta] ADD CONSTRAINT PK__SzkolKlienta__000000000000008C PRIMARY KEY ([KursantNr])");
                    DataBase.Basic.ExecuteNonQueryTry("CREATE UNIQUE INDEX UQ_SzkolKlienta_SwiadectwoID ON [SzkolKlienta] ([KursantNr])");
                }
                DataBase.Basic.ExecuteNonQueryTry("ALTER TABLE [SzkolKLienta] ADD CONSTRAINT FK_SzkolKlienta_Szkolenia FOREIGN KEY(SzkolenieNr)" +
                                            "REFERENCES Szkolenia(SzkolenieNr)");
                // Returning false keeps the stored version at 2.5, so the step is tried again on
                // the next start.
                return false;
            }
        }

        private static bool Aktualizacja_2_7()
        {
            try
            {
                // Adding a nullable column with a default leaves existing rows NULL, so the UPDATE
                // sets them to 1. A failure returns false without removing a column that was
                // already added.
                DataBase.Basic.ExecuteNonQuery("ALTER TABLE [TypSzkolenia] ADD COLUMN [Active] bit NULL DEFAULT 1");
                DataBase.Basic.ExecuteNonQuery("UPDATE [TypSzkolenia] Set [Active] = 1");
                DataBase.Basic.ExecuteNonQuery("ALTER TABLE [Firma] ADD COLUMN [Active] bit NULL DEFAULT 1");
                DataBase.Basic.ExecuteNonQuery("UPDATE [Firma] Set [Active] = 1");
                return true;
            }
            catch (SystemException)
            {
                return false;
            }
        }


        private static bool Aktualizacja_2_8()
        {
            try
            {
                // These statements run through the Try calls, so a Firma.Active column already
                // added during step 2.7 does not stop this step from reaching 2.8.
                DataBase.Basic.ExecuteNonQueryTry("ALTER TABLE [Firma] ADD COLUMN [Active] bit NULL DEFAULT 1");
                DataBase.Basic.ExecuteNonQueryTry("UPDATE [Firma] Set [Active] = 1");
                return true;
            }
            catch (SystemException)
            {
                return false;
            }
        }

        private static bool Aktualizacja_2_9()
        {
            try
            {
                // Dziennik is created with an identity primary key on both engines. Only the
                // binary column type and the SQL Server storage options differ.
                if (DataBase.Basic is CMsSQL)
                {
                    DataBase.Basic.ExecuteNonQuery(@"
CREATE TABLE [dbo].[Dziennik](
	[DziennikID] [int] IDENTITY(1,1) NOT NULL,
	[Nazwa] [nvarchar](50) NOT NULL,
	[DocFile] [varbinary](max) NOT NULL,
	[Active] [bit] NOT NULL,
 CONSTRAINT [PK_Dziennik] PRIMARY KEY CLUSTERED 
(
	[DziennikID] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]");
                }
                else // SQL Server Compact
                {
                    DataBase.Basic.ExecuteNonQuery(@"
CREATE TABLE [Dziennik](
	[DziennikID] int NOT NULL IDENTITY (1,1) PRIMARY KEY,
	[Nazwa] nvarchar(50) NOT NULL,
	[DocFile] image NOT NULL,
	[Active] bit NOT NULL);");
                }

                // The column is added before its foreign key, and the key needs the Dziennik table
                // created above.
                DataBase.Basic.ExecuteNonQuery(@"
ALTER TABLE [Szkolenia] ADD COLUMN [DziennikID] int NULL");
                DataBase.Basic.ExecuteNonQuery(@"
ALTER TABLE [Szkolenia] ADD  CONSTRAINT [FK_Szkolenia_Dziennik] FOREIGN KEY([DziennikID]) REFERENCES [Dziennik] ([DziennikID])");

                if (DataBase.Basic is CMsSQL)
                {
                    // This statement is issued only on CMsSQL. It turns on checking for the new
                    // foreign key on Szkolenia.DziennikID.
                    DataBase.Basic.ExecuteNonQuery("ALTER TABLE [Szkolenia] CHECK CONSTRAINT [FK_Szkolenia_Dziennik]");
                }

                return true;
            }
            catch (SystemException)
            {
                return false;
            }
        }
    }
}
