// Stand-in for the BootstrapTable.Wenzhixi package, which NuGet does not serve: only what
// RoleController calls, written from its callers.
using System;
using System.Linq;
using System.Text.Json;

namespace BootstrapTable.Wenzhixi
{
    public static class BootStrapTableCreator
    {
        /// <summary>
        /// bootstrap-table's column options as JSON, a column per public property of the type. Each
        /// field is the camelCase key under which ASP.NET Core's JSON writes the property.
        /// </summary>
        public static string CreateMetaData(Type type, bool sortable, bool searchable)
        {
            return JsonSerializer.Serialize(type.GetProperties().Select(p => new
            {
                field = JsonNamingPolicy.CamelCase.ConvertName(p.Name),
                title = p.Name,
                sortable,
                searchable
            }));
        }
    }

    public class BootStrapTableData
    {
        public int total { get; set; }
        public object rows { get; set; }
    }
}
