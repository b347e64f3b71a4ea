/*
 * Lists datasource kinds; DatasourceFactory gives Relation and AdvancedRelation relation-specific
 * progress text.
 */
namespace BlueDataPushClient.Common.Enums
{
    public enum DatasourceType
    {
        User,
        Object,
        Relation,
        FilterObject,
        AdvancedRelation,
        Hierarchy,
        Unknown,
        CsvFile,
        AccessDirectory,
        AccessTable
    }
}
