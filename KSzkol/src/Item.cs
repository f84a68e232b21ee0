/*
 * Pairs a display text with an integer value, with equality and hashing based only on the value,
 * so two items with the same value but different text compare equal and hash alike.
 */
using System;

namespace KSzkol
{
    public class Item
    {
        private string _text;
        private int _value;

        public Item(string text, int value)
        {
            _text = text;
            _value = value;
        }

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        public int Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // The exact type check means a subclass instance never equals a plain Item, even when
            // their values match.
            if (GetType() != obj.GetType())
                return false;
            Item other = (Item)obj;
            return _value.Equals(other._value);
        }

        public override int GetHashCode()
        {
            return _value.GetHashCode();
        }
    }
}
