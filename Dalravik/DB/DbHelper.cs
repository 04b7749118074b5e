/*
 * Runs the SQL of the services and modules against MariaDB through MySqlConnector, opening a fresh
 * connection for each call and disposing it before returning. Command binds args by position as
 * @p0, @p1 and so on. GetDataSet fills a DataSet, and GetTable, GetRow, List, First and Records
 * narrow that result, while Execute, Insert and Scalar open the connection themselves. ToList maps
 * columns onto writable properties with the same name by reflection, converting each value with
 * ConvertTo, which DataViewRecord.GetValue also uses. Calls share no state besides the configured
 * connection string.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Reflection;
using Dalravik.DB.Entity;
using MySqlConnector;

namespace Dalravik.DB.Access
{
    /// <summary>
    /// Data access of every module: MariaDB through MySqlConnector, connection string "ElroVia" of Web.config.
    /// Values are passed as parameters @p0, @p1 ... in the order of args.
    /// </summary>
    public static class DbHelper
    {
        /// <summary>
        /// Looked up on each access. When ConfigurationManager.ConnectionStrings has no such entry,
        /// the executable's own config file is read instead. If neither has it, reading
        /// .ConnectionString on null throws NullReferenceException.
        /// </summary>
        public static string ConnectionString
        {
            // Outside the site (the tests) Mono's System.Web, once started, hides the app's config from ConfigurationManager
            get { return (ConfigurationManager.ConnectionStrings["ElroVia"] ?? ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).ConnectionStrings.ConnectionStrings["ElroVia"]).ConnectionString; }
        }

        private static MySqlCommand Command(MySqlConnection connection, string sql, object[] args)
        {
            MySqlCommand command = new MySqlCommand(sql, connection);
            for (int i = 0; args != null && i < args.Length; i++)
            {
                command.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
            }
            return command;
        }

        public static DataSet GetDataSet(string sql, params object[] args)
        {
            // Fill opens and closes a closed connection by itself, so no Open call is needed. A
            // batch of several SELECT statements yields one table per result set, which
            // GetUserAreaDetail relies on.
            DataSet ds = new DataSet();
            using (MySqlConnection connection = new MySqlConnection(ConnectionString))
            using (MySqlDataAdapter adapter = new MySqlDataAdapter(Command(connection, sql, args)))
            {
                adapter.Fill(ds);
            }
            return ds;
        }

        public static DataTable GetTable(string sql, params object[] args)
        {
            DataSet ds = GetDataSet(sql, args);
            // A statement with no result set leaves the DataSet with no tables, so an empty table
            // is returned instead of throwing.
            return ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
        }

        public static DataRow GetRow(string sql, params object[] args)
        {
            DataTable table = GetTable(sql, args);
            // Returns null, not an exception, when nothing matches, and ignores any rows after the
            // first.
            return table.Rows.Count > 0 ? table.Rows[0] : null;
        }

        public static int Execute(string sql, params object[] args)
        {
            using (MySqlConnection connection = new MySqlConnection(ConnectionString))
            {
                connection.Open();
                // Returns the affected-row count reported by ExecuteNonQuery.
                return Command(connection, sql, args).ExecuteNonQuery();
            }
        }

        /// <summary>Runs an INSERT and returns the new auto-increment id.</summary>
        public static int Insert(string sql, params object[] args)
        {
            using (MySqlConnection connection = new MySqlConnection(ConnectionString))
            {
                connection.Open();
                MySqlCommand command = Command(connection, sql, args);
                command.ExecuteNonQuery();
                // LastInsertedId is read from the same command that ran the INSERT, while the
                // connection is still open.
                return (int)command.LastInsertedId;
            }
        }

        public static object Scalar(string sql, params object[] args)
        {
            using (MySqlConnection connection = new MySqlConnection(ConnectionString))
            {
                connection.Open();
                object value = Command(connection, sql, args).ExecuteScalar();
                // SQL NULL becomes null here, and ExecuteScalar also gives null when there is no
                // row, so Convert.ToInt32 on the result yields 0 in both cases.
                return value == DBNull.Value ? null : value;
            }
        }

        public static IList<T> List<T>(string sql, params object[] args) where T : new()
        {
            return ToList<T>(GetTable(sql, args));
        }

        public static T First<T>(string sql, params object[] args) where T : class, new()
        {
            // Loads every matching row and returns the first, or null when none match, so the
            // SQL's ORDER BY decides which row wins.
            IList<T> list = List<T>(sql, args);
            return list.Count > 0 ? list[0] : null;
        }

        /// <summary>Rows as records keyed by column name (aliases such as `Product.ProductID`).</summary>
        public static IList<DataViewRecord> Records(string sql, params object[] args)
        {
            List<DataViewRecord> list = new List<DataViewRecord>();
            DataTable table = GetTable(sql, args);
            foreach (DataRow row in table.Rows)
            {
                DataViewRecord record = new DataViewRecord();
                foreach (DataColumn column in table.Columns)
                {
                    // Keys are the result set's column names or aliases. DBNull is stored as null,
                    // so DataViewRecord's indexer gives null both for a NULL value and for an
                    // absent key.
                    record[column.ColumnName] = row[column] == DBNull.Value ? null : row[column];
                }
                list.Add(record);
            }
            return list;
        }

        /// <summary>Maps each row to a new T, filling the writable properties named like the columns.</summary>
        public static IList<T> ToList<T>(DataTable table) where T : new()
        {
            List<T> list = new List<T>();
            // The column-to-property map is built once per table, not once per row.
            List<KeyValuePair<DataColumn, PropertyInfo>> map = new List<KeyValuePair<DataColumn, PropertyInfo>>();
            foreach (DataColumn column in table.Columns)
            {
                // The match ignores case, so a column productid fills ProductID. Columns with no
                // writable property, such as LinkID and OrderID for FriendLink, are skipped.
                PropertyInfo property = typeof(T).GetProperty(column.ColumnName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (property != null && property.CanWrite)
                {
                    map.Add(new KeyValuePair<DataColumn, PropertyInfo>(column, property));
                }
            }
            foreach (DataRow row in table.Rows)
            {
                T item = new T();
                foreach (KeyValuePair<DataColumn, PropertyInfo> pair in map)
                {
                    object value = row[pair.Key];
                    // A NULL leaves the property at the value new T() gave it.
                    if (value != DBNull.Value)
                    {
                        // A failed conversion throws out of ToList, so no partial list is
                        // returned.
                        pair.Value.SetValue(item, ConvertTo(value, pair.Value.PropertyType), null);
                    }
                }
                list.Add(item);
            }
            return list;
        }

        public static object ConvertTo(object value, Type type)
        {
            if (value == null || value == DBNull.Value)
            {
                // Null or DBNull yields the type's default: 0 for int, null for string, and null
                // for int? because Activator boxes an empty nullable as null.
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            // Nullable targets convert to their underlying type, so an int? property receives an
            // int.
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsInstanceOfType(value))
            {
                return value;
            }
            // Enum targets go through Int32, so a byte column value of 2 becomes the member with
            // value 2, even when that value is not defined in the enum.
            if (target.IsEnum)
            {
                return Enum.ToObject(target, Convert.ToInt32(value));
            }
            // Everything else goes through Convert.ChangeType: a long COUNT of 3 becomes int 3, a
            // value out of the target's range throws OverflowException, and strings are parsed
            // with the current culture.
            return Convert.ChangeType(value, target);
        }
    }
}
