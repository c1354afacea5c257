// Stand-in for the outside CFX Foundation library: the CUE protocol between an add-in and an
// editor program over a local socket. A message is one line: a four-character code, a space and the
// data, with backslashes and line breaks in the data escaped.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace Melmedex.CFX.Foundation.CUEProtocol
{
    public class CUEProtocol
    {
        public class Message
        {
            public string Code { get; set; }
            public string Data { get; set; }
            public Message(string code, string data) { Code = code; Data = data ?? ""; }

            public override string ToString() { return Code + " " + Data.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r"); }

            public static Message Parse(string line)
            {
                // Codes are four characters ("CCL " ends in a space); the data follows after one space.
                string code = line.Length < 4 ? line : line.Substring(0, 4), raw = line.Length > 5 ? line.Substring(5) : "";
                var data = new StringBuilder();
                for (int i = 0; i < raw.Length; i++)
                {
                    if (raw[i] == '\\' && i + 1 < raw.Length)
                    {
                        char c = raw[++i];
                        data.Append(c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                    }
                    else data.Append(raw[i]);
                }
                return new Message(code, data.ToString());
            }
        }

        private readonly Socket _socket;
        private readonly StreamReader _reader;
        private readonly StreamWriter _writer;

        public CUEProtocol(Socket socket)
        {
            _socket = socket;
            var stream = new NetworkStream(socket, true);
            _reader = new StreamReader(stream, new UTF8Encoding(false));
            _writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
        }

        /// <summary>Blocks until a message arrives; null when the other end closed.</summary>
        public Message ReadMessage()
        {
            string line = _reader.ReadLine();
            return line == null ? null : Message.Parse(line);
        }

        public void WriteMessage(Message message) { lock (_writer) _writer.WriteLine(message.ToString()); }

        public void Close()
        {
            try { _socket.Shutdown(SocketShutdown.Both); } catch (SocketException) { } catch (ObjectDisposedException) { }
            _reader.Dispose();
        }
    }
}
