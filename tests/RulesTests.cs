/*
 * Checks LORBEVIO's rewriting of SQL text for MySQL and SQL Server and its binding of parameters.
 * Each test builds its own objects and compares their output with fixed expected values, so the
 * tests share no state.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using LORBEVIO;
using Xunit;

namespace Tests
{
    /// <summary>LORBEVIO's rules that need no server.</summary>
    public class RulesTests
    {
        [Fact]
        public void CMySQL_ImportCommText_rewrites_SQL_Server_text()
        {
            CMySQL db = new CMySQL();
            // Brackets become backticks and IDENTITY (1,1) becomes auto_increment. The types
            // nvarchar, money and bit map to varchar, numeric(13,4) and TINYINT(1). The GETDATE()
            // default is dropped and ENGINE = INNODB is appended.
            Assert.Equal("CREATE TABLE `T` (`ID` int auto_increment primary key, `N` varchar(5), `M` numeric(13,4), `B` TINYINT(1), `D` datetime ) ENGINE = INNODB;",
                db.ImportCommText("CREATE TABLE [T] ([ID] int IDENTITY (1,1) primary key, [N] nvarchar(5), [M] money, [B] bit, [D] datetime DEFAULT (GETDATE()));"));
            // The marks @a, @b and @c turn into ?a, ?b and ?c, while @d is expected unchanged.
            // N'x' loses its N prefix and GETDATE() becomes NOW().
            Assert.Equal("UPDATE t SET a=?a, b = ?b WHERE c IN (?c,@d) AND e = 'x' AND f = NOW()",
                db.ImportCommText("UPDATE t SET a=@a, b = @b WHERE c IN (@c,@d) AND e = N'x' AND f = GETDATE()"));
            // Names are rewritten outside DDL too: DATEPART(yy,d) becomes year(d), money becomes
            // numeric, and a bare tinyint becomes tinyint(3) unsigned.
            Assert.Equal("SELECT year(d), numeric(2) FROM t WHERE tinyint(3) unsigned = 1", db.ImportCommText("SELECT DATEPART(yy,d), money(2) FROM t WHERE tinyint = 1"));
            Assert.Equal("ALTER TABLE `Orbita` ADD `Habit` TINYINT(1)", db.ImportCommText("ALTER TABLE [Orbita] ADD [Habit] bit"));
        }

        [Fact]
        public void CMsSQL_ImportCommText_drops_COLUMN_and_ntext()
        {
            Assert.Equal("ALTER TABLE t ADD x text", new CMsSQL().ImportCommText("ALTER TABLE t ADD COLUMN x ntext"));
        }

        [Fact]
        public void CMsSQL_SetParameters_binds_typed_nulls()
        {
            SqlCommand comm = new SqlCommand();
            // Each null or DBNull value becomes the typed null of its SqlDbType. The exceptions
            // are NVarChar, which gets an empty string, and DateTime, which gets DBNull. The
            // non-null 7 passes through unchanged.
            new CMsSQL().SetParameters(comm, new List<KWParameter> {
                new KWParameter("@i", SqlDbType.Int, null),
                new KWParameter("@s", SqlDbType.SmallInt, System.DBNull.Value),
                new KWParameter("@d", SqlDbType.Decimal, null),
                new KWParameter("@n", SqlDbType.NVarChar, null),
                new KWParameter("@b", SqlDbType.Bit, null),
                new KWParameter("@t", SqlDbType.DateTime, null),
                new KWParameter("@v", SqlDbType.Int, 7) });
            Assert.Equal(SqlInt32.Null, comm.Parameters["@i"].Value);
            Assert.Equal(SqlInt16.Null, comm.Parameters["@s"].Value);
            Assert.Equal(SqlDecimal.Null, comm.Parameters["@d"].Value);
            Assert.Equal("", comm.Parameters["@n"].Value);
            Assert.Equal(SqlBoolean.Null, comm.Parameters["@b"].Value);
            Assert.Equal(System.DBNull.Value, comm.Parameters["@t"].Value);
            Assert.Equal(7, comm.Parameters["@v"].Value);
        }

        [Fact]
        public void AddParameter_cuts_text_to_its_length()
        {
            Command c = new Command("");
            // The second argument is the maximum length: "abcdef" is cut to "abcd", and "abc"
            // stays as it is.
            c.AddParameter("@n", 4, "abcdef");
            c.AddParameter("@m", 4, "abc");
            Assert.Equal(new object[] { "abcd", "abc" }, c.KWParameterCollection.ConvertAll(p => p.Value));
        }
    }
}
