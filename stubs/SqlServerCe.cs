// Stand-in for System.Data.SqlServerCe (SQL Server Compact), which is Windows-only native code that no
// package serves here. It hands on to SQLite through Mono.Data.Sqlite: the .sdf file named in the
// connection string is an SQLite file. Only the members that LORBEVIO.CMsCeSQL calls are here.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlTypes;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// "Data Source=path\name.sdf[;Password=...]". |DataDirectory| is the AppDomain's DataDirectory, else
    /// the program's folder; backslashes are path separators; the password is ignored. A missing file is
    /// created on Open, as SqlCeEngine.CreateDatabase would; foreign keys are enforced, as in SQL CE.
    /// </summary>
    public class SqlCeConnection
    {
        internal readonly SqliteConnection Sqlite;

        public SqlCeConnection(string connectionString)
        {
            string file = "";
            foreach (string part in connectionString.Split(';'))
            {
                string[] pair = part.Split(new[] { '=' }, 2);
                if (pair.Length == 2 && pair[0].Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                    file = pair[1].Trim();
            }
            string dataDirectory = AppDomain.CurrentDomain.GetData("DataDirectory") as string
                ?? AppDomain.CurrentDomain.BaseDirectory;
            file = file.Replace("|DataDirectory|", dataDirectory).Replace('\\', Path.DirectorySeparatorChar);
            Sqlite = new SqliteConnection("Data Source=" + file);
        }

        public ConnectionState State { get { return Sqlite.State; } }
        public int ConnectionTimeout { get { return Sqlite.ConnectionTimeout; } }

        public void Open()
        {
            Sqlite.Open();
            new SqliteCommand("PRAGMA foreign_keys = ON", Sqlite).ExecuteNonQuery();
        }

        public void Close() { Sqlite.Close(); }

        public SqlCeCommand CreateCommand() { return new SqlCeCommand("", this); }

        public SqlCeTransaction BeginTransaction() { return new SqlCeTransaction(Sqlite.BeginTransaction()); }
    }

    public class SqlCeTransaction
    {
        internal readonly SqliteTransaction Sqlite;
        internal SqlCeTransaction(SqliteTransaction transaction) { Sqlite = transaction; }
        public void Commit() { Sqlite.Commit(); }
        public void Rollback() { Sqlite.Rollback(); }
    }

    public class SqlCeParameter
    {
        internal readonly string ParameterName;
        internal SqlCeParameter(string parameterName) { ParameterName = parameterName; }
        public object Value { get; set; }
    }

    public class SqlCeParameterCollection
    {
        internal readonly List<SqlCeParameter> Items = new List<SqlCeParameter>();

        /// <summary>The value is bound by its own type; a typed SqlTypes null binds as NULL.</summary>
        public SqlCeParameter Add(string parameterName, SqlDbType type)
        {
            SqlCeParameter parameter = new SqlCeParameter(parameterName);
            Items.Add(parameter);
            return parameter;
        }

        public void Clear() { Items.Clear(); }
    }

    /// <summary>
    /// Runs SQL CE text on SQLite. SQLite takes [name] quoting and @name parameters as they are; the rest
    /// is mapped: "int [NOT NULL] IDENTITY(1,1) [PRIMARY KEY]" becomes an engine-numbered key, @@identity
    /// the last inserted row id, and the SQL CE statements that SQLite lacks are handled in ExecuteNonQuery.
    /// </summary>
    public class SqlCeCommand
    {
        private static readonly Regex identity = new Regex(
            @"\bint\s+(?:NOT\s+NULL\s+)?IDENTITY\s*\(\s*1\s*,\s*1\s*\)(?:\s+NOT\s+NULL)?(?:\s+PRIMARY\s+KEY)?",
            RegexOptions.IgnoreCase);
        // Constraints, primary keys and column types can't be changed on an SQLite table: these are
        // accepted without effect, and the table keeps the keys it was created with.
        private static readonly Regex noEffect = new Regex(
            @"^\s*(ALTER\s+TABLE\s+\S+\s+(ADD\s+CONSTRAINT|ADD\s+PRIMARY\s+KEY|ALTER\s+COLUMN)|SET\s+IDENTITY_INSERT)\b",
            RegexOptions.IgnoreCase);
        private static readonly Regex dropConstraint = new Regex(
            @"^\s*ALTER\s+TABLE\s+\[?(\w+)\]?\s+DROP\s+CONSTRAINT\s+\[?(\w+)\]?\s*$", RegexOptions.IgnoreCase);
        private static readonly Regex dropIndex = new Regex(
            @"^\s*DROP\s+INDEX\s+\[?\w+\]?\.\[?(\w+)\]?\s*$", RegexOptions.IgnoreCase);

        private readonly SqlCeParameterCollection parameters = new SqlCeParameterCollection();

        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public string CommandText { get; set; }
        public SqlCeConnection Connection { get; set; }
        public SqlCeTransaction Transaction { get; set; }
        public SqlCeParameterCollection Parameters { get { return parameters; } }

        /// <summary>
        /// DROP CONSTRAINT, like the statements in noEffect, leaves the table as it is, but a name that
        /// the table was not created with is an error, as in SQL CE.
        /// </summary>
        public int ExecuteNonQuery()
        {
            Match drop = dropConstraint.Match(CommandText);
            if (drop.Success)
            {
                SqliteCommand find = new SqliteCommand(
                    "SELECT sql FROM sqlite_master WHERE type = 'table' AND name = @table COLLATE NOCASE", Connection.Sqlite);
                find.Parameters.Add(new SqliteParameter("@table", drop.Groups[1].Value));
                string sql = find.ExecuteScalar() as string ?? "";
                if (!Regex.IsMatch(sql, @"CONSTRAINT\s+\[?" + drop.Groups[2].Value + @"\b", RegexOptions.IgnoreCase))
                    throw new SqliteException("The constraint " + drop.Groups[2].Value + " does not exist on table " + drop.Groups[1].Value + ".");
                return 0;
            }
            if (noEffect.IsMatch(CommandText))
                return 0;
            return Sqlite().ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            return SqlCeDataReader.AsSqlCe(Sqlite().ExecuteScalar());
        }

        public SqlCeDataReader ExecuteReader()
        {
            return new SqlCeDataReader(Sqlite().ExecuteReader());
        }

        internal SqliteCommand Sqlite()
        {
            string text = identity.Replace(CommandText, "INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL");
            text = Regex.Replace(text, "@@identity", "last_insert_rowid()", RegexOptions.IgnoreCase);
            text = dropIndex.Replace(text, "DROP INDEX [$1]");
            SqliteCommand command = new SqliteCommand(text, Connection.Sqlite);
            if (Transaction != null) command.Transaction = Transaction.Sqlite;
            foreach (SqlCeParameter parameter in parameters.Items)
            {
                object value = parameter.Value;
                if (value is INullable && ((INullable)value).IsNull) value = DBNull.Value;
                // SQL CE wants as many parameters as the text has placeholders: a name added twice is an error.
                if (command.Parameters.Contains(parameter.ParameterName))
                    throw new SqliteException("The parameter " + parameter.ParameterName + " is given more than once.");
                command.Parameters.Add(new SqliteParameter(parameter.ParameterName, value));
            }
            return command;
        }
    }

    /// <summary>
    /// SQLite gives an INTEGER key and expressions such as MAX(int column) or COUNT(*) as Int64, where
    /// SQL CE gives Int32: this reader turns them into Int32 (the project declares no bigint column).
    /// </summary>
    public class SqlCeDataReader : DbDataReader
    {
        private readonly SqliteDataReader reader;

        internal SqlCeDataReader(SqliteDataReader reader) { this.reader = reader; }

        internal static object AsSqlCe(object value)
        {
            return value is long ? (object)Convert.ToInt32((long)value) : value;
        }

        private static Type AsSqlCe(Type type)
        {
            return type == typeof(long) ? typeof(int) : type;
        }

        public override Type GetFieldType(int ordinal) { return AsSqlCe(reader.GetFieldType(ordinal)); }
        public override object GetValue(int ordinal) { return AsSqlCe(reader.GetValue(ordinal)); }

        public override int GetValues(object[] values)
        {
            int count = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < count; i++) values[i] = GetValue(i);
            return count;
        }

        /// <summary>
        /// Describes the result set, as SQL CE does, not SQLite's base tables: a column from the outer side
        /// of a join may be NULL, and a key column may repeat when a join gives a row several matches.
        /// </summary>
        public override DataTable GetSchemaTable()
        {
            DataTable schema = reader.GetSchemaTable();
            foreach (DataRow row in schema.Rows)
            {
                row["DataType"] = AsSqlCe((Type)row["DataType"]);
                row["AllowDBNull"] = true;
                row["IsKey"] = row["IsUnique"] = false;
            }
            return schema;
        }

        public override object this[int ordinal] { get { return GetValue(ordinal); } }
        public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }
        public override int Depth { get { return reader.Depth; } }
        public override int FieldCount { get { return reader.FieldCount; } }
        public override bool HasRows { get { return reader.HasRows; } }
        public override bool IsClosed { get { return reader.IsClosed; } }
        public override int RecordsAffected { get { return reader.RecordsAffected; } }
        public override void Close() { reader.Close(); }
        public override bool NextResult() { return reader.NextResult(); }
        public override bool Read() { return reader.Read(); }
        public override bool GetBoolean(int ordinal) { return reader.GetBoolean(ordinal); }
        public override byte GetByte(int ordinal) { return reader.GetByte(ordinal); }
        public override long GetBytes(int ordinal, long offset, byte[] buffer, int bufferOffset, int length) { return reader.GetBytes(ordinal, offset, buffer, bufferOffset, length); }
        public override char GetChar(int ordinal) { return reader.GetChar(ordinal); }
        public override long GetChars(int ordinal, long offset, char[] buffer, int bufferOffset, int length) { return reader.GetChars(ordinal, offset, buffer, bufferOffset, length); }
        public override string GetDataTypeName(int ordinal) { return reader.GetDataTypeName(ordinal); }
        public override DateTime GetDateTime(int ordinal) { return reader.GetDateTime(ordinal); }
        public override decimal GetDecimal(int ordinal) { return reader.GetDecimal(ordinal); }
        public override double GetDouble(int ordinal) { return reader.GetDouble(ordinal); }
        public override System.Collections.IEnumerator GetEnumerator() { return reader.GetEnumerator(); }
        public override float GetFloat(int ordinal) { return reader.GetFloat(ordinal); }
        public override Guid GetGuid(int ordinal) { return reader.GetGuid(ordinal); }
        public override short GetInt16(int ordinal) { return reader.GetInt16(ordinal); }
        public override int GetInt32(int ordinal) { return reader.GetInt32(ordinal); }
        public override long GetInt64(int ordinal) { return reader.GetInt64(ordinal); }
        public override string GetName(int ordinal) { return reader.GetName(ordinal); }
        public override int GetOrdinal(string name) { return reader.GetOrdinal(name); }
        public override string GetString(int ordinal) { return reader.GetString(ordinal); }
        public override bool IsDBNull(int ordinal) { return reader.IsDBNull(ordinal); }
    }

    /// <summary>
    /// Fills through SqlCeDataReader, so tables get SQL CE's types; Update hands the changed rows to
    /// SQLite's adapter, whose commands the SqlCeCommandBuilder makes.
    /// </summary>
    public class SqlCeDataAdapter : DataAdapter
    {
        private readonly SqlCeCommand selectCommand;
        internal readonly SqliteDataAdapter Sqlite;

        public SqlCeDataAdapter(SqlCeCommand selectCommand)
        {
            this.selectCommand = selectCommand;
            Sqlite = new SqliteDataAdapter(selectCommand.Sqlite());
        }

        public SqlCeDataAdapter(string selectCommandText, SqlCeConnection connection)
            : this(new SqlCeCommand(selectCommandText, connection))
        {
        }

        public int Fill(DataTable dataTable)
        {
            using (SqlCeDataReader reader = selectCommand.ExecuteReader())
                return Fill(new[] { dataTable }, reader, 0, 0);
        }

        public override int Fill(DataSet dataSet)
        {
            using (SqlCeDataReader reader = selectCommand.ExecuteReader())
                return Fill(dataSet, "Table", reader, 0, 0);
        }

        public int Update(DataTable dataTable) { return Sqlite.Update(dataTable); }
    }

    public class SqlCeCommandBuilder
    {
        public SqlCeCommandBuilder(SqlCeDataAdapter adapter)
        {
            new SqliteCommandBuilder(adapter.Sqlite);
        }
    }
}
