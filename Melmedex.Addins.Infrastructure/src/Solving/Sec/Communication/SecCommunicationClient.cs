using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

using Melmedex.Addins.Infrastructure.Solving.Progress.Interfaces;
using Melmedex.Utilities;

namespace Melmedex.Addins.Infrastructure.Solving.Sec.Communication
{
    /// <summary>
    /// This is the sec client class that handles the network communication.
    /// It determines the network configuration based off of the configuration file and attempts to connect to a given socket.
    /// Once connected, messages can be sent to the solve, and incoming communication packages from the solve,
    /// which use a tag based syntax, can be peeked at and read.
    /// </summary>
    public class SecCommunicationClient : IDisposable
    {
        #region Fields

        /// <summary>
        /// Configuration keys for the host and the port; the port is read under "Socket".
        /// </summary>
        internal const String SettingNameServer = "Server";
        internal const String SettingNamePort = "Socket";
        internal const String SettingDelimiter = "=";
        /// <summary>
        /// Verbatim string, so the backslashes are literal characters. GetSplitPacket splits on its
        /// first occurrence.
        /// </summary>
        internal const String TagSeperatorString = @"\T\A\G";

        /// <summary>
        /// Verbatim string appended to every outgoing message.
        /// </summary>
        private const String MessageDelimeter = @"\\x\\x";
        /// <summary>
        /// Number of connect attempts in StartTest, 500 ms apart, so about 2.5 s of waiting in all.
        /// </summary>
        private const int DefaultConnectionTimeout = 5;
        /// <summary>
        /// Size of the peek buffer. Peek only tests for pending data and discards what it copies.
        /// </summary>
        private const int BufferSize = 2048;

        private readonly IDirectProgressConnectionCallback directProgressConnectionCallback;

        private bool isConnected;

        private TcpClient sock;

