// Stand-in for LumenWorks.Framework.IO.Csv.CsvReader (the package is not served here).
// A real CSV parser with the members CsvFileExtractor calls: header row, quoted fields
// (commas, doubled quotes and line breaks inside quotes) and records with missing fields.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace LumenWorks.Framework.IO.Csv
{
    public enum MissingFieldAction
    {
        ParseError,
        ReplaceByEmpty,
        ReplaceByNull
    }

    public class CsvReader : IDisposable
    {
        private readonly TextReader _reader;
        private readonly bool _hasHeaders;
        private string[] _headers;
        private List<string> _record;

        public CsvReader(TextReader reader, bool hasHeaders)
        {
            _reader = reader ?? throw new ArgumentNullException(nameof(reader));
            _hasHeaders = hasHeaders;
        }

        public MissingFieldAction MissingFieldAction { get; set; } = MissingFieldAction.ParseError;

        public int FieldCount
        {
            get
            {
                EnsureHeaders();
                return _headers != null ? _headers.Length : (_record?.Count ?? 0);
            }
        }

        public string[] GetFieldHeaders()
        {
            EnsureHeaders();
            return _headers == null ? new string[0] : (string[])_headers.Clone();
        }

        public bool ReadNextRecord()
        {
            EnsureHeaders();
            _record = ReadRecord();
            return _record != null;
        }

        public string this[int field]
        {
            get
            {
                if (_record == null) throw new InvalidOperationException("No current record.");
                if (field < 0 || field >= FieldCount) throw new ArgumentOutOfRangeException(nameof(field));
                if (field < _record.Count) return _record[field];
                // A record shorter than the headers is only caught when one of its missing fields
                // is read. ParseError then throws InvalidDataException, where the library throws
                // its MissingFieldCsvException while reading the record.
                switch (MissingFieldAction)
                {
                    case MissingFieldAction.ReplaceByEmpty: return string.Empty;
                    case MissingFieldAction.ReplaceByNull: return null;
                    default: throw new InvalidDataException("The record has no field " + field + ".");
                }
            }
        }

        public void Dispose()
        {
            _reader.Dispose();
        }

        private bool _headersRead;

        private void EnsureHeaders()
        {
            if (_headersRead) return;
            _headersRead = true;
            if (_hasHeaders)
            {
                List<string> header = ReadRecord();
                _headers = header?.ConvertAll(h => h.Trim()).ToArray();
            }
        }

        // Reads one record; null at the end of the input. Blank lines are skipped.
        private List<string> ReadRecord()
        {
            // The comma and double quote are fixed, unquoted values keep their spaces, and lines
            // that start with '#' are read as data. The library by default trims unquoted values
            // and skips '#' comment lines.
            int c = _reader.Read();
            while (c == '\r' || c == '\n') c = _reader.Read();
            if (c == -1) return null;

            var fields = new List<string>();
            var field = new StringBuilder();
            bool quoted = false;
            while (true)
            {
                if (quoted)
                {
                    if (c == -1) { fields.Add(field.ToString()); return fields; }
                    if (c == '"')
                    {
                        if (_reader.Peek() == '"') { _reader.Read(); field.Append('"'); }
                        else quoted = false;
                    }
                    else field.Append((char)c);
                }
                else if (c == '"' && field.ToString().Trim().Length == 0)
                {
                    field.Clear();
                    quoted = true;
                }
                else if (c == ',')
                {
                    fields.Add(field.ToString());
                    field.Clear();
                }
                else if (c == '\r' || c == '\n' || c == -1)
                {
                    if (c == '\r' && _reader.Peek() == '\n') _reader.Read();
                    fields.Add(field.ToString());
                    return fields;
                }
                else field.Append((char)c);
                c = _reader.Read();
            }
        }
    }
}
