// Stand-in for the ASP.NET AJAX Futures' JSON converters of System.Data (Microsoft.Web.Preview: DataSetConverter,
// DataTableConverter), which the site's script services needed to answer a DataSet (AreasWebService.GetAreaDetail).
// Registered in src/Web.config (system.web.extensions/scripting/webServices/jsonSerialization/converters).
// A DataSet is written as { "Tables": [ ... ] }, a DataTable as { "Rows": [ { column: value, ... }, ... ] }.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.Script.Serialization;

namespace StandIn
{
    public class DataSetConverter : JavaScriptConverter
    {
        public override IEnumerable<Type> SupportedTypes
        {
            get { return new[] { typeof(DataSet), typeof(DataTable) }; }
        }

        public override IDictionary<string, object> Serialize(object obj, JavaScriptSerializer serializer)
        {
            DataSet dataSet = obj as DataSet;
            if (dataSet != null)
            {
                return new Dictionary<string, object> { { "Tables", dataSet.Tables.Cast<DataTable>().ToList() } };
            }
            DataTable table = (DataTable)obj;
            return new Dictionary<string, object>
            {
                { "Rows", table.Rows.Cast<DataRow>().Select(row => table.Columns.Cast<DataColumn>().ToDictionary(c => c.ColumnName, c => row.IsNull(c) ? null : row[c])).ToList() }
            };
        }

        public override object Deserialize(IDictionary<string, object> dictionary, Type type, JavaScriptSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
