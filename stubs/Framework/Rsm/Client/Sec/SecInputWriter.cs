// Host stand-in: writes the input file of the solver execution controller for real: entries of input data and modifiers, each in a $begin/$end block.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Melmedex.Rsm.Client.Sec
{
    public class SecInputWriter
    {
        public const string InputFileName = "SecInput.txt";

        private readonly string workingDirectory;
        private readonly Stream customWriteDestination;

        public SecInputWriter(string workingDirectory) : this(workingDirectory, null) { }

        public SecInputWriter(string workingDirectory, Stream customWriteDestination)
        {
            this.workingDirectory = workingDirectory;
            this.customWriteDestination = customWriteDestination;
        }

        public string InputFilePath { get { return Path.Combine(workingDirectory, InputFileName); } }

        public virtual void WriteEntry(string entryType, string name, string value) { Append(entryType, name, Quote(value)); }

        public virtual void WriteEntry(string entryType, string name, IEnumerable<string> valueList) { Append(entryType, name, string.Join("\t", valueList.Select(Quote))); }

        public virtual void WriteEntry(string entryType, string name, IEnumerable<KeyValuePair<string, string>> keyValuePairList)
        {
            Append(entryType, name, string.Join("\t", keyValuePairList.Select(p => Quote(p.Key) + "=" + Quote(p.Value))));
        }

        public virtual void WriteInputData(string name, string value) { Append("InputData", name, Quote(value)); }

        public virtual void WriteInputData(string name, IEnumerable<string> valueList) { Append("InputData", name, string.Join("\t", valueList.Select(Quote))); }

        public virtual void WriteInputData(string name, IEnumerable<KeyValuePair<string, string>> keyValuePairList)
        {
            Append("InputData", name, string.Join("\t", keyValuePairList.Select(p => Quote(p.Key) + "=" + Quote(p.Value))));
        }

        public virtual void WriteModifier(string name, string value) { Append("Modifier", name, Quote(value)); }

        public static void CleanInputFileFromDirectory(string directory)
        {
            string path = Path.Combine(directory, InputFileName);
            if (File.Exists(path)) File.Delete(path);
        }

        private static string Quote(string value) { return "'" + (value ?? "").Replace("'", "\\'") + "'"; }

        private void Append(string entryType, string name, string values)
        {
            var text = "$begin '" + entryType + "'\n" + Quote(name) + "\t" + values + "\n$end '" + entryType + "'\n";
            var bytes = Encoding.UTF8.GetBytes(text);
            if (customWriteDestination != null)
            {
                customWriteDestination.Write(bytes, 0, bytes.Length);
                customWriteDestination.Flush();
                return;
            }

            Directory.CreateDirectory(workingDirectory);
            using (var file = new FileStream(InputFilePath, FileMode.Append, FileAccess.Write, FileShare.Read))
            {
                file.Write(bytes, 0, bytes.Length);
            }
        }
    }
}
