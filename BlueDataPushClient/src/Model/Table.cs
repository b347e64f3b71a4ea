/*
 * The constructor splits a SQL Server object name into its dot-separated parts and removes the
 * brackets or double quotes around each part. ToWrappedFrom then joins the parts again with every
 * part in brackets, so a name with spaces or dots still reads as one identifier.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BlueDataPushClient.Model
{
    /// <summary>
    /// A SQL Server table or view name such as "db.schema.table", "[schema].[my table]" or "table"
    /// </summary>
    public class Table
    {
        private readonly List<string> _parts = new List<string>();

        public Table(string tableOrView)
        {
            var part = new StringBuilder();
            string text = (tableOrView ?? string.Empty).Trim();
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                // Inside brackets or quotes a dot does not split the name, and a doubled closing
                // character stands for one; for example "[a]]b]" gives the part a]b.
                if (c == '[' || c == '"')
                {
                    char close = c == '[' ? ']' : '"';
                    for (i++; i < text.Length; i++)
                    {
                        if (text[i] == close && i + 1 < text.Length && text[i + 1] == close)
                        {
                            part.Append(close);
                            i++;
                        }
                        else if (text[i] == close)
                        {
                            break;
                        }
                        else
                        {
                            part.Append(text[i]);
                        }
                    }
                }
                else if (c == '.')
                {
                    // Empty parts are kept, so "db..table" gives three parts with an empty middle
                    // one.
                    _parts.Add(part.ToString().Trim());
                    part.Clear();
                }
                else
                {
                    part.Append(c);
                }
            }
            // The last part is always added, so empty or null input gives one empty part, which is
            // wrapped as "[]".
            _parts.Add(part.ToString().Trim());
        }

        /// <summary>
        /// The name for a FROM clause, each part in brackets
        /// </summary>
        public string ToWrappedFrom()
        {
            // Closing brackets are doubled again; for example the part a]b becomes [a]]b].
            return string.Join(".", _parts.Select(x => "[" + x.Replace("]", "]]") + "]"));
        }
    }
}
