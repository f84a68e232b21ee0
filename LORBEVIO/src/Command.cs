/*
 * Command holds one SQL text with an ordered list of KWParameter name, type and value triples,
 * which CMsCeSQL turns into provider parameters through SetParameters. Parameters can only be
 * added, and they keep the order they were added in.
 */
using System.Collections.Generic;
using System.Data;

namespace LORBEVIO
{
    public class Command
    {
        private string _CommText;
        private List<KWParameter> _KWParameterCollection = new List<KWParameter>();

        public Command(string commText)
        {
            this._CommText = commText;
        }
        public string CommText
        {
            get { return _CommText; }
        }
        public void AddParameter(string parameterName, SqlDbType sqlDbType, object value)
        {
            _KWParameterCollection.Add(new KWParameter(parameterName, sqlDbType, value));
        }
        /// <summary>
        /// Cuts the text to maxLen characters and always types it as NVarChar, e.g. "abcdef" with
        /// maxLen 4 stores "abcd". A null value throws.
        /// </summary>
        public void AddParameter(string parameterName, int maxLen, string value)
        {
            if (value.Length > maxLen) value = value.Remove(maxLen);
            _KWParameterCollection.Add(new KWParameter(parameterName, SqlDbType.NVarChar, value));
        }
        /// <summary>
        /// Returns the live list itself, so changes through it affect this command.
        /// </summary>
        internal List<KWParameter> KWParameterCollection
        {
            get { return _KWParameterCollection; }
        }
    }

    /// <summary>
    /// Immutable: name, type and value are set only by the constructor.
    /// </summary>
    public class KWParameter
    {
        private string _parameterName;
        private SqlDbType _sqlDbType;
        private object _value;
        public KWParameter(string parameterName, SqlDbType sqlDbType, object value)
        {
            _parameterName = parameterName;
            _sqlDbType = sqlDbType;
            _value = value;
        }
        public string ParameterName
        {
            get { return _parameterName; }
        }
        public SqlDbType SqlDbType
        {
            get { return _sqlDbType; }
        }
        public object Value
        {
            get { return _value; }
        }
    }
}
