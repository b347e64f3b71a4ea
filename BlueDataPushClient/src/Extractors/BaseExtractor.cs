/*
 * Reads rows from a configured data source and turns them into the forms the Blue web service
 * accepts. Subclasses supply reading, counting and pushing through the abstract members. The
 * shared helpers build a SELECT over the schema's selected fields, and map a DataTable's rows to
 * target columns in one of two forms: a stream of serialized row lists for the stream push, or
 * IDataRow objects for the object push. Both mapping helpers pair source and target columns from
 * the same schema entries, so each row's values line up with the returned target names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using BlueDataPushClient.BlueWebService;
using BlueDataPushClient.Model;

namespace BlueDataPushClient.Extractors
{
    public abstract class BaseExtractor
    {
        #region Fields

        public const int COMMAND_TIMEOUT = 1800; //Default command timeout

        #endregion Fields

        #region Properties

        /// <summary>
        /// A new table is built on every read, so changes a caller makes do not carry over to the
        /// next read. Only the keys are used, as lowercase names. Header cleanup lowercases a
        /// column name, checks it against these keys, and appends _1 when it collides.
        /// </summary>
        public static Hashtable AppFields
        {
            get { return new Hashtable{ {"userid",""}, {"positionid",""}, {"sourceid",""}, {"originalid",""}, {"fullemail",""}, {"firstname",""}, {"lastname",""}, {"password",""}, {"role",""}, {"status",""}, {"reportsto",""}, {"createdby",""}, {"leftvalue",""}, {"rightvalue",""}, {"autokey",""}, {"preferredlanguage",""}, {"objectid",""}, {"name",""}, {"ownedby",""}, {"source",""}, {"target",""}, {"type",""}, {"source_type",""}, {"target_type",""}, {"parentid",""}, {"wholeparentid",""}, {"level",""}, {"orgid",""}, {"rautokey",""}, {"rdautokey",""}, {"subjectid",""}, {"conditionid",""}, {"taskid",""} };}
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Each data source type's extractor implements these. The CSV extractor below throws
        /// NotSupportedException for the ranged retrieveData and for GetDataTableSchema.
        /// </summary>
        public abstract Dictionary<string, string> retrieveColumnNames(DataSourceBlock dsb);

        public abstract List<List<string>> retrieveData(DataSourceBlock dsb);

        public abstract List<List<string>> retrieveData(DataSourceBlock dsb, int startIndex, int endIndex);

        public abstract DataSet retrieveDataToDataSet(DataSourceBlock dsb);

        public abstract DataSet retrieveDataToDataSet(DataSourceBlock dsb, int startIndex, int endIndex);

        public abstract int GetDataCount(DataSourceBlock dsb);

        public abstract PushDataResponse SendDataToBlueWebService(DataBlockSettings dsbSettings, MultiDataBlockSchema mdbSchema, BlueWebServiceClient serviceClient, int maxSmallDataNb, string datasourceId, string apiKey, long transactionId, bool abortIfEmpty, bool doesNetTcpWork, bool importRegistered, bool isLastDataBlock, int progressStart, int progressEnd);

        public abstract IEnumerable<DataRow> RetrieveData(DataSource dataSource);

        public abstract DataTable GetDataTableSchema(DataSource dataSource);

        /// <summary>
        /// Returns an empty string when dataSource or its Schema is null. tableName is used only
        /// for Excel sources, as the bracketed name after FROM.
        /// </summary>
        protected string GetQuery(DataSource dataSource, string tableName = "")
        {
            var query = string.Empty;

            var fieldsToSync = string.Empty;
            //select only those fields which have been selected to be transferred
            if (dataSource != null && dataSource.Schema != null)
            {
                for (var i = 0; i < dataSource.Schema.Count; i++)
                {
                    var fieldSchema = dataSource.Schema[i];
                    // An entry adds a column only if it names a source field and both field lists
                    // are present. Skipped entries add no separator.
                    if (!string.IsNullOrEmpty(fieldSchema.SourceField) && dataSource.OriginalFields != null && dataSource.AvailableFields != null)
                    {
                        if (!string.IsNullOrEmpty(fieldsToSync))
                        {
                            fieldsToSync += ",";
                        }

                        string fieldName = fieldSchema.SourceField;
                        int index = -1;
                        int position = -1;
                        // AvailableFields and OriginalFields are read as parallel lists: the
                        // position of the case-insensitive match in one picks the name from the
                        // other. For example, "first_name" matching AvailableFields[2] selects
                        // OriginalFields[2]. With no match the schema name is used as it is.
                        foreach (var str in dataSource.AvailableFields)
                        {
                            position += 1;
                            if (string.Equals(fieldSchema.SourceField, str, StringComparison.OrdinalIgnoreCase))
                            {
                                index = position;
                                break;
                            }
                        }
                        if (index != -1)
                        {
                            fieldName = dataSource.OriginalFields[index];
                        }

                        if (dataSource.DataBlock.ConnectionType == DataSourceConnectionType.SQLServer || dataSource.DataBlock.ConnectionType == DataSourceConnectionType.ExcelFile)
                        {
                            // Bracket quoting with any ] doubled, so a name such as a]b becomes
                            // [a]]b]. Other connection types get the bare name.
                            fieldsToSync += "[" + (fieldName ?? string.Empty).Replace("]", "]]") + "]";
                        }
                        else
                        {
                            fieldsToSync += fieldName;
                        }
                    }
                }

                // Connection types other than the four below are left with nothing after FROM.
                query = "SELECT " + fieldsToSync + " FROM ";

                if (dataSource.DataBlock.ConnectionType == DataSourceConnectionType.Oracle)
                {
                    // The Oracle table or view name is uppercased before use.
                    query += dataSource.DataBlock.DataBlockSettings.OracleTableView.ToUpper();
                }
                else if (dataSource.DataBlock.ConnectionType == DataSourceConnectionType.SQLServer)
                {
                    var table = new Table(dataSource.DataBlock.DataBlockSettings.SQLTableView);
                    query += table.ToWrappedFrom();
                }
                else if (dataSource.DataBlock.ConnectionType == DataSourceConnectionType.ExcelFile)
                {
                    query += "[" + tableName + "]";
                }
                else if (dataSource.DataBlock.ConnectionType == DataSourceConnectionType.ODBC)
                {
                    // ODBC discards the column list built above and uses the configured query
                    // whole.
                    query = dataSource.DataBlock.DataBlockSettings.ODBCQuery;
                }
            }

            return query;
        }

        /// <summary>
        /// The rows of a table as lists of their values' text, as retrieveData gives them
        /// </summary>
        protected static List<List<string>> ToStringRows(DataTable table)
        {
            // DBNull cells become empty strings, since DBNull.Value.ToString() returns an empty
            // string.
            return table.Rows.Cast<DataRow>().Select(row => row.ItemArray.Select(x => x.ToString()).ToList()).ToList();
        }

        /// <summary>
        /// Returns null, with bluecolNames null, when the schema is missing. With a schema but no
        /// table, it returns null with the target names filled. Each row is written to the stream
        /// as its own serialized ArrayList of strings, one after another, so a reader deserializes
        /// one object per row until the end. The stream is rewound before it is returned.
        /// </summary>
        public MemoryStream MapNetTCPDataFromClientToBlue(MultiDataBlockSchema multiDBSchema, DataTable sourcedata, out string[] bluecolNames)
        {
            bluecolNames = null;
            MemoryStream memStream = null;

            if (multiDBSchema != null && multiDBSchema.Schema != null)
            {
                // Slots for entries lacking either name stay null and are filtered out below, so
                // both arrays shrink together and keep the same order. For example, entries a→x,
                // b→(empty), c→z give source [a,c] and target [x,z].
                var sourcecolNames = new string[multiDBSchema.Schema.Count];
                bluecolNames = new string[multiDBSchema.Schema.Count];
                for (var i = 0; i < multiDBSchema.Schema.Count; i++)
                {
                    var field = multiDBSchema.Schema[i];
                    if (!string.IsNullOrEmpty(field.SourceField) && !string.IsNullOrEmpty(field.TargetField))
                    {
                        sourcecolNames[i] = field.SourceField;
                        bluecolNames[i] = field.TargetField;
                    }
                }

                bluecolNames = bluecolNames.Where(x => !string.IsNullOrEmpty(x)).ToArray();
                sourcecolNames = sourcecolNames.Where(x => !string.IsNullOrEmpty(x)).ToArray();

                if (sourcedata != null)
                {
                    memStream = new MemoryStream();
                    IFormatter formatter = new BinaryFormatter();

                    for (var i = 0; i < sourcedata.Rows.Count; i++)
                    {
                        var dataRow = sourcedata.Rows[i];
                        var datarows = new ArrayList();
                        for (var j = 0; j < sourcecolNames.Length; j++)
                        {
                            var sourcecol = sourcecolNames[j];
                            if (!string.IsNullOrEmpty(sourcecol))
                            {
                                // If a mapped source column is absent from the table, this lookup
                                // throws. Values are sent as text via ToString.
                                datarows.Add(dataRow[sourcecol].ToString());
                            }
                        }

                        formatter.Serialize(memStream, datarows);
                    }

                    memStream.Position = 0;
                }
            }

            return memStream;
        }

        /// <summary>
        /// Uses the same column pairing and null returns as the stream version. It builds one
        /// IDataRow per table row, with one IDataObj per mapped column in the order of
        /// bluecolNames.
        /// </summary>
        public IDataRow[] MapDataFromClientToBlue(MultiDataBlockSchema multiDBSchema, DataTable sourcedata, out string[] bluecolNames)
        {
            bluecolNames = null;
            IDataRow[] datarow = null;

            if (multiDBSchema != null && multiDBSchema.Schema != null)
            {
                var sourcecolNames = new string[multiDBSchema.Schema.Count];
                bluecolNames = new string[multiDBSchema.Schema.Count];
                for (var i = 0; i < multiDBSchema.Schema.Count; i++)
                {
                    var field = multiDBSchema.Schema[i];
                    if (!string.IsNullOrEmpty(field.SourceField) && !string.IsNullOrEmpty(field.TargetField))
                    {
                        sourcecolNames[i] = field.SourceField;
                        bluecolNames[i] = field.TargetField;
                    }
                }

                bluecolNames = bluecolNames.Where(x => !string.IsNullOrEmpty(x)).ToArray();
                sourcecolNames = sourcecolNames.Where(x => !string.IsNullOrEmpty(x)).ToArray();

                if (sourcedata != null)
                {
                    datarow = new IDataRow[sourcedata.Rows.Count];

                    for (var i = 0; i < sourcedata.Rows.Count; i++)
                    {
                        var dataRow = sourcedata.Rows[i];
                        var row = new IDataRow();
                        row.IDataRowValue = new IDataObj[sourcecolNames.Length];
                        for (var j = 0; j < sourcecolNames.Length; j++)
                        {
                            var sourcecol = sourcecolNames[j];
                            if (!string.IsNullOrEmpty(sourcecol))
                            {
                                row.IDataRowValue[j] = new IDataObj();
                                row.IDataRowValue[j].IDataObjValue = dataRow[sourcecol].ToString();
                            }
                        }

                        datarow[i] = row;
                    }
                }
            }

            return datarow;
        }

        #endregion Methods
    }
}
