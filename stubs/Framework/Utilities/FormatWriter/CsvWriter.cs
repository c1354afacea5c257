// Host stand-in: a CSV writer (fields quoted when they hold a comma or a quote, numbers in invariant culture).
using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Melmedex.Utilities.FormatWriter
{
    public partial class CsvWriter : IDisposable
    {
        private readonly StreamWriter _writer;

        public CsvWriter(string path, bool append) { _writer = new StreamWriter(path, append); }

        public void WriteLineFields(LineFields line)
        {
            _writer.WriteLine(string.Join(",", line.Fields.Select(f =>
            {
                string text = Convert.ToString(f, CultureInfo.InvariantCulture) ?? "";
                return text.IndexOfAny(new[] { ',', '"', '\n' }) >= 0 ? "\"" + text.Replace("\"", "\"\"") + "\"" : text;
            })));
        }

        public void Dispose() { _writer.Dispose(); }
    }
}
