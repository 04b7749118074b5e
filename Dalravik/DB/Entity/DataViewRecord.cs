using System;
using System.Collections.Generic;
using Dalravik.DB.Access;

namespace Dalravik.DB.Entity
{
    /// <summary>A row of a joined view: values keyed by "Table.Column" (or by an alias such as "Price").</summary>
    public class DataViewRecord : Dictionary<string, object>
    {
        public DataViewRecord() : base(StringComparer.OrdinalIgnoreCase)
        {
        }

        public new object this[string key]
        {
            get
            {
                object value;
                return TryGetValue(key, out value) ? value : null;
            }
            set { base[key] = value; }
        }

        /// <summary>The value converted to T (int, short, byte, decimal ... convert into each other); default(T) when missing.</summary>
        public T GetValue<T>(string key)
        {
            return (T)DbHelper.ConvertTo(this[key], typeof(T));
        }

        public string ToSafeString(string key)
        {
            object value = this[key];
            return value == null ? string.Empty : value.ToString();
        }
    }
}
