/*
 * Creates and disposes one DatasyncContext, whose constructor registers the initializer that
 * creates the database file when it is missing.
 */
using BlueDataPushClient.Common.Model;
using System.Data.Entity;
using System.Linq;

namespace BlueDataPushClient.Common.Logic
{
    public class DatasyncContextLogic
    {
        public static void InitializeDatabase()
        {
            using (var db = new DatasyncContext())
            {
                db.Transactions.AsNoTracking().Take(0);
            }
        }
    }
}