        private bool disposed;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether [connected].
        /// </summary>
        /// <value><c>true</c> if [connected]; otherwise, <c>false</c>.</value>
        public bool Connected
        {
            get
            {
                return isConnected;
            }
            set
            {
                isConnected = value;
            }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SecCommunicationClient" /> class.
        /// </summary>
        public SecCommunicationClient()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SecCommunicationClient" /> class.
        /// </summary>
        /// <param name="directProgressConnectionCallback">The direct progress connection callback.</param>
        public SecCommunicationClient(IDirectProgressConnectionCallback directProgressConnectionCallback)
        {
            this.directProgressConnectionCallback = directProgressConnectionCallback;
        }

        #endregion

        #region Static

        /// <summary>
        /// Reads the configuration file.
        /// </summary>
        /// <param name="configFilePath">The config file path.</param>
        /// <returns>Dictionary&lt;String, String&gt;.</returns>
        /// <exception cref="System.InvalidOperationException">The specified configuration file doth not exist.</exception>
        public static Dictionary<String, String> ReadConfiguration(string configFilePath)
        {
            // If the passed file does not exist, throw a reasonable error.
            if (!File.Exists(configFilePath))
            {
                throw new InvalidOperationException("The specified configuration file doth not exist.");
            }

            // Each line is split at its first '=' only, so values may contain '='. A line without
            // '=', including a blank line, throws IndexOutOfRangeException. A repeated key throws
            // ArgumentException.
            var configuration = new Dictionary<String, String>();

            // Read the configuration file.
            var configLines = File.ReadAllLines(configFilePath);

            // Iterate the lines.
            foreach (var curLine in configLines)
            {
                // We know it is a key value pair with an equal delimiter, so split the string.
                var keyValue = curLine.Split("=".ToCharArray(), 2);

                // Add the key value pair to the configuration file.
                configuration.Add(keyValue[0].Trim(), keyValue[1].Trim());
            }

            return configuration;
        }

        /// <summary>
        /// Splits at the first separator, for example "abc" + tag + "x" gives key "abc" and value
        /// "x". The value may contain more separators. A packet without the separator throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static KeyValuePair<String, String> GetSplitPacket(String packet)
        {
            // Determine the packet syntax location.
            int packetSyntaxLocation = packet.IndexOf(TagSeperatorString, StringComparison.Ordinal);

            // Grab the data starting at 0 and going until the tag sytax location.
            String key = packet.Substring(0, packetSyntaxLocation);

            // Grab the data starting after the packet syntax location and going until the end of the string.
            String value = packet.Substring(packetSyntaxLocation + TagSeperatorString.Length);

            return new KeyValuePair<string, string>(key, value);
        }

        #endregion Static

        /// <summary>
        /// Sends the message.
        /// </summary>
        public bool SendMessage(string message)
        {
            if (!Connected)
            {
                return false;
            }
            // ASCII encoding turns characters outside ASCII into '?'.
            byte[] msg = Encoding.ASCII.GetBytes(message + MessageDelimeter);

            try
            {
                sock.GetStream().Write(msg, 0, msg.Length);
            }
            catch (SocketException)
            {
                // Connected is cleared before Stop, so the closing message Stop sends returns at
                // once instead of writing again.
                Connected = false;
                Stop();
                return false;
            }
            catch (IOException)
            {
                Connected = false;
                Stop();
                return false;
            }
            catch (InvalidOperationException)
            {
                // Leaves Connected unchanged.
                return false;
            }
            catch (NullReferenceException) // If the sock variable is null.
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Starts the socket with a file.
        /// </summary>
        /// <param name="pathToConfigFile">The path to configuration file.</param>
        /// <returns><c>true</c> if the connection was started, <c>false</c> otherwise.</returns>
        public bool StartWithFile(string pathToConfigFile)
        {
            // Check if the config file path exists.
            if (!File.Exists(pathToConfigFile))
            {
                // A missing file returns false here instead of the exception ReadConfiguration
                // would throw.
                return false;
            }
            // Set the connected boolean to false.
            Connected = false;
            // Read the configuration file.
            var configuration = ReadConfiguration(pathToConfigFile);

            // Make sure the port can be converted to an int.
            int port;
            // A missing "Socket" or "Server" entry throws KeyNotFoundException.
            if (!Int32.TryParse(configuration[SettingNamePort], out port))
            {
                throw new Melmedex.Core.Commands.UserReadableFailureException("Port passed to the socket is not able to be converted to an integer.");
            }

            // Connect to the network configuration..
            if (directProgressConnectionCallback != null)
            {
                // The callback is given the server before the connect attempt, and is called even
                // if the connect fails.
                directProgressConnectionCallback.Connect(configuration[SettingNameServer]);
            }

            // return true if we started
            return Start(configuration[SettingNameServer], port);
        }

        /// <summary>
        /// Makes a single attempt. On failure it returns false and leaves Connected unchanged.
        /// </summary>
        public bool Start(string ip, int port)
        {
            try
            {
                sock = new TcpClient(ip, port);
                Connected = true;
                return true;
            }
            catch (SocketException)
            {
            }
            return false;
        }

        public void Stop()
        {
            try
            {
                // Stop never clears Connected; callers do that first. A null socket surfaces as
                // NullReferenceException and is ignored.
                SendMessage("Closing Connection.");
                sock.Close();
                sock = null;
            }
            catch (SocketException)
            {
                sock = null;
            }
            catch (NullReferenceException)
            {
            }
        }

        public bool Peek()
        {
            if (!Connected)
            {
                return false;
            }
            var tempbuffer = new Byte[BufferSize];
            // Limits how long the peek may block, in milliseconds.
            sock.Client.ReceiveTimeout = 50;
            try
            {
                var size = sock.Client.Receive(tempbuffer,
                                               BufferSize,
                                               SocketFlags.Peek);
                if (size > 0)
                {
                    return true;
                }
                return false;
            }
            catch (SocketException e)
            {
                if (e.SocketErrorCode == SocketError.TimedOut || e.SocketErrorCode == SocketError.WouldBlock)
                {
                    return false;
                }
                Connected = false;
                Stop();
                return false;
            }
            catch (IOException e)
            {
                Connected = false;
                Stop();
                return false;
            }
        }

        public int GetMessages(Byte[] buffer, int offset, int count)
        {
            if (!Connected)
            {
                return 0;
            }
            NetworkStream s = sock.GetStream();
            s.ReadTimeout = 3000;

            int size = 0;
            try
            {
                size = s.Read(buffer, offset, count);
            }
            catch (SocketException e)
            {
                Connected = false;
                Stop();
                throw;
            }
            catch (IOException e)
            {
                Connected = false;
                Stop();
                throw;
            }
            // May be fewer bytes than requested, so one message can span several reads.
            return size;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Stops the connection only on the first explicit dispose.
            if (disposing && !disposed)
            {
                Stop();
            }

            disposed = true;
        }
        /// <summary>
        /// Up to five connect attempts with 500 ms between failures.
        /// </summary>
        internal bool StartTest(string ip, int port)
        {
            var maxRetry = DefaultConnectionTimeout;
            while (maxRetry > 0)
            {
                try
                {
                    sock = new TcpClient(ip, port);
                    Connected = true;
                    return true;
                }
                catch (SocketException)
                {
                    System.Threading.Thread.Sleep(500);
                    --maxRetry;
                }
            }
            return false;
        }
    }
}
