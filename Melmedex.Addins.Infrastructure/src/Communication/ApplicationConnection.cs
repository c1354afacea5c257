using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;


namespace Melmedex.Addins.Infrastructure.Communication
{
    /// <summary>
    /// Each instance reserves a random port from 28900 to 29999 in a static set shared by every
    /// connection; derived types supply Connect, Disconnect and IsAlive.
    /// </summary>
    public abstract class ApplicationConnection : IDisposable
    {
        /// <summary>
        /// Gets the port number that is being used for remote connection.
        /// </summary>
        public int Port => _port;

        /// <summary>
        /// Gets the name of the host used for the remote connection.
        /// </summary>
        public string Host => _host;

        /// <summary>
        /// Creates a new ApplicationConnection for sending and receiving commands/queries as well as receiving notifications from
        /// another application.
        /// </summary>
        public ApplicationConnection()
        {
            // Just assign the next available port number
            _port = GetAvailablePort(BASE_PORT, MAX_PORT, PORTS);

            // -1 comes back only when the shared set already holds every port in the range.
            if (_port == -1)
            {
                throw new UserReadableFailureException(Message.Format("Unable to get an available port for application."));
            }

            // Recording the port keeps later instances from drawing the same number.
            PORTS.Add(_port);
        }

        /// <summary>
        /// Connects to the client application.
        /// </summary>
        /// <returns>True if a connection was made, false if it could not be made (for example if the client is no longer available).</returns>
        public bool Connect()
        {
            return Connect(_host, _port);
        }

        /// <summary>
        /// Disposes of ApplicationConnection, by calling Disconnect method.
        /// </summary>
        public void Dispose()
        {
            Disconnect();
            PORTS.Remove(_port);
        }

        /// <summary>
        /// Picks a port outside the shared set but does not add it, so repeated calls can return
        /// the same number.
        /// </summary>
        public static int GetPort()
        {
            return GetAvailablePort(BASE_PORT, MAX_PORT, PORTS);
        }

        private static int GetAvailablePort(int basePort, int maxPort, HashSet<int> usedPorts)
        {
            int port = -1;

            // Random.Next excludes its upper bound, so the range holds maxPort - basePort ports
            // (1100 here); once the set is that full no draw is made, which also keeps the loop
            // from spinning forever.
            if (usedPorts.Count < (maxPort - basePort))
            {
                Random random = new Random();
                do
                {
                    port = random.Next(basePort, maxPort);
                } while (usedPorts.Contains(port));
            }

            return port;
        }

        protected abstract bool Connect(string host, int port);

        public abstract void Disconnect();

        public abstract bool IsAlive();

        const int CONNECTION_TIMEOUT = 300000;
        const int BASE_PORT = 28900;
        const int MAX_PORT = 30000;

        private static HashSet<int> PORTS = new HashSet<int>();
        private string _host = "localhost";
        private int _port = -1;
    }
}
