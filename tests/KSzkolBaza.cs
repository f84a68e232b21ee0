using System;
using System.IO;
using System.Reflection;
using KSzkol;
using Xunit;

namespace Tests
{
    /// <summary>
    /// A new KSzkol database, made by the program's own start (Program.Start) in a folder of the test's
    /// own, which is its |DataDirectory|.
    /// </summary>
    public abstract class KSzkolBaza : IDisposable
    {
        protected readonly string dir = Path.Combine(Path.GetTempPath(), "kszkol" + Guid.NewGuid().ToString("N"));

        protected KSzkolBaza()
        {
            Directory.CreateDirectory(dir);
            AppDomain.CurrentDomain.SetData("DataDirectory", dir);
            Assert.True(Program.Start());
        }

        public void Dispose()
        {
            DataBase.Basic.Disconnect();
            AppDomain.CurrentDomain.SetData("DataDirectory", null);
        }

        protected static object Scalar(string sql) { return DataBase.Basic.ExecuteScalar(sql); }

        /// <summary>A form's private control or field.</summary>
        protected static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>Runs a form's private event handler.</summary>
        protected static void Handler(object form, string name)
        {
            form.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
        }
    }
}
