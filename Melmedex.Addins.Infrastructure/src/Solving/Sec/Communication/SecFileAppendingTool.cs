namespace Melmedex.Addins.Infrastructure.Solving.Sec.Communication
{
	using System.Linq;
	using System.Text.RegularExpressions;
	using System.IO;

	/// <summary>
	/// This class is able to append to a file on the on the server in order to provide for increased functionality
	/// without requiring modifying core infrastructure code
	/// </summary>
	internal static class SecFileAppendingTool
	{
		/// <summary>
		/// Regex pattern: the doubled backslashes make it match the four literal characters held by
		/// FilenameDelimeterForFauxPackets, not two tab characters.
		/// </summary>
		internal const string FilenameDelimeter = @"\\t\\t";
		/// <summary>
		/// Plain text of the delimiter, for building packets; it is the exact text the
		/// FilenameDelimeter pattern matches.
		/// </summary>
		internal const string FilenameDelimeterForFauxPackets = @"\t\t";

		/// <summary>
		/// Registers a delegate for the SEC channel
		/// </summary>
		/// <param name="client">The client to register the delegate for</param>
		internal static void RegisterDelegate(SecCommunicationChannelBase client)
		{
			client.RegisterCallback("Append", AppendFile);
		}

		private static string[] Split(string toSplit)
		{
			// Exactly one delimiter gives two parts. No delimiter, an empty string or two or more
			// delimiters give a different count and the packet is dropped.
			var split = Regex.Split(toSplit, FilenameDelimeter);
			if (split.Count() != 2)
			{
				return null;
			}

			return split;
		}

		private static void AppendText(string file, string input)
		{
			// File.AppendText creates the file when it does not exist. Disposing per call flushes
			// each line before returning.
			using (var sw = File.AppendText(file))
			{
				sw.WriteLine(input);
			}
		}

		private static void AppendFile(string toAppend)
		{
			var splitCmdinfo = Split(toAppend);

			if (splitCmdinfo == null)
			{
				return;
			}

			// The text before the delimiter is the target path and the text after it is the line
			// appended.
			var file = splitCmdinfo[0];
			var input = splitCmdinfo[1];

			AppendText(file, input);
		}
	}
}
