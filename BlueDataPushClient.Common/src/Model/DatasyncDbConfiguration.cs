using System.Data.Entity;
using Microsoft.Data.Sqlite;
using SqlServerCompact;

namespace BlueDataPushClient.Common.Model
{
    /// <summary>
    /// Entity Framework configuration of DatasyncContext: the SQL Server Compact provider and its connection factory.
    /// EF looks for it in the assembly that holds the context.
    /// </summary>
    public class DatasyncDbConfiguration : DbConfiguration
    {
        /// <summary>
        /// EF6 allows one DbConfiguration per AppDomain and locks it at first context use, so these
        /// registrations must be in place before then.
        /// </summary>
        public DatasyncDbConfiguration()
        {
            SetProviderFactory(SqlCeProviderServices.ProviderInvariantName, SqliteFactory.Instance);
            SetProviderServices(SqlCeProviderServices.ProviderInvariantName, SqlCeProviderServices.Instance);
            SetDefaultConnectionFactory(new SqlCeConnectionFactory());
        }
    }
}
