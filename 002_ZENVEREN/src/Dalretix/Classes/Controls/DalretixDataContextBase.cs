/*
 * Base class for LINQ to SQL data contexts. It only forwards three constructors to DataContext: a
 * connection string or an IDbConnection with an explicit mapping source, or a connection alone
 * with the default mapping.
 */
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Dalretix.Classes.Controls
{
    /// <summary>
    /// Základ dátových kontextov LINQ to SQL.
    /// </summary>
    public class DalretixDataContextBase : DataContext
    {
        public DalretixDataContextBase(string connection, MappingSource mapping) : base(connection, mapping) { }

        public DalretixDataContextBase(IDbConnection connection, MappingSource mapping) : base(connection, mapping) { }

        public DalretixDataContextBase(IDbConnection connection) : base(connection) { }
    }
}
