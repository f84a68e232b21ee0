/*
 * Tests the database upgrade run at start: a new database reaches version 2.9 with what each step
 * adds, a second start leaves its data alone, a newer database is refused, and a failing step
 * keeps the stored version. The tests read results through the inherited Scalar helper.
 */
using System.Collections.Generic;
using KSzkol;
using Xunit;

namespace Tests
{
    public class UpdataBazTests : KSzkolBaza
    {
        [Fact]
        public void A_new_database_is_brought_to_2_9_with_what_each_step_adds()
        {
            Assert.Equal("2.9", Scalar("SELECT [assembly] FROM [version] WHERE ([versionID] = 0)"));
            // Each SELECT runs only if every listed column exists, so a missing column from any
            // step fails here, with the query as the message.
            foreach (string sql in new[] {
                "SELECT [country], [SwiadectwoID2], [Active] FROM [TypSzkolenia]",
                "SELECT [ProwadzacyID], [Miejsce], [SwiadectwoID1], [SwiadectwoID2], [ProwadzacyID2], [Cena], [DziennikID] FROM [Szkolenia]",
                "SELECT [Active], [DocFile] FROM [Swiadectwa]",
                "SELECT [Cena] FROM [SzkolKlienta]",
                "SELECT [Active] FROM [Firma]",
                "SELECT [ProwadzacyID], [Nazwa], [Uwagi], [Active] FROM [Prowadzacy]",
                "SELECT [DziennikID], [Nazwa], [DocFile], [Active] FROM [Dziennik]" })
                Assert.True(DataBase.Basic.ExecuteNonQueryTry(sql), sql);
            // Upgrade also seeds rows: a TypNumeracji entry with TypID -1 and one active
            // Swiadectwa.
            Assert.Equal("(brak)", Scalar("SELECT [Nazwa] FROM [TypNumeracji] WHERE [TypID] = -1"));
            Assert.Equal(1, Scalar("SELECT COUNT(*) FROM [Swiadectwa] WHERE [Active] = 1"));
        }

        [Fact]
        public void A_second_start_keeps_the_database_as_it_is()
        {
            DataBase.Basic.ExecuteNonQuery("INSERT INTO [Firma] ([Nazwa]) VALUES ('ABC')");
            // Disconnecting makes Program.Start reconnect and run the upgrade again on the same
            // database.
            DataBase.Basic.Disconnect();
            Assert.True(Program.Start());
            Assert.Equal("ABC", Scalar("SELECT [Nazwa] FROM [Firma]"));
            // Still one TypNumeracji row, so the seeding step did not repeat.
            Assert.Equal(1, Scalar("SELECT COUNT(*) FROM [TypNumeracji]"));
            Assert.Equal("2.9", Scalar("SELECT [assembly] FROM [version]"));
        }

        [Fact]
        public void A_database_newer_than_the_program_is_refused()
        {
            DataBase.Basic.ExecuteNonQuery("UPDATE [version] SET [assembly] = '3.0'");
            bool result = true;
            // Dialogs.Answer runs the start and gives one Close answer per expected dialog,
            // returning their texts in order.
            List<string> texts = Dialogs.Answer(() => result = UpdataBaz.Start(), Dialogs.Close, Dialogs.Close);
            Assert.False(result);
            Assert.Equal(new[] { "Program może nie działać prawidłowo. Wersja bazy jest nowsza od wersji programu",
                "Baza danych jest nowsza od programu. Zaktualizuj program" }, texts);
        }

        [Fact]
        public void A_failing_step_keeps_the_version_and_the_start_fails()
        {
            // 2.6 adds ProwadzacyID2 first, which this database already has.
            DataBase.Basic.ExecuteNonQuery("UPDATE [version] SET [assembly] = '2.5'");
            bool result = true;
            List<string> texts = Dialogs.Answer(() => result = UpdataBaz.Start(), Dialogs.Close);
            Assert.False(result);
            Assert.Equal(new[] { "Aktualizacja nie powiodła się" }, texts);
            // Version stays 2.5, so no step past it was recorded.
            Assert.Equal("2.5", Scalar("SELECT [assembly] FROM [version]"));
        }
    }
}
