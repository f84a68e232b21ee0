/*
 * Implements the CAbstractDataBase operations over a SQL Server Compact (.sdf) file database:
 * opening and closing the connection, filling and saving DataTables through an adapter, running
 * parameterised commands, and running statement lists inside one transaction. Every Connect
 * overload that opens a connection leaves its connection string in connStr, so the parameterless
 * Connect can reopen later, as Export does after copying the file. Commands built from a Command
 * get their KWParameters through SetParameters, which turns null values into typed SQL nulls. Most
 * errors are kept in err and shown in a message box. The Transaction methods instead roll back and
 * show an ErrorForm, repeating until a run commits or the user aborts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Resources;
using System.Text;

namespace LORBEVIO
{
    public class CMsCeSQL : CAbstractDataBase
    {
        /// <summary>
        /// Connection string from the last Connect(string) or Connect(host, user, pass, baza, ssl)
        /// call; the parameterless Connect reopens with it, so one of those must have run first.
        /// </summary>
        private string connStr;
        private SqlCeConnection conn;
        private SqlCeCommand comm;
        /// <summary>
        /// Adapter and command builder from the most recent FillDataTable; the builder derives the
        /// insert, update and delete commands that the adapter uses when it is handed back to
        /// UpdateDataTable.
        /// </summary>
        private SqlCeDataAdapter da;
        private SqlCeCommandBuilder cb;

        /// <summary>
        /// Ping state: lastPing is when Ping last ran its periodic check, sekPing the number of
        /// seconds between checks, and ts the elapsed time computed on each call.
        /// </summary>
        DateTime lastPing = DateTime.Now;
        int sekPing = 30;
        TimeSpan ts;

        /// <summary>
        /// Looks up localised message texts by key for the error messages and dialogs.
        /// </summary>
        private static ResourceManager LocRM = new ResourceManager("LORBEVIO.Resource", typeof(CMsCeSQL).Assembly);

        public CMsCeSQL()
        {
            // Stores this instance in the base class's typBazy field.
            typBazy = this;
        }

        /// <summary>
        /// The finalizer closes the connection; Disconnect swallows errors, so this can't throw
        /// during finalization.
        /// </summary>
        ~CMsCeSQL()
        {
            Disconnect();
        }
        public override string ToString()
        {
            return "CMsCeSQL";
        }

        public override bool Connect(string connectString)
        {
            connStr = connectString;
            // Any earlier connection is closed first, so reconnecting doesn't leave the old one
            // open.
            Disconnect();
            try
            {
                conn = new SqlCeConnection(connStr);
                comm = new SqlCeCommand("", conn);
                conn.Open();
                err = "";
                return true;
            }
            catch (Exception ex)
            {
                // On failure the message and inner exception go into err and false is returned;
                // success clears err.
                err = String.Format(LocRM.GetString("connect.error") + ":\r\n- {0}\r\n- {1}",
                    ex.Message, ex.InnerException);
                return false;
            }
        }
        public override bool Connect(string host, string user, string pass, string baza, bool ssl)
        {
            this.host = host;
            this.users = user;
            this.passwd = pass;
            this.dataBase = baza;
            // Only the local host variable changes here, while the field keeps the caller's value.
            // For example host "" and baza "db" give Data Source=|DataDirectory|\db.sdf.
            if (host == "") host = "|DataDirectory|";
            // The Password clause is added only when a password was given.
            if (passwd == "")
                connStr = "Data Source=" + host + @"\" + baza + ".sdf";
            else
                connStr = "Data Source=" + host + @"\" + baza + ".sdf;Password=" + passwd;
            Disconnect();
            try
            {
                conn = new SqlCeConnection(connStr);
                comm = new SqlCeCommand("", conn);
                conn.Open();
                err = "";
                return true;
            }
            catch (Exception ex)
            {
                err = String.Format(LocRM.GetString("connect.error") + ":\r\n- {0}\r\n- {1}",
                    ex.Message, ex.InnerException);
                return false;
            }
        }
        /// <summary>
        /// A host, user and password without a database name can't form an .sdf path here, so this
        /// overload always returns false.
        /// </summary>
        public override bool Connect(string host, string user, string pass)
        {
            return false;
        }
        /// <summary>
        /// Reopens with the stored connStr.
        /// </summary>
        public override bool Connect()
        {
            Disconnect();
            try
            {
                conn = new SqlCeConnection(connStr);
                comm = new SqlCeCommand("", conn);
                conn.Open();
                err = "";
                return true;
            }
            catch (Exception ex)
            {
                err = String.Format(LocRM.GetString("connect.error") + ":\r\n- {0}\r\n- {1}",
                    ex.Message, ex.InnerException);
                return false;
            }
        }
        public override void Disconnect()
        {
            // Errors from Close are ignored, so Disconnect can run before every connect and from
            // the finalizer without throwing.
            try { if(conn != null) conn.Close(); }
            catch { }
        }
        public override System.Data.DataTable GetSchema(string host, string user, string pass)
        {
            return null;
        }
        /// <summary>
        /// Fills dataTable with the query's rows and returns the adapter as an object. The caller
        /// passes it back to UpdateDataTable to save edits. On error it shows a message box and
        /// returns null.
        /// </summary>
        public override object FillDataTable(string sqlComm, DataTable dataTable)
        {
            CheckConn(true);
            try
            {
                da = new SqlCeDataAdapter(sqlComm, conn);
                cb = new SqlCeCommandBuilder(da);
                da.Fill(dataTable);
                return da;
            }
            catch (Exception ex)
            {
                err = String.Format("(011) " + LocRM.GetString("table.error") + "\r\n- {0}\r\n- {1}",
                    ex.Message, ex.InnerException);
                System.Windows.Forms.MessageBox.Show(err, LocRM.GetString("attention"), 
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return null;
            }
        }
        public override int UpdateDataTable(DataTable dataTable, object DataAdapter)
        {
            CheckConn(true);
            try
            {
                // Only the changed rows are sent; with no changes it returns 0 without using the
                // adapter.
                DataTable changes = dataTable.GetChanges();
                if (changes == null)
                {
                    return 0;
                }
                int rowsReturned = ((SqlCeDataAdapter)DataAdapter).Update(changes);
                // After a successful update the rows are marked unchanged, so the same edits
                // aren't sent again. After an error -1 is returned instead.
                dataTable.AcceptChanges();
                return rowsReturned;
            }
            catch (Exception ex)
            {
                err = String.Format("(011) " + LocRM.GetString("table.error") + "\r\n- {0}\r\n- {1}",
                    ex.Message, ex.InnerException);
                System.Windows.Forms.MessageBox.Show(err, LocRM.GetString("attention"), 
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return -1;
            }
        }
        /// <summary>
        /// Returns false when the connection isn't open. Otherwise the check below runs at most
        /// once every sekPing seconds and depends on ConnectionTimeout being under 1000; between
        /// checks it returns true.
        /// </summary>
        public override bool Ping()
        {
            if (conn.State != ConnectionState.Open) return false;
            ts = DateTime.Now - lastPing;
            if (ts > new TimeSpan(0, 0, sekPing))
            {
                lastPing = DateTime.Now;
                int i = conn.ConnectionTimeout;

                if (i < 1000) return true;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Adds each KWParameter to comm in list order with its declared type. A null or DBNull
        /// value becomes a typed null for that type, e.g. Int gets SqlInt32.Null. Types not listed
        /// get DBNull.Value.
        /// </summary>
        public void SetParameters(SqlCeCommand comm, List<KWParameter> param)
        {
            for (int i = 0; i < param.Count; i++)
            {
                if (param[i].Value != DBNull.Value && param[i].Value != null)
                    comm.Parameters.Add(param[i].ParameterName, param[i].SqlDbType).Value = param[i].Value;
                else
                {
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
                        // Money is given a SqlDecimal null as well.
                        case SqlDbType.Money:
                            comm.Parameters.Add(param[i].ParameterName, param[i].SqlDbType).Value = System.Data.SqlTypes.SqlDecimal.Null;
                            break;
                        case SqlDbType.NVarChar:
                            // A missing NVarChar value is stored as an empty string, not as NULL.
                            comm.Parameters.Add(param[i].ParameterName, param[i].SqlDbType).Value = "";
                            break;
                        case SqlDbType.Bit:
                            comm.Parameters.Add(param[i].ParameterName, param[i].SqlDbType).Value = System.Data.SqlTypes.SqlBoolean.Null;
                            break;
                        default:
                            comm.Parameters.Add(param[i].ParameterName, param[i].SqlDbType).Value = DBNull.Value;
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Like ExecuteNonQuery, but any exception, including one from parameter setup, yields
        /// false instead of propagating.
        /// </summary>
        public override bool ExecuteNonQueryTry(Command command)
        {
            try
            {
                SqlCeCommand sqlcomm = new SqlCeCommand(command.CommText, conn);
                SetParameters(sqlcomm, command.KWParameterCollection);
                sqlcomm.ExecuteNonQuery();
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Parameter setup is outside the try, so its errors propagate at once. A failed execution
        /// runs once more on the same command, and an exception from that second run reaches the
        /// caller.
        /// </summary>
        public override int ExecuteNonQuery(Command command)
        {
            SqlCeCommand sqlcomm = new SqlCeCommand(command.CommText, conn);
            SetParameters(sqlcomm, command.KWParameterCollection);
            try
            {
                int s = sqlcomm.ExecuteNonQuery();
                return s;
            }
            catch
            {
                int s = sqlcomm.ExecuteNonQuery();
                return s;
            }
        }
        /// <summary>
        /// Exceptions propagate to the caller; the result is the first column of the first row.
        /// </summary>
        public override object ExecuteScalar(Command command)
        {
            SqlCeCommand sqlcomm = new SqlCeCommand(command.CommText, conn);
            SetParameters(sqlcomm, command.KWParameterCollection);
            CheckConn(true);
            return sqlcomm.ExecuteScalar();
        }
        /// <summary>
        /// Reads the result through a data reader into a new DataTable. On error err holds the
        /// message and the SQL text, a message box is shown, and the empty or partly loaded table
        /// is still returned. Callers check err to tell a failure from an empty result.
        /// </summary>
        public override System.Data.DataTable ExecuteDataTable(Command command)
        {
            CheckConn(true);
            SqlCeCommand sqlcomm = new SqlCeCommand(command.CommText, conn);
            SetParameters(sqlcomm, command.KWParameterCollection);
            System.Data.DataTable dt = new System.Data.DataTable();
            
            try
            {
                SqlCeDataReader reader = sqlcomm.ExecuteReader();
                 // The reader is closed even when Load throws.
                 try { dt.Load(reader); }
                 finally { reader.Close(); }
                err = "";
            }
            catch (Exception ex)
            {
                err = String.Format("(010) " + LocRM.GetString("table.error") + "\r\n- {0}\r\n- {1} \r\n {2}",
                    ex.Message, ex.InnerException, command.CommText);
                System.Windows.Forms.MessageBox.Show(err, LocRM.GetString("attention"), 
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            
               
            return dt;
        }
        /// <summary>
        /// Fills a DataSet through an adapter and returns its first table; unlike ExecuteDataTable
        /// it returns null on error.
        /// </summary>
        public override System.Data.DataTable ExecuteDataTable2(Command command)
        {
            CheckConn(true);
            SqlCeCommand sqlcomm = new SqlCeCommand(command.CommText, conn);
            SetParameters(sqlcomm, command.KWParameterCollection);
            DataSet ds = new DataSet();
            try
            {

                SqlCeDataAdapter mySqlDataAdapter = new SqlCeDataAdapter(sqlcomm);
                mySqlDataAdapter.Fill(ds);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                err = String.Format("(011) " + LocRM.GetString("table.error") + "\r\n- {0}\r\n- {1}\r\n- {2}",
                    ex.Message, ex.InnerException, command.CommText);
                System.Windows.Forms.MessageBox.Show(err, LocRM.GetString("attention"), 
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>
        /// Runs the statements in order in one transaction. After a failure it rolls back and runs
        /// the whole list again, until a run commits (true) or the user picks Abort in the
        /// ErrorForm (AbortApplication is invoked and false is returned).
        /// </summary>
        public override bool Transaction(List<string> sql)
        {
            ErrorForm ef = null;
            // Each pass makes a fresh command and transaction, so a retry starts again from the
            // first statement.
            while (true)
            {
                CheckConn(true);
                SqlCeCommand myCommand = conn.CreateCommand();
                SqlCeTransaction myTrans = conn.BeginTransaction();
                myCommand.Connection = conn;
                myCommand.Transaction = myTrans;
                string s = "";
                try
                {
                    int lastid = 0;
                    foreach (string cs in sql)
                    {
                        // s keeps the current statement so the error form can show which one
                        // failed.
                        s = cs;
                        // The marker SET @lastid is not sent to the database. It reads @@identity,
                        // the last identity inserted on this connection, into lastid for later
                        // statements that name @lastid. E.g. INSERT A; SET @lastid; INSERT B using
                        // @lastid gives B the new key of A.
                        if (cs == "SET @lastid")
                        {
                            myCommand.CommandText = "SELECT @@identity";
                            lastid = Convert.ToInt32(myCommand.ExecuteScalar());
                        }
                        else
                        {
                            myCommand.CommandText = cs;
                            // Parameters are cleared on every statement, so that each one carries
                            // only its own @lastid.
                            myCommand.Parameters.Clear();
                            if (cs.IndexOf("@lastid") >= 0)
                                myCommand.Parameters.Add("@lastid", SqlDbType.Int).Value = lastid;
                            myCommand.ExecuteNonQuery();
                        }
                    }
                    myTrans.Commit();
                    if (ef != null) ef.Dispose();
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        // A failing rollback is ignored so that the error form still appears.
                        myTrans.Rollback();
                    }
                    catch { }
                    // The ErrorForm is made once per call and reused on every retry; it is
                    // disposed only after a successful commit.
                    if (ef == null)
                        ef = new ErrorForm(LocRM.GetString("execute.error"), "Trans: " + s, ex.ToString(), new Command(s));
                    if (!ef.Visible)
                        ef.ShowDialog();
                    // Blocks until the user answers; any answer other than Abort loops back and
                    // runs the whole list again.
                    ef.Wait();
                    if (ef.DialogResult == System.Windows.Forms.DialogResult.Abort)
                    {
                        AbortApplication.Invoke();
                        return false;
                    }
                }
            }
        }
        public override bool Transaction(List<Command> commands)
        {
            ErrorForm ef = null;
            while (true)
            {
                CheckConn(true);
                SqlCeCommand myCommand = conn.CreateCommand();
                SqlCeTransaction myTrans = conn.BeginTransaction();
                myCommand.Connection = conn;
                myCommand.Transaction = myTrans;
                Command com = null;
                string s = "";
                try
                {
                    int lastid = 0;
                    foreach (Command command in commands)
                    {
                        com = command;
                        s = command.CommText;
                        if (s == "SET @lastid")
                        {
                            myCommand.CommandText = "SELECT @@identity";
                            lastid = Convert.ToInt32(myCommand.ExecuteScalar());
                        }
                        else
                        {
                            myCommand.CommandText = s;
                            myCommand.Parameters.Clear();
                            if (s.IndexOf("@lastid") >= 0)
                                myCommand.Parameters.Add("@lastid", SqlDbType.Int).Value = lastid;
                            // The command's own parameters are added after @lastid.
                            SetParameters(myCommand, command.KWParameterCollection);
                            myCommand.ExecuteNonQuery();
                        }
                    }
                    myTrans.Commit();
                    if (ef != null) ef.Dispose();
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        myTrans.Rollback();
                    }
                    catch { }
                    if (ef == null)
                        ef = new ErrorForm(LocRM.GetString("execute.error"), "Trans: " + s, ex.ToString(), com);
                    if (!ef.Visible)
                        ef.ShowDialog();
                    ef.Wait();
                    if (ef.DialogResult == System.Windows.Forms.DialogResult.Abort)
                    {
                        AbortApplication.Invoke();
                        return false;
                    }
                }
            }
        }
        /// <summary>
        /// Copies the database file from the application's startup folder to FileName. When
        /// FileName is empty a save dialog asks for it, and cancelling returns false. The database
        /// name falls back to a built-in default when DataBase is empty.
        /// </summary>
        public override bool Export(string FileName)
        {
            string baza = "KWHotel";
            if (DataBase != "") baza = DataBase;
            if (FileName == "")
            {
                System.Windows.Forms.SaveFileDialog saveFD = new System.Windows.Forms.SaveFileDialog();
                saveFD.InitialDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                // The suggested name is the database name, the current date and the time, e.g.
                // <name>_<year>_<month>_<day>_<hhmmss>.sdf.
                saveFD.FileName = baza + "_" + DateTime.Now.ToString("yyyy_MM_dd_HHmmss") + ".sdf";
                saveFD.Filter = LocRM.GetString("saveFileDialog.Filter") + " (*.sdf)|*.sdf";
                if (saveFD.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    FileName = saveFD.FileName;
            }
            if (FileName == "") return false;
            try
            {
                string baza1 = System.Windows.Forms.Application.StartupPath + @"\" + baza + ".sdf";
                try
                {
                    // An existing target is deleted first, because File.Copy without overwrite
                    // throws when the file exists; a failed delete is ignored and then shows up as
                    // a copy error.
                    File.Delete(FileName);
                }
                catch
                { }
                // The connection is closed for the copy and reopened with connStr afterwards.
                Disconnect();
                File.Copy(baza1, FileName);
                Connect();
                return true;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(LocRM.GetString("backup.error") + "\r\n\r\n" + ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Replaces the database file in the startup folder with the chosen file, asking through an
        /// open dialog when FileName is empty; cancelling returns false.
        /// </summary>
        public override bool Import(string FileName)
        {
            string baza = "KWHotel";
            if (DataBase != "") baza = DataBase;
            if (FileName == "")
            {
                System.Windows.Forms.OpenFileDialog openFD = new System.Windows.Forms.OpenFileDialog();
                openFD.InitialDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                openFD.Filter = LocRM.GetString("saveFileDialog.Filter") + " (*.sdf)|*.sdf";
                if (openFD.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    FileName = openFD.FileName;
            }
            if (FileName == "") return false;
            try
            {
                string baza1 = System.Windows.Forms.Application.StartupPath + @"\" + baza + ".sdf";
                // Closed first so the database file isn't held open while it is overwritten.
                Disconnect();
                // The copy overwrites the database file, so a file that can't be copied leaves
                // the database as it was.
                File.Copy(FileName, baza1, true);
                return true;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(LocRM.GetString("backup.error") + "\r\n\r\n" + ex.Message);
                return false;
            }
        }
    }
}
