/*
 * Turns the values of a WPF MultiBinding into the parameter objects that the configuration
 * commands receive. Each converter reads its values by position, through Text and Flag on the
 * shared base, and fills one parameter object. A missing or wrongly typed value becomes null or
 * false rather than an error. Conversion runs one way only.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;
using BlueDataPushClient.Model;
using BlueDataPushClient.Model.MultiConverter;
using BlueDataPushClient.ViewModel;

namespace BlueDataPushClient.Converter
{
    /// <summary>
    /// Base of the converters that build a command parameter from the values of several bound fields
    /// </summary>
    public abstract class CommandParameterConverter : IMultiValueConverter
    {
        public abstract object Convert(object[] values, Type targetType, object parameter, CultureInfo culture);

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Only the direction from binding sources to command parameter is supported, so a
            // two-way binding through these converters throws here.
            throw new NotSupportedException();
        }

        protected static string Text(object[] values, int index)
        {
            // A value past the end of the array, or one that is not a string (such as
            // DependencyProperty.UnsetValue while a binding is unresolved), yields null.
            return index < values.Length ? values[index] as string : null;
        }

        protected static bool Flag(object[] values, int index)
        {
            // This is true only for a boxed bool true; null, unset values and other types read as
            // false.
            return index < values.Length && values[index] is bool b && b;
        }
    }

    /// <summary>
    /// URL, username, domain, API key
    /// </summary>
    public class ConfigWebServiceCommandParameterConverter : CommandParameterConverter
    {
        public override object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Positions 0 to 3 follow the order of the bindings in the MultiBinding, so reordering
            // the bindings changes which field each value lands in.
            return new ConfigWebServiceCommandParameter
            {
                BlueWebServiceURL = Text(values, 0),
                Username = Text(values, 1),
                Domain = Text(values, 2),
                APIKey = Text(values, 3)
            };
        }
    }

    /// <summary>
    /// SMTP server, port, username, e-mail from, sender name, reply to, CC, BCC, e-mail to, SSL
    /// </summary>
    public class ConfigNotificationCommandParameterConverter : CommandParameterConverter
    {
        public override object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // The port stays as text here, and index 9 is the only flag, read as false when it is
            // absent.
            return new ConfigNotificationCommandParameter
            {
                SMTPServer = Text(values, 0),
                SMTPPort = Text(values, 1),
                Username = Text(values, 2),
                EmailFrom = Text(values, 3),
                SenderName = Text(values, 4),
                ReplyTo = Text(values, 5),
                CCTo = Text(values, 6),
                BccTo = Text(values, 7),
                EmailTo = Text(values, 8),
                SSLEnable = Flag(values, 9)
            };
        }
    }

    /// <summary>
    /// Edit tab control, data source name, id, web service URL
    /// </summary>
    public class DSEditCommandParameterConverter : CommandParameterConverter
    {
        public override object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return new DSEditCommandParameter
            {
                tabControl = values.Length > 0 ? values[0] as TabControl : null,
                datasourcename = Text(values, 1),
                datasourceid = Text(values, 2),
                WebServiceURL = Text(values, 3)
            };
        }
    }

    /// <summary>
    /// Schedule on, recurrence, e-mail notification on, time, replace roles, access keys, language preferences, abort on empty, end date
    /// </summary>
    public class DSScheduledImportCommandParameterConverter : CommandParameterConverter
    {
        public override object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return new DSScheduledImportCommandParameter
            {
                ScheduleDataSourceImport = Flag(values, 0).ToString(),
                ScheduledRecurrence = Text(values, 1),
                SendEmailNotification = Flag(values, 2).ToString(),
                ScheduledTime = values.Length > 3 && values[3] is DateTime time ? time.ToString(CultureInfo.CurrentCulture) : null,
                ReplaceExistingBlueRoles = Flag(values, 4).ToString(),
                ReplaceDataSourceAccessKeys = Flag(values, 5).ToString(),
                ReplaceLanguagePreferences = Flag(values, 6).ToString(),
                AbortOnEmpty = Flag(values, 7).ToString(),
                ScheduledEndDate = values.Length > 8 && values[8] is DateTime end ? end.ToString(CultureInfo.CurrentCulture) : null
            };
        }
    }

    /// <summary>
    /// Data block name, type, connection (a Connection), the ODBC, CSV, Excel, SQL Server and Oracle fields (passwords aside), the mappings ListView
    /// </summary>
    public class DSDatablockCommandParameterConverter : CommandParameterConverter
    {
        public override object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // The 22 positions must match the MultiBinding order; only positions 2 and 21 carry
            // objects rather than text.
            return new DSDatablockCommandParameter
            {
                DataBlockName = Text(values, 0),
                DataBlockType = Text(values, 1),
                ConnectionType = values.Length > 2 && values[2] is Connection connection ? connection.ConnectionType : default(DataSourceConnectionType),
                ODBCDSN = Text(values, 3),
                ODBCQuery = Text(values, 4),
                ODBCUsername = Text(values, 5),
                CSVFilePath = Text(values, 6),
                CsvNetCredUsername = Text(values, 7),
                CsvNetCredDomain = Text(values, 8),
                ExcelFilePath = Text(values, 9),
                ExcelNetCredUsername = Text(values, 10),
                ExcelNetCredDomain = Text(values, 11),
                SQLServerInstance = Text(values, 12),
                SQLDatabase = Text(values, 13),
                SQLTableView = Text(values, 14),
                SQLUsername = Text(values, 15),
                OracleServerInstance = Text(values, 16),
                OraclePort = Text(values, 17),
                OracleDatabase = Text(values, 18),
                OracleTableView = Text(values, 19),
                OracleUsername = Text(values, 20),
                DataBlockListView = values.Length > 21 ? values[21] as ListView : null
            };
        }
    }
}
