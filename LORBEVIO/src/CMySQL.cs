/*
 * Runs the program's database operations against a MySQL server, so callers can send SQL Server
 * style commands and have them work on MySQL. A Connect overload opens one shared connection, and
 * its connection string is kept so the parameterless Connect can reopen it. Every query method
 * rewrites the command text with ImportCommText and maps parameter types with SetParameters before
 * it runs. Most operations are wrapped in Czekaj and a finally that clears bCzek, which spaces out
 * overlapping calls. The execute and transaction methods keep retrying through an error form until
 * the command succeeds or the user aborts. Backup and restore run the mysqldump and mysql
 * command-line tools.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Data;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using MySql.Data;
using MySql.Data.MySqlClient;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
using System.Resources;
using System.Reflection;

namespace LORBEVIO
{
    /// <summary>
    /// Works on one MySqlConnection held in conn, which every query method shares once a Connect
    /// overload has opened it.
    /// </summary>
    public class CMySQL:CAbstractDataBase
    {
        /// <summary>
        /// Looks up localized message texts, such as the connect.error and table.error messages,
        /// from the assembly that holds CMsCeSQL.
        /// </summary>
        static ResourceManager LocRM = new
        ResourceManager("LORBEVIO.Resource", typeof(CMsCeSQL).Assembly);

        /// <summary>
        /// Last connection string built or passed in; the parameterless Connect reopens the
        /// connection with it.
        /// </summary>
        private string connStr = null;
        private MySqlConnection conn = null;
        private MySqlCommand comm = null;

        /// <summary>
        /// Busy flag used by Czekaj. It is set when an operation starts, and each operation's
        /// finally clears it.
        /// </summary>
        bool bCzek = false;
        /// <summary>
        /// Time the busy flag was last taken; Czekaj stops waiting once 15 seconds have passed
        /// since then.
        /// </summary>
        DateTime dtCzek = DateTime.Now;

        /// <summary>
        /// Adapter and builder from the latest FillDataTable call; the builder lets the adapter
        /// generate the INSERT, UPDATE and DELETE commands used by UpdateDataTable.
        /// </summary>
        MySqlDataAdapter da = null;
        MySqlCommandBuilder cb = null;

        /// <summary>
        /// Ping uses these to send a real server ping only when more than sekPing seconds have
        /// passed since the last one.
        /// </summary>
        DateTime lastPing = DateTime.Now;
        TimeSpan ts;
        int sekPing = 30;

        public CMySQL() : base()
        {

            // Puts this instance into the base class's typBazy field.
            typBazy = this;
        }

        ~CMySQL()
        {
            
            // Closes the shared connection when the object is collected, so the server session
            // does not outlive this object.
            Disconnect();
        }
        public override string ToString()
        {
            return "CMySQL";
        }
        public override bool Connect(string connectString)
        {
            // Stored before anything else, so a later parameterless Connect reuses this exact
            // string even if opening fails now.
            connStr = connectString;


            // Closes any earlier connection before conn is replaced.
            Disconnect();
            try
            {
                conn = new MySqlConnection(connStr);
                
                comm = new MySqlCommand("", conn);
                comm.Connection.Open();
                err = "";
                return true;
            }
            catch (Exception ex)
            {
                // The error text combines the localized prefix, the exception message and the
                // inner exception, and callers read it from err after false is returned.
                err = String.Format(LocRM.GetString("connect.error") + ":\r\n- {0}\r\n- {1}", ex.Message, ex.InnerException);


                return false;
            }
        }



        public override bool Connect(string host, string user, string pass, string baza, bool ssl)
        {
            // These credentials are kept because Export and Import pass them to the command-line
            // tools.
            this.host = host;
            users = user;
            passwd = pass;
            dataBase = baza;
            Ssl = ssl;
            // SSL is always requested from the server; the ssl flag only decides whether it is
            // required or just preferred.
            string s="Preferred";
            if (ssl)
                s = "Required";
            // pooling=false makes Close end the server session itself rather than return it to a
            // pool.
            connStr = String.Format("server={0}; database={1}; user id={2}; password={3}; pooling=false; charset={4}; SslMode={5};",
               host, baza, user, pass, Encoding, s);


            
            Disconnect();
            try
            {                
                conn = new MySqlConnection(connStr);
                comm = new MySqlCommand("", conn);
                comm.Connection.Open();
                err = "";
                return true;
            }
            catch (Exception ex)
            {
                err = String.Format(LocRM.GetString("connect.error") + ":\r\n- {0}\r\n- {1}", ex.Message, ex.InnerException);


                return false;
            }
        }

        public override bool Connect(string host,string user, string pass)
        {
            // No database is named and connStr is left as it was, so a later parameterless Connect
            // reopens the last stored connection rather than this one.
            string c = String.Format("server={0};user id={1}; password={2}; pooling=false; charset={3};",
                host,user,pass,Encoding);

            Disconnect();
            try
            {

                conn = new MySqlConnection(c);


                comm = new MySqlCommand("", conn);
                comm.Connection.Open();


                err = "";
                return true;
            }
            catch (Exception ex)
            {
                err = String.Format(LocRM.GetString("connect.error") + ":\r\n- {0}\r\n- {1}", ex.Message, ex.InnerException);
                return false;
            }
        }

        /// <summary>
        /// Reopens the connection from the stored connStr, as set by the string or five-argument
        /// Connect overloads.
        /// </summary>
        public override bool Connect()
        {
            Disconnect();
            try
            {

                conn = new MySqlConnection(connStr);
                comm = new MySqlCommand("", conn);
                comm.Connection.Open();


                err = "";
                return true;
            }
            catch (Exception ex)
            {
                err = String.Format(LocRM.GetString("connect.error") + ":\r\n- {0}\r\n- {1}", ex.Message, ex.InnerException);
                return false;
            }
        }

        /// <summary>
        /// Only closes conn; the object stays assigned. Errors from Close are swallowed, so calling
        /// this on a connection that is already closed or broken is harmless.
        /// </summary>
        public override void Disconnect()
        {
            try
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
            catch { }
        }

        /// <summary>
        /// Connects to the mysql system database with the given login, lists the server's databases
        /// with SHOW DATABASES, and closes again. The shared conn is left closed afterwards, so a
        /// Connect call is needed before further queries. Returns null and sets err on failure.
        /// </summary>
        public override DataTable GetSchema(string host, string user, string pass)
        {
            Disconnect();
            string c = String.Format("server={0};user id={1}; password={2}; database=mysql; pooling=false; charset={3};",
                host, user, pass, Encoding); try
            {
                conn = new MySqlConnection(c);


                conn.Open();
                comm = new MySqlCommand("SHOW DATABASES", conn);
                MySqlDataReader r = comm.ExecuteReader();
                DataTable dt = new DataTable();
                dt.Load(r);
                r.Close();

                Disconnect();
                return dt;
            }
            catch (Exception ex)
            {
                err = String.Format(LocRM.GetString("connect.error") + ":\r\n- {0}\r\n- {1}", ex.Message, ex.InnerException);
                Disconnect();
                return null;
            }
        }

        /// <summary>
        /// Polls once a second while another operation holds the busy flag, but for at most 15
        /// seconds after that operation took it; after that it goes ahead anyway. It then takes the
        /// flag itself, and callers must clear it in a finally.
        /// </summary>
        void Czekaj()
        {

            while ((bCzek) && (dtCzek.AddSeconds(15) > DateTime.Now))
                System.Threading.Thread.Sleep(1000);
            dtCzek = DateTime.Now;
            bCzek = true;
        }


        public string ImportCommText(string commText)
        {
            commText = commText.Replace("[", "`");
            commText = commText.Replace("]", "`");
            // Only parameter markers that follow a space, "(" or "=" are turned into "?" markers;
            // an "@" in any other position is kept.
            commText = commText.Replace(" @", " ?");
            commText = commText.Replace("(@", "(?");
            commText = commText.Replace("=@", "=?");
            // The longer "IDENTITY (1,1) primary key" form is replaced first, so its existing
            // primary key clause is not written a second time by the next replacement.
            commText = commText.Replace("IDENTITY (1,1) primary key", "auto_increment primary key");
            commText = commText.Replace("IDENTITY (1,1)", "auto_increment primary key");
            commText = commText.Replace("IDENTITY(1,1)", "auto_increment primary key");
            commText = commText.Replace("nvarchar", "varchar");
            commText = commText.Replace("nchar", "char");
            commText = commText.Replace("N'", "'");
            // "money(" is handled before plain "money", so "money(10,2)" becomes "numeric(10,2)"
            // rather than "numeric(13,4)(10,2)".
            commText = commText.Replace("money(", "numeric(");
            commText = commText.Replace("money", "numeric(13,4)");
            commText = commText.Replace("ALTER COLUMN", "MODIFY COLUMN");
            commText = commText.Replace("ntext", "text");
            // Matches "bit" as a whole word, not inside longer identifiers and words.
            commText = Regex.Replace(commText, @"\bbit\b", "TINYINT(1)");
            // The default clause is removed before GETDATE() is rewritten; otherwise it would
            // survive as DEFAULT (NOW()).
            commText = commText.Replace("DEFAULT (GETDATE())", "");
            commText = commText.Replace("GETDATE()", "NOW()");
            // Matches only a lowercase tinyint followed by a space, so the uppercase TINYINT(1)
            // written for bit columns above is not changed.
            commText = commText.Replace("tinyint ", "tinyint(3) unsigned ");
            commText = commText.Replace("DATEPART(yy,", "year(");
            commText = commText.Replace("DATEPART(mm,", "month(");
            commText = commText.Replace("DATEPART(hh,", "hour(");
            commText = commText.Replace("DATEPART(mi,", "minute(");
            commText = commText.Replace("@@identity", "LAST_INSERT_ID()");
            // The ";" that ends each CREATE TABLE statement gets the InnoDB engine clause; the
            // semicolons of other statements in the same text are left as they are.
            if(commText.IndexOf("CREATE TABLE")>=0)
                commText = Regex.Replace(commText, "(CREATE TABLE[^;]*);", "$1 ENGINE = INNODB;");
            // Example: "CREATE TABLE t (x money);" returns as "CREATE TABLE t (x numeric(13,4))
            // ENGINE = INNODB;".
            return commText;
        }





        /// <summary>
        /// Fills dataTable from sqlComm and returns the adapter as an object, which the caller
        /// passes back to UpdateDataTable to save edits. The text is used as given, without
        /// ImportCommText. On error it shows a message box and returns null.
        /// </summary>
        public override object FillDataTable(string sqlComm, DataTable dataTable)
        {
            Czekaj();
            CheckConn(true);

            try
            {
                da = new MySqlDataAdapter(sqlComm, conn);
                cb = new MySqlCommandBuilder(da);

                da.Fill(dataTable);
                return da;

            }
            catch (Exception ex)
            {
                // The same "(011)" error text and message box are used by UpdateDataTable.
                err = String.Format("(011) " + LocRM.GetString("table.error") + "\r\n- {0}\r\n- {1}", ex.Message, ex.InnerException);
                MessageBox.Show(err, LocRM.GetString("attention"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            finally
            {
                bCzek = false;
            }
        }


        /// <summary>
        /// Sends only the changed rows to the server through the adapter returned by FillDataTable.
        /// Returns the number of rows affected, 0 when nothing changed, and -1 after showing an
        /// error.
        /// </summary>
        public override int UpdateDataTable(DataTable dataTable, object DataAdapter)
        {
            Czekaj();
            CheckConn(true);

            try
            {
                DataTable dt = dataTable.GetChanges();
                if (dt == null)
                    return 0;

                // Only the changes copy goes through Update, so the original table still has its
                // pending row states; AcceptChanges then marks them saved so the next call does
                // not send them again.
                int i = ((MySqlDataAdapter)DataAdapter).Update(dt);
                dataTable.AcceptChanges();
                return i;

            }
            catch (Exception ex)
            {
                err = String.Format("(011) " + LocRM.GetString("table.error") + "\r\n- {0}\r\n- {1}", ex.Message, ex.InnerException);
                MessageBox.Show(err, LocRM.GetString("attention"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }
            finally
            {
                bCzek = false;
            }

        }

        /// <summary>
        /// Adds each KWParameter to comm under its name with every "@" replaced by "?", matching
        /// the rewritten command text. A null value is sent as DBNull.
        /// </summary>
        public void SetParameters(MySqlCommand comm, List<KWParameter> param)
        {
            for (int i = 0; i < param.Count; i++)
            {
                MySqlDbType sqldbtype;
                // All text types are sent as VarChar and both Decimal and Money as Decimal. Any
                // type not listed has its numeric enum value cast directly to MySqlDbType.
                switch (param[i].SqlDbType)
                {
                    case System.Data.SqlDbType.NVarChar:
                    case System.Data.SqlDbType.VarChar:
                    case System.Data.SqlDbType.NChar:
                    case System.Data.SqlDbType.Char:
                    case System.Data.SqlDbType.NText:
                    case System.Data.SqlDbType.Text:
                        sqldbtype = MySqlDbType.VarChar;
                         break;
                    case System.Data.SqlDbType.DateTime:
                        sqldbtype = MySqlDbType.DateTime;
                        break;
                    case System.Data.SqlDbType.TinyInt:
                        sqldbtype = MySqlDbType.UByte;
                        break;
                    case System.Data.SqlDbType.SmallInt:
                        sqldbtype = MySqlDbType.Int16;
                        break;
                    case System.Data.SqlDbType.Int:
                        sqldbtype = MySqlDbType.Int32;
                        break;
                    case System.Data.SqlDbType.BigInt:
                        sqldbtype = MySqlDbType.Int64;
                        break;
                    case System.Data.SqlDbType.Bit:
                        sqldbtype = MySqlDbType.Bit;
                        break;
                    case System.Data.SqlDbType.Decimal:
                    case System.Data.SqlDbType.Money:
                        sqldbtype = MySqlDbType.Decimal;
                        break;
                    case System.Data.SqlDbType.Image:
                    case System.Data.SqlDbType.VarBinary:
                        sqldbtype = MySqlDbType.LongBlob;
                        break;

                    default:
                        sqldbtype =(MySqlDbType)param[i].SqlDbType;
                        break;
                }
                if (param[i].Value != null)
                    comm.Parameters.Add(param[i].ParameterName.Replace("@", "?"), sqldbtype).Value = param[i].Value;
                else
                    comm.Parameters.Add(param[i].ParameterName.Replace("@", "?"), sqldbtype).Value = DBNull.Value;
            }
        }

        /// <summary>
        /// Runs a non-query once and reports success as true or false: any exception is swallowed
        /// and no error form is shown.
        /// </summary>
        public override bool ExecuteNonQueryTry(Command command)
        {
            try
            {
                Czekaj();
                CheckConn(true);

                MySqlCommand comm = new MySqlCommand(ImportCommText(command.CommText), conn);
                SetParameters(comm, command.KWParameterCollection);
                comm.ExecuteNonQuery();
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                bCzek = false;
            }
        }

        /// <summary>
        /// Runs the rewritten command and returns the affected row count. On failure it keeps
        /// retrying the same command until it succeeds or the user picks Abort in the error form.
        /// </summary>
        public override int ExecuteNonQuery(Command command)
        {
            ErrorForm frm = null;
            while (true)
            {
                try
                {
                    Czekaj();
                    CheckConn(true);
                    MySqlCommand comm = new MySqlCommand(ImportCommText(command.CommText), conn);
                    SetParameters(comm, command.KWParameterCollection);
                    
                    int i = comm.ExecuteNonQuery();

                    if (frm != null)
                        frm.Dispose();

                    return i;

                }
                catch (Exception ex)
                {
                    // The form is created once per call and reused on later failed attempts, so
                    // repeated errors do not open new windows.
                    if (frm == null)
                        frm = new ErrorForm(LocRM.GetString("execute.error"), command.CommText, ex.ToString(),command);

                    if (frm.Visible == false)
                        frm.Show();
                    // Blocks until the user answers. Any answer other than Abort goes round the
                    // loop and runs the command again.
                    frm.Wait();
                    if (frm.DialogResult == DialogResult.Abort)
                    {
                        // On Abort the application abort handler runs first, then the original
                        // exception is rethrown to the caller.
                        AbortApplication.Invoke();
                        throw;
                    }
                }
                finally
                {
                    // Cleared on every pass, so the next attempt's Czekaj call does not wait on
                    // this call's own flag.
                    bCzek = false;
                }
            }
        }

        /// <summary>
        /// Same retry loop as ExecuteNonQuery, but returns the first column of the first row.
        /// </summary>
        public override object ExecuteScalar(Command command)
        {
            ErrorForm frm = null;
            while (true)
            {
                try
                {
                    Czekaj();
                    CheckConn(true);
                    MySqlCommand comm = new MySqlCommand(ImportCommText(command.CommText), conn);
                    SetParameters(comm, command.KWParameterCollection);
                    object o = comm.ExecuteScalar();

                    if (frm != null)
                        frm.Dispose();

                    return o;

                }
                catch (Exception ex)
                {
                    if (frm == null)
                        frm = new ErrorForm(LocRM.GetString("execute.error"), command.CommText, ex.ToString(), command);

                    if (frm.Visible == false)
                        frm.Show();
                    frm.Wait();
                    if (frm.DialogResult == DialogResult.Abort)
                    {
                        AbortApplication.Invoke();
                        throw;
                    }

                }
                finally
                {
                    bCzek = false;
                }
            }
        }
        /// <summary>
        /// Same retry loop, reading the whole result into a new DataTable through a data reader.
        /// </summary>
        public override DataTable ExecuteDataTable(Command command)
        {
            ErrorForm frm = null;
            while (true)
            {
                try
                {
                    Czekaj();
                    CheckConn(true);
                    MySqlCommand comm = new MySqlCommand(ImportCommText(command.CommText), conn);
                    SetParameters(comm, command.KWParameterCollection);
                    DataTable dataTable = new DataTable();
                    MySqlDataReader reader = comm.ExecuteReader();
                    // The reader is closed even when Load throws, so the shared connection is free
                    // for the retry or the next command.
                    try { dataTable.Load(reader); }
                    finally { reader.Close(); }

                    if (frm != null)
                        frm.Dispose();

                    return dataTable;

                }
                catch (Exception ex)
                {
                    if (frm == null)
                        frm = new ErrorForm(LocRM.GetString("execute.error"), command.CommText, ex.ToString(), command);

                    if (frm.Visible == false)
                        frm.Show();
                    frm.Wait();
                    if (frm.DialogResult == DialogResult.Abort)
                    {
                        AbortApplication.Invoke();
                        throw;
                    }

                }
                finally
                {
                    bCzek = false;
                }
            }
        }

        /// <summary>
        /// Same retry loop as ExecuteDataTable, but fills through a MySqlDataAdapter and a DataSet
        /// and returns only the first result table.
        /// </summary>
        public override DataTable ExecuteDataTable2(Command command)
        {
            ErrorForm frm = null;
            while (true)
            {
                try
                {
                    Czekaj();
                    CheckConn(true);
                    MySqlCommand comm = new MySqlCommand(ImportCommText(command.CommText), conn);
                    SetParameters(comm, command.KWParameterCollection);
                    DataSet dataSet = new DataSet();
                    MySqlDataAdapter mdda = new MySqlDataAdapter(comm);
                    mdda.Fill(dataSet);

                    // Throws if the command produced no result set. That falls into the retry
                    // dialog like any other error, so the form is disposed only after it.
                    DataTable dataTable = dataSet.Tables[0];
                    if (frm != null)
                        frm.Dispose();

                    return dataTable;

                }
                catch (Exception ex)
                {
                    if (frm == null)
                        frm = new ErrorForm(LocRM.GetString("execute.error"), command.CommText, ex.ToString(), command);

                    if (frm.Visible == false)
                        frm.Show();
                    frm.Wait();
                    if (frm.DialogResult == DialogResult.Abort)
                    {
                        AbortApplication.Invoke();
                        throw;
                    }

                }
                finally
                {
                    bCzek = false;
                }
            }
        }

        /// <summary>
        /// Reports whether the connection is usable while limiting server round trips: if it is
        /// open and the last real ping was 30 seconds or less ago, it returns true at once.
        /// Example: called 10 seconds after a ping, it returns true without asking the server.
        /// </summary>
        public override bool Ping()
        {
            if (conn.State != ConnectionState.Open)
                return false;

            ts = DateTime.Now - lastPing;
            if (ts > new TimeSpan(0, 0, sekPing))
            {
                // The timestamp moves forward before the ping, so a failed ping is not retried
                // until another 30 seconds have passed.
                lastPing = DateTime.Now;
                return conn.Ping();
            }
            else
                return true;
        }

        public override bool Transaction(List<string> sql)
        {
            ErrorForm frm = null;
            while (true)
            {
                // Czekaj and CheckConn are outside the try, so failures there reach the caller
                // directly instead of the retry dialog.
                Czekaj();
                CheckConn(true);
                
                MySqlCommand comm = conn.CreateCommand();
                MySqlTransaction tran = conn.BeginTransaction();
                comm.Connection = conn;
                comm.Transaction = tran;
                string command = "";
                try
                {

                    int id = 0;
                    foreach (string c in sql)
                    {
                        command=c;
                        if (c == "SET @lastid")
                        {
                            comm.CommandText = "SELECT LAST_INSERT_ID()";
                            id = Convert.ToInt32(comm.ExecuteScalar());
                        }
                        else
                        {
                            comm.CommandText = c;
                            // Cleared before each statement so a @lastid parameter bound for an
                            // earlier statement does not carry over.
                            comm.Parameters.Clear();
                            if (c.IndexOf("@lastid") >= 0)
                                comm.Parameters.Add("@lastid", MySqlDbType.Int32).Value = id;

                            comm.ExecuteNonQuery();
                        }
                    }
                    tran.Commit();

                    if (frm != null)
                        frm.Dispose();

                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        // Rolls back the whole batch; a failure while rolling back is ignored so
                        // the error dialog still appears.
                        tran.Rollback();

                    }
                    catch { }
                    if (frm == null)
                        frm = new ErrorForm(LocRM.GetString("execute.error"), "Trans: " + command, ex.ToString(), new Command(command));

                    // Unlike the single-command methods, the form is shown modally here. After any
                    // answer but Abort the whole batch is retried from its first statement in a
                    // new transaction.
                    if (frm.Visible == false)
                        frm.ShowDialog();
                    frm.Wait();
                    if (frm.DialogResult == DialogResult.Abort)
                    {
                        AbortApplication.Invoke();
                        // Abort returns false instead of rethrowing.
                        return false;
                    }
                }
                finally
                {
                    bCzek = false;
                }
            }
        }

        public override bool Transaction(List<Command> commands)
        {
            ErrorForm frm = null;
            while (true)
            {
                Czekaj();
                CheckConn(true);
                
                MySqlCommand comm = conn.CreateCommand();
                MySqlTransaction tran = conn.BeginTransaction();
                comm.Connection = conn;
                comm.Transaction = tran;
                Command command = null;
                string commText = "";
                try
                {

                    int id = 0;
                    foreach (Command c in commands)
                    {
                        command = c;
                        commText = ImportCommText(c.CommText);
                        if (commText == "SET ?lastid")
                        {
                            comm.CommandText = "SELECT LAST_INSERT_ID()";
                            id = Convert.ToInt32(comm.ExecuteScalar());
                        }
                        else
                        {
                            comm.CommandText = commText;
                            comm.Parameters.Clear();
                            // ?lastid is bound before SetParameters adds the command's own
                            // parameters to the cleared collection.
                            if (commText.IndexOf("?lastid") >= 0)
                                comm.Parameters.Add("?lastid", MySqlDbType.Int32).Value = id;
                            SetParameters(comm, c.KWParameterCollection);

                            comm.ExecuteNonQuery();
                        }
                    }
                    tran.Commit();

                    if (frm != null)
                        frm.Dispose();

                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        tran.Rollback();

                    }
                    catch { }
                    if (frm == null)
                        frm = new ErrorForm(LocRM.GetString("execute.error"), "Trans: " + commText, ex.ToString(), command);

                    if (frm.Visible == false)
                        frm.ShowDialog();
                    frm.Wait();
                    if (frm.DialogResult == DialogResult.Abort)
                    {
                        AbortApplication.Invoke();
                        return false;
                    }
                }
                finally
                {
                    bCzek = false;
                }
            }
        }



        /// <summary>
        /// Backs up the connected database with the mysqldump program from the application's
        /// startup folder. When FileName is empty the user picks a .bak file, with a timestamped
        /// name offered. Returns true only when mysqldump exits with code 0.
        /// </summary>
        public override bool Export(string FileName)
        {


            Czekaj();
            if (FileName == "")
            {

                SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                saveFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                saveFileDialog1.FileName = "KWHotel_" + DateTime.Now.ToString("yyyy_MM_dd_HHmmss") + ".bak";
                saveFileDialog1.Filter = LocRM.GetString("saveFileDialog.Filter") + "Pro (*.bak)|*.bak";
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                    FileName = saveFileDialog1.FileName;
            }
            // Reached when the dialog was cancelled. The busy flag is cleared here because this
            // return happens before the try and its finally.
            if (FileName == "")
            {
                bCzek = false;
                return false;
            }
            try
            {
                System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo();
                info.FileName = Application.StartupPath + "\\mysqldump";

                info.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                info.CreateNoWindow = info.RedirectStandardInput = false;
                info.RedirectStandardOutput = true;
                info.WindowStyle = System.Diagnostics.ProcessWindowStyle.Minimized;
                // -C turns on client/server compression and -r writes the dump straight to the
                // file. The login, host and database come from the five-argument Connect overload.
                string comm = String.Format("-u{0} -h{1} -C {2} -r \"{3}\" --default-character-set={4}", users, host, dataBase, FileName,Encoding);
                info.Arguments = comm; info.UseShellExecute = false;
                // The password goes to the child process through the MYSQL_PWD environment
                // variable rather than its command line.
                info.EnvironmentVariables["MYSQL_PWD"] = passwd ?? "";

                System.Diagnostics.Process p = System.Diagnostics.Process.Start(info);

                // The short pause gives the process time to create its window before ShowWindow is
                // called on its handle.
                System.Threading.Thread.Sleep(100);
                p.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Minimized;
                ShowWindow(p.MainWindowHandle, 2);
                // Standard output is drained before WaitForExit, so the child cannot block on a
                // full pipe buffer. The dump itself goes to the file named by -r; a dump that
                // failed (wrong password or host) exits with a non-zero code.
                p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return p.ExitCode == 0;

            }

            catch (Exception ex)
            {
                MessageBox.Show(LocRM.GetString("backup.error") + "\r\n\r\n" + ex.Message);

                return false;
            }
            finally
            {
                bCzek = false;
            }


        }


        /// <summary>
        /// Restores a database from a dump file by feeding it to the mysql client. When restoreFile
        /// is empty the user picks it, and when mysql.exe is not at the default path the user is
        /// asked to locate it. Returns false when either choice is cancelled or the chosen path
        /// does not exist; unlike the other operations it does not take the busy flag.
        /// </summary>
        public override bool Import(string restoreFile)
        {

            if (restoreFile == "")
            {
                OpenFileDialog saveFileDialog1 = new OpenFileDialog();
                saveFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                saveFileDialog1.Filter = LocRM.GetString("saveFileDialog.Filter") + "Pro (*.bak)|*.bak";
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                    restoreFile = saveFileDialog1.FileName;
            }
            if (restoreFile == "") return false;
            string mysql = @"C:\Program Files\MySQL\MySQL Server 5.1\bin\mysql.exe";


            if (!File.Exists(mysql))
            {
                OpenFileDialog saveFileDialog1 = new OpenFileDialog();

                saveFileDialog1.Filter = LocRM.GetString("saveFileDialog.mysql") + " (mysql.exe)" + "|mysql.exe";
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                    mysql = saveFileDialog1.FileName;
            }
            if (!File.Exists(mysql)) return false;

            try
            {
                System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo();



                // Runs through cmd /c because the "<" input redirection that feeds the file to
                // mysql needs a shell.
                info.FileName = "cmd";

                info.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                info.RedirectStandardInput = false;
                info.RedirectStandardOutput = true;
                string comm = "/c \"" + mysql + "\" " + String.Format("-u{0} -h{1} {2} < \"{3}\" --default-character-set={4}", users, host, dataBase, restoreFile,Encoding );
                info.Arguments = comm; info.UseShellExecute = false;
                info.EnvironmentVariables["MYSQL_PWD"] = passwd ?? "";
                System.Diagnostics.Process p = System.Diagnostics.Process.Start(info);


                // The wait form is shown before reading the output, which blocks until mysql
                // finishes.
                InfoWczytujeForm frm = new InfoWczytujeForm(T("wait.backup"));
                frm.Show();
                frm.Update();
                p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                frm.Dispose();
                frm.Close();
                p.Close();
                // true is returned once mysql has finished, whatever its exit code.
                return true;

            }
            catch (Exception ex)
            {
                // Errors from starting the process or showing the form end up here and give false
                // after a message box.
                MessageBox.Show(LocRM.GetString("backup.error") + "\r\n\r\n" + ex.Message);

                return false;
            }
        }

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hwnd, int nCmdShow);
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        static extern bool EnableWindow(IntPtr hwnd, bool enable);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        static extern bool MoveWindow(IntPtr handle, int x, int y, int width, int height, bool redraw);
    }
}
