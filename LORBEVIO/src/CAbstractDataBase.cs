/*
 * Defines the common contract for database back ends: connection settings, connecting and pinging,
 * filling and updating tables, running commands and transactions, and backup and restore.
 * Subclasses implement the abstract operations, and the string overloads here wrap raw SQL in a
 * Command and forward to them. CheckConn combines Ping and Connect into a reconnect loop that asks
 * the user what to do. AbortApplication is the hook that this loop and subclasses invoke when the
 * user gives up. T and the private resource manager supply localized message text.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Data;
using System.Windows.Forms;

namespace LORBEVIO
{
    public abstract class CAbstractDataBase
    {
        /// <summary>
        /// Back-end instance; the shown subclass CMsSQL sets it to itself in its constructor.
        /// </summary>
        protected CAbstractDataBase typBazy;

        /// <summary>
        /// Connection settings that subclasses fill when they connect; CMsSQL reads them again in
        /// Import and Export.
        /// </summary>
        protected string host;
        protected string users;
        protected string passwd;
        protected string dataBase;
        protected bool ssl = false;

        public delegate void EventHandler();
        /// <summary>
        /// Invoked without a null check on the abort paths of CheckConn and CMsSQL, so it must be
        /// assigned before any of those paths can run.
        /// </summary>
        public EventHandler AbortApplication;

        /// <summary>
        /// Last error text, cleared on a successful connect and read through GetError.
        /// </summary>
        protected string err = "";

        private string _encoding = "latin2";
        public static string IV = "h*F6.kaY";

        protected CAbstractDataBase()
        {
        }


        public abstract override string ToString();

        public string Host
        {
            get { return host; }
        }

        public string Users
        {
            get { return users; }
        }

        public string Passwd
        {
            get { return passwd; }
        }

        public string DataBase
        {
            get { return dataBase; }
            set { dataBase = value; }
        }

        public bool Ssl
        {
            get { return ssl; }
            set { ssl = value; }
        }

        public string GetError
        {
            get { return err; }
        }

        public string Encoding
        {
            get { return _encoding; }
            set { _encoding = value; }
        }

        public abstract bool Connect(string host, string user, string pass, string baza, bool ssl);
        public abstract bool Connect(string host, string user, string pass);
        public abstract bool Connect(string connectString);
        public abstract bool Connect();
        public abstract void Disconnect();
        public abstract bool Ping();

        public abstract bool Import(string FileName);
        public abstract bool Export(string FileName);


        public abstract object FillDataTable(string sqlComm, DataTable dataTable);
        public abstract int UpdateDataTable(DataTable dataTable, object dataAdapter);


        public abstract DataTable GetSchema(string host, string user, string pass);


        public abstract bool ExecuteNonQueryTry(Command command);
        public abstract int ExecuteNonQuery(Command command);
        /// <summary>
        /// The text overloads below each build a new Command from the SQL and call the abstract
        /// Command overload, so a back end implements each operation once.
        /// </summary>
        public int ExecuteNonQuery(string commText)
        {
            Command command = new Command(commText);
            return ExecuteNonQuery(command);
        }
        public bool ExecuteNonQueryTry(string commText)
        {
            Command command = new Command(commText);
            return ExecuteNonQueryTry(command);
        }

        public abstract Object ExecuteScalar(Command command);
        public Object ExecuteScalar(string commText)
        {
            Command command = new Command(commText);
            return ExecuteScalar(command);
        }

        public abstract DataTable ExecuteDataTable(Command command);
        public DataTable ExecuteDataTable(string commText)
        {
            Command command = new Command(commText);
            return ExecuteDataTable(command);
        }

        public abstract DataTable ExecuteDataTable2(Command command);
        public DataTable ExecuteDataTable2(string commText)
        {
            Command command = new Command(commText);
            return ExecuteDataTable2(command);
        }

        public abstract bool Transaction(List<string> sql);
        public abstract bool Transaction(List<Command> commands);


        /// <summary>
        /// Returns true at once when Ping succeeds. When Ping fails and komunikaty is false, it
        /// returns false without trying to reconnect. Otherwise it loops: Connect, then, if Ping
        /// still fails, show an Abort/Retry/Ignore box. Retry and Ignore both reconnect, and the
        /// loop repeats until Ping passes, so the method returns true. Abort disconnects, fires
        /// AbortApplication and returns false.
        /// </summary>
        public bool CheckConn(bool komunikaty)
        {
            if (Ping() == false)
            {
                if (komunikaty)
                {
                    do
                    {
                        Connect();
                        if (Ping() == false)
                        {
                            DialogResult ret = System.Windows.Forms.MessageBox.Show(LocRM.GetString("ping.error"), "",
                                                                                MessageBoxButtons.AbortRetryIgnore,
                                                                                MessageBoxIcon.Warning);
                            if (ret != DialogResult.Abort)
                                Connect();
                            else if (ret == DialogResult.Abort)
                            {
                                Disconnect();
                                AbortApplication();
                                return false;
                            }
                        }
                    } while (!Ping());
                    return true;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Looks up the "LORBEVIO.Resource" resources in the assembly that contains CMsCeSQL.
        /// </summary>
        private static ResourceManager LocRM = new ResourceManager("LORBEVIO.Resource", typeof(CMsCeSQL).Assembly);
        /// <summary>
        /// Returns the localized string stored under the key nazwa; ResourceManager.GetString gives
        /// null for a missing key.
        /// </summary>
        public static String T(string nazwa)
        {
            return LocRM.GetString(nazwa);
        }

    }
}
