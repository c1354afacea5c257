namespace Melmedex.Addins.Infrastructure.Solving.Sec.Communication
{
	using System;
	using System.Text;
	using Melmedex.Addins.Infrastructure.Solving.Interfaces;

	/// <summary>
	/// Reads the packets a channel receives: the bytes its callbacks give are gathered, cut at the
	/// packet delimiter (the one SecCommunicationClient ends its messages with), and each complete
	/// packet is handed back. A partial packet waits for the next read.
	/// </summary>
	internal class BufferedPacketReader
	{
		internal const string PacketDelimiter = @"\\x\\x";

		private const int BufferSize = 4096;

		private readonly IBufferedPacketReaderCallbacks callbacks;

		private readonly StringBuilder pending = new StringBuilder();

		private readonly Decoder decoder = Encoding.UTF8.GetDecoder();

		internal BufferedPacketReader(IBufferedPacketReaderCallbacks callbacks)
		{
			if (callbacks == null)
			{
				throw new ArgumentNullException("callbacks");
			}

			this.callbacks = callbacks;
		}

		/// <summary>
		/// Reads while the callbacks say there is something to read.
		/// </summary>
		internal void ReadStream()
		{
			while (callbacks.ShouldRead() && ReadOnce())
			{
			}
		}

		/// <summary>
		/// Reads until the end of the stream.
		/// </summary>
		internal void ReadToEndOfStream()
		{
			while (!callbacks.EndOfStream() && ReadOnce())
			{
			}
		}

		private bool ReadOnce()
		{
			var buffer = new byte[BufferSize];
			int read = callbacks.ReadStream(buffer, 0, buffer.Length);
			if (read <= 0)
			{
				return false;
			}

			var chars = new char[decoder.GetCharCount(buffer, 0, read)];
			decoder.GetChars(buffer, 0, read, chars, 0);
			pending.Append(chars);

			string text = pending.ToString();
			int start = 0;
			int end;
			while ((end = text.IndexOf(PacketDelimiter, start, StringComparison.Ordinal)) >= 0)
			{
				string packet = text.Substring(start, end - start);
				start = end + PacketDelimiter.Length;
				if (packet.Length > 0)
				{
					callbacks.ProcessCompletePacket(packet);
				}
			}

			pending.Remove(0, start);
			return true;
		}
	}
}
