/*
 * Chooses the progress-text logic for a datasource type: Relation and AdvancedRelation get
 * RelationDatasourceLogic, and every other type, including Unknown, gets the base class.
 */
using BlueDataPushClient.Common.Enums;

namespace BlueDataPushClient.Common.Logic
{
    public static class DatasourceFactory
    {
        public static BaseDatasourceLogic GetDatasourceInstance(DatasourceType dsType)
        {
            if (dsType == DatasourceType.Relation || dsType == DatasourceType.AdvancedRelation)
            {
                return new RelationDatasourceLogic();
            }

            return new BaseDatasourceLogic();
        }
    }
}
