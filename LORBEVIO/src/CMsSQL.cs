/*
 * Implements the database contract for SQL Server through System.Data.SqlClient, sharing one
 * SqlConnection across all operations. The Connect overloads build or accept a connection string,
 * keep it in connStr and open a fresh connection. The query, table and transaction methods each
 * call CheckConn first, which reconnects through Connect() with that string whenever Ping reports
 * the connection closed. Query methods pass the text through ImportCommText, bind parameters with
 * SetParameters, and on failure show an ErrorForm and retry until the user aborts. Transactions
 * carry the last identity value forward between statements, and Export and Import run BACKUP and
 * RESTORE.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Resources;


namespace LORBEVIO
{
    public class CMsSQL : CAbstractDataBase
    {
        /// <summary>
        /// Connection string from the last Connect overload that builds or receives one; Connect()
        /// reopens with it, so one of those overloads must have run first.
        /// </summary>
        private string connStr;
        /// <summary>
        /// Single connection used by every operation. GetSchema and Import replace it with
        /// server-level connections and leave it closed, and the next CheckConn then reconnects
        /// with connStr.
        /// </summary>
        private SqlConnection conn;
        private SqlCommand comm;

        /// <summary>
        /// Adapter and builder from the last FillDataTable. The command builder derives INSERT,
        /// UPDATE and DELETE commands from the adapter's SELECT, which UpdateDataTable relies on to
        /// write changes back.
        /// </summary>
        private SqlDataAdapter da;
        private SqlCommandBuilder cb;

        /// <summary>
        /// Throttle state for Ping: lastPing starts at construction time, and the extra check runs
        /// only after sekPing (30) seconds have passed since it.
        /// </summary>
        private DateTime lastPing = DateTime.Now;
        private TimeSpan ts;
        int sekPing = 30;

        /// <summary>
        /// Same resource set as the base class's manager, which is private and so not reachable
        /// here.
        /// </summary>
        private static ResourceManager LocRM = new ResourceManager("LORBEVIO.Resource", typeof(CMsCeSQL).Assembly);
        
        public CMsSQL()
        {
            typBazy = this;
        }

        /// <summary>
        /// Finalizer closes the connection if one was created; Disconnect swallows any exception
        /// from Close.
        /// </summary>
        ~CMsSQL()
        {
            Disconnect();
        }

        public override string ToString()
        {
            return "CMsSQL";
        }

        

        /// <summary>
        /// Stores the given string for later reconnects, closes any earlier connection and opens a
        /// new one. On failure, err holds the localized message followed by the exception message
        /// and the inner exception, and the method returns false.
        /// </summary>
        public override bool Connect(string connectString)
        {
            connStr = connectString;
            Disconnect();
            try
            {
                conn = new SqlConnection(connStr);
                comm = new SqlCommand("", conn);

                conn.Open();
                err = "";
                return true;
            }
            catch (Exception e)
            {
                err = string.Format(LocRM.GetString("connect.error") + ":\r\n- {0}\r\n- {1}", e.Message, e.InnerException);
                return false;
            }
        }

        /// <summary>
        /// Only this overload stores host, user, password and database in the base fields that
        /// Import and Export read. A non-empty user selects SQL Server login credentials, and an
        /// empty user selects integrated security with User Instance=True. For example, host "srv",
        /// user "" and database "db" give "Data Source=srv; Database=db; Integrated
        /// Security=True;User Instance=True;".
        /// </summary>
        public override bool Connect(string host, string user, string pass, string baza, bool ssl)
        {
            this.host = host;
            users = user;
            passwd = pass;
            this.dataBase = baza;



            if(user != "")
                connStr = string.Format("Data Source={0}; User ID={1}; Password={2}; Database={3}",
                host, user, pass, baza);
            else
                connStr = string.Format("Data Source={0}; Database={1}; Integrated Security=True;User Instance=True;",
                host, baza);

            Disconnect();
            try
            {
                conn = new SqlConnection(connStr);
                comm = new SqlCommand("", conn);

                conn.Open();
                err = "";
                return true;
            }
            catch (Exception e)
            {
                err = string.Format(LocRM.GetString("connect.error") + ":\r\n- {0}\r\n- {1}", e.Message, e.InnerException);
                return false;
            }
        }
        /// <summary>
        /// Builds a server-level string with no Database key, and leaves the stored host, user,
        /// password and database fields unchanged.
        /// </summary>
        public override bool Connect(string host, string user, string pass)
        {
            if (user != "")
                connStr = string.Format("Data Source={0}; User ID={1}; Password={2};", host, user, pass);
            else
                connStr = string.Format("Data Source={0}; Integrated Security=True;User Instance=True;", host);

            Disconnect();
            try
            {
                conn = new SqlConnection(connStr);
                comm = new SqlCommand("", conn);

                conn.Open();
                err = "";
                return true;
            }
            catch (Exception e)
            {
                err = string.Format(LocRM.GetString("connect.error") + ":\r\n- {0}\r\n- {1}", e.Message, e.InnerException);
                return false;
            }
        }
        /// <summary>
        /// Reopens with the stored connStr; this is the overload CheckConn calls to reconnect.
        /// </summary>
        public override bool Connect()
        {
            Disconnect();
            try
            {
                conn = new SqlConnection(connStr);
                comm = new SqlCommand("", conn);

                conn.Open();
                err = "";
                return true;
            }
            catch (Exception e)
            {
                err = string.Format(LocRM.GetString("connect.error") + ":\r\n- {0}\r\n- {1}", e.Message, e.InnerException);
                return false;
            }
        }
        /// <summary>
        /// Closes the connection but keeps the reference, so a later Ping sees a closed state
        /// rather than a null connection.
        /// </summary>
        public override void Disconnect()
        {
            try
            {
                if (conn != null) conn.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens a separate server-level connection, reads the "Databases" schema collection and
        /// closes the connection again. Because this overwrites conn, the next CheckConn reconnects
        /// with connStr. On failure it sets err and returns null.
        /// </summary>
        public override DataTable GetSchema(string host, string user, string pass)
        {
            string connString = "";
            this.Disconnect();
            if (user != "")
                connString = "Data Source=" + host + "; User ID=" + user + "; Password=" + pass + ";";
            else
                connString = "Data Source=" + host + "; Integrated Security=True;User Instance=True;";


            try
            {
                conn = new SqlConnection(connString);
                conn.Open();
                DataTable dt = conn.GetSchema("Databases");
                Disconnect();

                return dt;
            }
            catch (Exception e)
            {
                err = string.Format(LocRM.GetString("connect.error") + ":\r\n- {0}\r\n- {1}", e.Message, e.InnerException);
                return null;
            }
        }


        /// <summary>
        /// Rewrites two fragments before execution. Replace is ordinal and case-sensitive and acts
        /// on every occurrence anywhere in the text. For example, "ALTER TABLE t ADD COLUMN c
        /// ntext" becomes "ALTER TABLE t ADD c text", while lower-case "add column" is left as it
        /// is.
        /// </summary>
        public string ImportCommText(string commText)
        {
            commText = commText.Replace("ADD COLUMN", "ADD");
            commText = commText.Replace("ntext", "text");
            return commText;
        }

        /// <summary>
        /// Fills the caller's table and returns the adapter as an object; the caller passes that
        /// adapter back to UpdateDataTable. On an error it shows a message box and returns null.
        /// </summary>
        public override Object FillDataTable(string sqlComm, DataTable dataTable)
        {
            CheckConn(true);
            try
            {
                da = new SqlDataAdapter(sqlComm, conn);
                cb = new SqlCommandBuilder(da);
                da.Fill(dataTable);

                return da;

            }
            catch (Exception e)
            {
                err = string.Format("(011) " + LocRM.GetString("table.error") + "\r\n- {0}\r\n- {1}", e.Message, e.InnerException);
                System.Windows.Forms.MessageBox.Show(err, LocRM.GetString("attention"),
                                                     MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }
        public override int UpdateDataTable(DataTable dataTable, object DataAdapter)
        {
            CheckConn(true);
            try
            {
                // Only the changed rows are sent to the server. AcceptChanges afterwards marks the
                // original table's rows as unchanged, because updating the copy does not do that.
                // If Update throws, AcceptChanges is skipped and the rows stay pending.
                DataTable changes = dataTable.GetChanges();
                // A null result from GetChanges means there are no pending edits, which is
                // reported as 0 rows.
                if (changes == null) return 0;

                // The adapter must be the SqlDataAdapter returned by FillDataTable; any other
                // object fails the cast and ends in the -1 path.
                int ret = ((SqlDataAdapter)DataAdapter).Update(changes);
                dataTable.AcceptChanges();

                return ret;

            }
            catch (Exception e)
            {
                err = string.Format("(011) " + LocRM.GetString("table.error") + "\r\n- {0}\r\n- {1}", e.Message, e.InnerException);
                System.Windows.Forms.MessageBox.Show(err, LocRM.GetString("attention"),
                                                     MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }
        }


        /// <summary>
        /// Adds one typed parameter per entry, in list order. A null or DBNull value becomes a
        /// typed SQL null for SmallInt, Int, Decimal, Money and Bit, and DBNull for other types.
        /// </summary>
        public void SetParameters(SqlCommand comm, List<KWParameter> param)
        {
            for (int i = 0; i < param.Count; i++)
            {
                if (param[i].Value != System.DBNull.Value && param[i].Value != null)
                    comm.Parameters.Add(param[i].ParameterName, param[i].SqlDbType).Value = param[i].Value;
                else
                    switch (param[i].SqlDbType)
                    {
                        case SqlDbType.SmallInt:
                            comm.Parameters.Add(param[i].ParameterName, param[i].SqlDbType).Value = System.Data.SqlTypes.SqlInt16.Null;
                            break;
                        case SqlDbType.Int:
                            comm.Parameters.Add(param[i].ParameterName, param[i].SqlDbType).Value = System.Data.SqlTypes.SqlInt32.Null;
                            break;
                        case SqlDbType.Decimal:
                            comm.Parameters.Add(param[i].ParameterName, param[i].SqlDbType).Value = System.Data.SqlTypes.SqlDecimal.Null;
                            break;
                        case SqlDbType.Money:
                            comm.Parameters.Add(param[i].ParameterName, param[i].SqlDbType).Value = System.Data.SqlTypes.SqlDecimal.Null;
                            break;
                        case SqlDbType.NVarChar:
                            // A missing NVarChar value is sent as an empty string, not as NULL, so
                            // a null name is stored as "".
                            comm.Parameters.Add(param[i].ParameterName, param[i].SqlDbType).Value = "";
                            break;
                        case SqlDbType.Bit:
                            comm.Parameters.Add(param[i].ParameterName, param[i].SqlDbType).Value = System.Data.SqlTypes.SqlBoolean.Null;
                            break;
                        default:
                            comm.Parameters.Add(param[i].ParameterName, param[i].SqlDbType).Value = System.DBNull.Value;
                            break;
                    }
            }
        }


        /// <summary>
        /// Silent variant: any exception, including one from the connection check, gives false with
        /// no dialog, no retry and no change to err.
        /// </summary>
        public override bool ExecuteNonQueryTry(Command command)
        {
            try
            {
                CheckConn(true);

                SqlCommand comm = new SqlCommand(ImportCommText(command.CommText), conn);
                SetParameters(comm, command.KWParameterCollection);
                comm.ExecuteNonQuery();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Retries until the command succeeds or the user aborts. Each pass checks the connection,
        /// builds a new SqlCommand from the rewritten text and the parameters, and runs it. On
        /// success after earlier failures, the error form is disposed before the affected-row count
        /// is returned.
        /// </summary>
        public override int ExecuteNonQuery(Command command)
        {
            ErrorForm komunikat = null;
            while (true)
            {
                try
                {
                    CheckConn(true);

                    SqlCommand comm = new SqlCommand(ImportCommText(command.CommText), conn);
                    SetParameters(comm, command.KWParameterCollection);
                    int ret = comm.ExecuteNonQuery();

                    if (komunikat != null) komunikat.Dispose();
                    return ret;
                }
                catch (Exception e)
                {
                    // The form is created once per call and reused on later failures, so it keeps
                    // showing the first error's text.
                    if (komunikat == null)
                        komunikat = new ErrorForm(CAbstractDataBase.T("execute.error"), command.CommText, e.ToString(), command);

                    if (!komunikat.Visible) komunikat.Show();
                    komunikat.Wait();

                    // Any result other than Abort falls through, and the while loop runs the
                    // command again. Abort fires AbortApplication and rethrows the original
                    // exception to the caller.
                    if (komunikat.DialogResult == DialogResult.Abort)
                    {
                        AbortApplication();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Same retry loop as ExecuteNonQuery; returns the first column of the first row, as
        /// SqlCommand.ExecuteScalar does.
        /// </summary>
        public override object ExecuteScalar(Command command)
        {
            ErrorForm komunikat = null;
            while (true)
            {
                try
                {
                    CheckConn(true);

                    SqlCommand comm = new SqlCommand(ImportCommText(command.CommText), conn);
                    SetParameters(comm, command.KWParameterCollection);

                    object ret = comm.ExecuteScalar();

                    if (komunikat != null) komunikat.Dispose();
                    return ret;
                }
                catch (Exception e)
                {
                    if (komunikat == null)
                        komunikat = new ErrorForm(CAbstractDataBase.T("execute.error"), command.CommText, e.ToString(), command);

                    if (!komunikat.Visible) komunikat.Show();
                    komunikat.Wait();

                    if (komunikat.DialogResult == DialogResult.Abort)
                    {
                        AbortApplication();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the result through a data reader into a new DataTable, with the same retry and
        /// abort handling as ExecuteNonQuery.
        /// </summary>
        public override DataTable ExecuteDataTable(Command command)
        {
            ErrorForm komunikat = null;
            while (true)
            {
                try
                {
                    CheckConn(true);

                    SqlCommand comm = new SqlCommand(ImportCommText(command.CommText), conn);
                    SetParameters(comm, command.KWParameterCollection);
                    DataTable dTable = new DataTable();

                    // The reader is closed before returning, also when loading fails, because the
                    // shared connection can have only one open reader.
                    SqlDataReader rea = comm.ExecuteReader();
                    try { dTable.Load(rea); }
                    finally { rea.Close(); }

                    if (komunikat != null) komunikat.Dispose();
                    return dTable;
                }
                catch (Exception e)
                {
                    if (komunikat == null)
                        komunikat = new ErrorForm(CAbstractDataBase.T("execute.error"), command.CommText, e.ToString(), command);

                    if (!komunikat.Visible) komunikat.Show();
                    komunikat.Wait();

                    if (komunikat.DialogResult == DialogResult.Abort)
                    {
                        AbortApplication();
                        throw;
                    }
                }
            }
        }
        /// <summary>
        /// Fills a DataSet through an adapter and returns its first table. A command that produces
        /// no result set leaves the DataSet with no tables, so Tables[0] throws and the error goes
        /// through the same dialog and retry path.
        /// </summary>
        public override DataTable ExecuteDataTable2(Command command)
        {
            ErrorForm komunikat = null;
            while (true)
            {
                try
                {
                    CheckConn(true);

                    SqlCommand comm = new SqlCommand(ImportCommText(command.CommText), conn);
                    SetParameters(comm, command.KWParameterCollection);
                    DataSet dTa = new DataSet();

                    SqlDataAdapter adap = new SqlDataAdapter(comm);
                    adap.Fill(dTa);

                    if (komunikat != null) komunikat.Dispose();
                    return dTa.Tables[0];
                }
                catch (Exception e)
                {
                    if (komunikat == null)
                        komunikat = new ErrorForm(CAbstractDataBase.T("execute.error"), command.CommText, e.ToString(), command);

                    if (!komunikat.Visible) komunikat.Show();
                    komunikat.Wait();

                    if (komunikat.DialogResult == DialogResult.Abort)
                    {
                        AbortApplication();
                        throw;
                    }
                }
            }
        }




        /// <summary>
        /// Needs conn to be non-null, so a Connect overload or GetSchema must have run first. A
        /// connection that is not Open gives false, which makes CheckConn reconnect. An open
        /// connection gives true without contacting the server. Only when more than 30 s have
        /// passed since lastPing does it reset lastPing and return false if ConnectionTimeout is
        /// 1000 or more; with the SqlClient default of 15 it stays true.
        /// </summary>
        public override bool Ping()
        {
            if (conn.State != ConnectionState.Open) return false;

            ts = DateTime.Now - lastPing;
            if (ts > new TimeSpan(0, 0, sekPing))
            {
                lastPing = DateTime.Now;
                int i = conn.ConnectionTimeout;
                if (i < 1000)
                    return true;
                else
                    return false;
            }
            return true;
        }


        /// <summary>
        /// Runs the statements in order on one command inside a single transaction and commits only
        /// after all of them succeed. On any failure it rolls back, shows the error form, and then
        /// either returns false on Abort or starts the whole list again from the first statement in
        /// a new transaction.
        /// </summary>
        public override bool Transaction(List<string> sql)
        {
            ErrorForm komunikat = null;
            while (true)
            {
                this.CheckConn(true);
                SqlCommand sqlCommand = this.conn.CreateCommand();
                SqlTransaction sqlTransaction = this.conn.BeginTransaction();
                sqlCommand.Connection = this.conn;
                sqlCommand.Transaction = sqlTransaction;
                string ent = "";
                try
                {
                    int lastid = 0;
                    foreach (string s in sql)
                    {
                        ent = s;
                        // The marker "SET @lastid" is not sent to the server as written. It runs
                        // SELECT @@identity and keeps the value for later statements. For example,
                        // with ["INSERT INTO a ...", "SET @lastid", "INSERT INTO b (aid) VALUES
                        // (@lastid)"], the second insert receives the identity produced by the
                        // first.
                        if (s == "SET @lastid")
                        {
                            sqlCommand.CommandText = "SELECT @@identity";
                            lastid = Convert.ToInt32(sqlCommand.ExecuteScalar());
                        }
                        else
                        {
                            sqlCommand.CommandText = s;
                            sqlCommand.Parameters.Clear();
                            // Parameters are cleared for every statement, so @lastid is bound only
                            // where its text appears. A statement that uses it before any marker
                            // receives 0.
                            if (s.IndexOf("@lastid") >= 0)
                                sqlCommand.Parameters.Add("@lastid", System.Data.SqlDbType.Int).Value = lastid;
                            sqlCommand.ExecuteNonQuery();
                        }
                    }
                    sqlTransaction.Commit();
                    if (komunikat != null) komunikat.Dispose();
                    return true;
                }
                catch (Exception ex)
                {
                    // Errors from Rollback are ignored, so the original exception is the one that
                    // gets reported.
                    try
                    {
                        sqlTransaction.Rollback();
                    }
                    catch
                    {
                    }
                    if (komunikat == null)
                    {
                        komunikat = new ErrorForm(T("execute.error"), "Trans: " + ent, ex.ToString(),
                                                       new Command(ent));
                    }
                    if (!komunikat.Visible)
                    {
                        // This overload opens the form with ShowDialog, while the Command
                        // overloads of the query methods use Show.
                        komunikat.ShowDialog();
                    }
                    komunikat.Wait();
                    // Abort returns false instead of rethrowing. Any other result reruns the whole
                    // list.
                    if (komunikat.DialogResult == DialogResult.Abort)
                    {
                        AbortApplication();
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// Same marker handling, rollback and retry loop as the string overload, but each Command
        /// also supplies its own parameters. On failure, the failing command is passed to the error
        /// form.
        /// </summary>
        public override bool Transaction(List<Command> commands)
        {
            ErrorForm komunikat = null;
            while (true)
            {
                this.CheckConn(true);
                SqlCommand sqlCommand = this.conn.CreateCommand();

                SqlTransaction sqlTransaction = this.conn.BeginTransaction();
                sqlCommand.Connection = this.conn;
                sqlCommand.Transaction = sqlTransaction;
                Command currentCommand = null;
                string ent = "";
                try
                {
                    int lastid = 0;
                    foreach (Command current in commands)
                    {
                        currentCommand = current;
                        ent = current.CommText;
                        if (ent == "SET @lastid")
                        {
                            sqlCommand.CommandText = "SELECT @@identity";
                            lastid = Convert.ToInt32(sqlCommand.ExecuteScalar());
                        }
                        else
                        {
                            sqlCommand.CommandText = ent;
                            sqlCommand.Parameters.Clear();
                            if (ent.IndexOf("@lastid") >= 0)
                                sqlCommand.Parameters.Add("@lastid", System.Data.SqlDbType.Int).Value=lastid;
                            // The command's own parameters are added after the @lastid parameter,
                            // on the same cleared collection.
                            SetParameters(sqlCommand, current.KWParameterCollection);
                            sqlCommand.ExecuteNonQuery();
                        }
                    }
                    sqlTransaction.Commit();
                    if (komunikat != null) komunikat.Dispose();
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        sqlTransaction.Rollback();
                    }
                    catch
                    {
                    }
                    if (komunikat == null)
                    {
                        komunikat = new ErrorForm(T("execute.error"), "Trans: " + ent, ex.ToString(), currentCommand);
                    }
                    if (!komunikat.Visible)
                    {
                        komunikat.ShowDialog();
                    }
                    komunikat.Wait();
                    if (komunikat.DialogResult == DialogResult.Abort)
                    {
                        AbortApplication();
                        return false;
                    }
                }
            }
        }


        /// <summary>
        /// An empty name opens a save dialog with a timestamped default of the form
        /// IxvaTo_yyyy_MM_dd_HHmmss.bak. Cancel leaves the name empty, and the method returns
        /// false.
        /// </summary>
        public override bool Export(string FileName)
        {
            // The file dialog opens only for an empty name; a name passed in is used as it is.
            if (FileName == "")
            {
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                dialog.FileName = "IxvaTo_" + DateTime.Now.ToString("yyyy_MM_dd_HHmmss") + ".bak";
                dialog.Filter = LocRM.GetString("saveFileDialog.Filter") + "Pro (*.bak)|*.bak";
                if (dialog.ShowDialog() == DialogResult.OK)
                    FileName = dialog.FileName;
            }
            if (FileName == "") return false;

            try
            {
                // The database name is escaped for square brackets and both string values for
                // single quotes, and a null database name becomes empty. For example, the file
                // "C:\x'y.bak" is written as N'C:\x''y.bak'.
                string commText = string.Format(
                    @"BACKUP DATABASE [{0}] TO DISK = N'{1}' WITH NOFORMAT, NOINIT, NAME = N'{2} Database Backup', SKIP, NOREWIND, NOUNLOAD, STATS = 10",
                    (dataBase ?? "").Replace("]", "]]"), (FileName ?? "").Replace("'", "''"), (dataBase ?? "").Replace("'", "''"));
                Command command = new Command(commText);
                // ExecuteNonQuery handles its own retries and rethrows only after the user chooses
                // Abort in its error form. That rethrown exception reaches the catch below, which
                // reports it and returns false.
                this.ExecuteNonQuery(command);
            }
            catch (Exception ex)
            {
                MessageBox.Show(LocRM.GetString("backup.error") + "\r\n\r\n" + ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Restores the stored database from a .bak file over a separate server-level connection
        /// built from the stored host, user and password. These fields are set only by the
        /// five-argument Connect.
        /// </summary>
        public override bool Import(string FileName)
        {
            if (FileName == "")
            {
                OpenFileDialog dialog = new OpenFileDialog();
                dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                dialog.Filter = LocRM.GetString("saveFileDialog.Filter") + "Pro (*.bak)|*.bak";
                if (dialog.ShowDialog() == DialogResult.OK)
                    FileName = dialog.FileName;
            }
            if (FileName == "") return false;


            // The connection string has no Database key, so the restore does not run from inside
            // the database it replaces.
            string connString = "";
            this.Disconnect();
            if (users != "")
                connString = "Data Source=" + host + "; User ID=" + users + "; Password=" + passwd + ";";
            else
                connString = "Data Source=" + host + "; Integrated Security=True;User Instance=True;";

            // Keeps the host so it can be put back after the restore, whether it fails or not.
            string ipHotel = host;

            try
            {
                // The host field is cleared while the restore runs.
                host = "";
                conn = new SqlConnection(connString);
                string commText = string.Format("RESTORE DATABASE [{0}] FROM DISK = '{1}' WITH REPLACE",
                                                (dataBase ?? "").Replace("]", "]]"),
                                                (FileName ?? "").Replace("'", "''"));
                comm = new SqlCommand(commText, conn);
                // The connection opens only after the command is built, so a failure to connect
                // and a failure to restore both reach the catch, which reports the error and
                // returns false.
                conn.Open();
                comm.ExecuteNonQuery();
                // The new connection is left closed, and the next CheckConn reconnects with the
                // unchanged connStr.
                Disconnect();
                host = ipHotel;
            }
            catch (Exception ex)
            {
                MessageBox.Show(LocRM.GetString("backup.error") + "\r\n\r\n" + ex.Message);
                host = ipHotel;
                return false;
            }

            return true;
        }


    }


}
