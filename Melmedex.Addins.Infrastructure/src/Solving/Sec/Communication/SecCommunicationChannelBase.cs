using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Melmedex.Addins.Infrastructure.Solving.Interfaces;
using Melmedex.Addins.Infrastructure.Utilities;

namespace Melmedex.Addins.Infrastructure.Solving.Sec.Communication
{
    /// <summary>
    /// Abstract base class for communcation with the SEC, where 'channel' refers to 
    /// the underlying method of communcation (RSM, Files, Sockets, Whatever).
    /// 
    /// There are two main ways to use this class. The first is to register callback functions via
    /// <see cref="RegisterCallback(string,PacketHandlerFunction)"/>, which will be called with the incoming packets.
    /// The second way is to instantiate a derived class of <see cref="ISecPacketHandler"/> and register it via
    /// <see cref="RegisterCallback(string,ISecPacketHandler)"/>, which will be serviced by the background channel and facilitate 
    /// direct communication with an implementing interface.
    /// </summary>
    public abstract class SecCommunicationChannelBase : IDisposable
    {
        /// <summary>
        /// Delay between start attempts. Start(10) makes at most 10 attempts, sleeping 1000 ms
        /// after each failure, so it takes about 10 s plus RealStart time.
        /// </summary>
        private const int TimeoutRetryDelay = 1000;

        private readonly string workingDirectory;
        /// <summary>
        /// One handler per key. Later registrations for the same key throw rather than replace.
        /// </summary>
        private readonly Dictionary<string, ISecPacketHandler> callBackDict;
        private bool hasStarted;

        /// <summary>
        /// Taken around handler lookups only. Handlers are called after it is released.
        /// </summary>
        private readonly object callbackDictLock = new object();

        /// <summary>
        /// Constructor which takes the path to the working directory to advertise on. This object also reserves
        /// the right to create files in the working directory as needed, such as a shared file advertising ports or
        /// or network connections.
        /// </summary>
        /// <param name="workingDirectory">The path to the working directory</param>
        protected SecCommunicationChannelBase(string workingDirectory)
        {
            hasStarted = false;
            this.workingDirectory = workingDirectory;
            callBackDict = new Dictionary<string, ISecPacketHandler>();
        }

        /// <summary>
        /// Gets a value specifying whether the server has been started or not.
        /// </summary>
        public bool IsStarted
        {
            get
            {
                return hasStarted;
            }
        }

        /// <summary>
        /// Property used by derived classes to 
        /// get the location of the working directory.
        /// </summary>
        protected string WorkingDirectory
        {
            get
            {
                return workingDirectory;
            }
        }

        /// <summary>
        /// Initializes the background mechanism, whatever this channel may consist of.
        /// </summary>
        public abstract void Initialize();

        /// <summary>
        /// Shuts down the background mechanism, whatever mechanism is being used to facilitate communcation.
        /// </summary>
        public abstract void Shutdown();

        /// <summary>
        /// Attempts to start communications by repeatedly calling <see cref="Start()"/> every 
        /// <see cref="TimeoutRetryDelay"/> milliseconds until <paramref name="timeout"/> seconds have passed.
        /// </summary>
        /// <param name="timeout">The amount of time, in seconds, to wait until timeout occurs.</param>
        /// <returns>True if succcessful during the given timeout, false otherwise.</returns>
        public bool Start(int timeout)
        {
            if (!(hasStarted))
            {
                // A timeout of zero or less makes no attempt and returns false.
                for (var i = 0; i < timeout; i++)
                {
                    if (Start())
                    {
                        return true;
                    }

                    // Also sleeps after the last failed attempt before returning false.
                    System.Threading.Thread.Sleep(TimeoutRetryDelay);
                }

                return false;
            }

            // Reached only when the channel is already started.
            throw new InvalidOperationException("The Channel failed to start for some reason. Check your means of connecting to RSM.");
        }

        /// <summary>
        /// Starts communications if not already started. Will throw an <see cref="InvalidOperationException"/> if already started.
        /// </summary>
        /// <returns><c>true</c> if end point started successfully, <c>false</c> otherwise.</returns>
        public bool Start()
        {
            if (IsStarted)
            {
                throw new InvalidOperationException("This Channel has already been started. Close it, then start it again, or create a new one.");
            }

            if (RealStart())
            {
                // The flag is set only after RealStart succeeds, so a failed attempt leaves the
                // channel restartable.
                hasStarted = true;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Shuts down this Class's facilities to listen for incoming messages.
        /// </summary>
        public void StopCommunication()
        {
            if (!IsStarted)
            {
                throw new InvalidOperationException("This Channel was already stopped.");
            }

            // Cleared before RealStopCommunication, so IsStarted is false even if that call
            // throws.
            hasStarted = false;
            RealStopCommunication();
        }

        /// <summary>
        /// Registers a callback func for a packet with the specified key. If an incoming packet
        /// exists that matches the key from the sec, then the callback will be fired and the packet passed
        /// to it via the registered function.
        /// </summary>
        /// <example>
        /// RegisterCallback ("Test", (test) => { WriteToInfoListing ("Test Called sec Packet Handling"); });
        /// </example>
        /// <param name="key">
        /// The key to register the callback into. If a packet is received from the sec that contains the same
        /// key, the passed packet will be subsequently passed to the packet handler function.
        /// </param>
        /// <param name="packetHandlerFunction">
        /// The function that will be called when the packet is read from the file service.
        /// </param>
        public void RegisterCallback(string key, PacketHandlerFunction packetHandlerFunction)
        {
            RegisterCallback(key, new SecFunctionHandler(packetHandlerFunction));
        }

        /// <summary>
        /// Registers a <see cref="ISecPacketHandler"/> object to the specified key. If an incoming packet
        /// exists that matches the key from the sec, then the <see cref="ISecPacketHandler.HandlePacket"/> method will
        /// be called with the packet data passed in on a background thread.
        /// </summary>
        /// <param name="key">
        /// The key to register the callback into. If a packet is received from the sec that contains the same
        /// key, the passed packet will be subsequently passed to the packet handler function.
        /// </param>
        /// <param name="packetHandlerObject">
        /// The callback object to register to the key
        /// </param>
        public void RegisterCallback(string key, ISecPacketHandler packetHandlerObject)
        {
            // An empty key is rejected the same way as a null one.
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentNullException("key");
            }

            if (packetHandlerObject == null)
            {
                throw new ArgumentNullException("packetHandlerObject");
            }

            // Duplicate keys throw. In the collection overloads, keys registered before the
            // duplicate stay registered.
            lock (callbackDictLock)
            {
                if (callBackDict.ContainsKey(key))
                {
                    throw new InvalidOperationException("A handler is already register for the key : " + key);
                }

                callBackDict.Add(key, packetHandlerObject);
            }
        }

        /// <summary>
        /// Registers a collection of packet handler functions to be called for the key of the packet handler.
        /// </summary>
        /// <param name="handlerCollection">The collection of handlers to register</param>
        public void RegisterCollectionOfCallbackFunctions(IEnumerable<KeyValuePair<string, PacketHandlerFunction>> handlerCollection)
        {
            // A null collection registers nothing and does not throw.
            if (handlerCollection == null)
            {
                return;
            }

            foreach (var kvp in handlerCollection)
            {
                RegisterCallback(kvp.Key, kvp.Value);
            }
        }

        /// <summary>
        /// Registers a collection of packet handler objects to be called for the key of the packet handler.
        /// </summary>
        /// <param name="handlerCollection">The collection of handlers to register</param>
        public void RegisterCollectionOfCallbackObjects(IEnumerable<KeyValuePair<string, ISecPacketHandler>> handlerCollection)
        {
            if (handlerCollection == null)
            {
                return;
            }

            foreach (var kvp in handlerCollection)
            {
                RegisterCallback(kvp.Key, kvp.Value);
            }
        }

        /// <summary>
        /// Called by a <see cref="SecCommunicationClient"/> when a package comes in
        /// containing a specified key. <see cref="ISecPacketHandler.HandlePacket"/> will be called
        /// on the <see cref="ISecPacketHandler"/> with the specified key with <c>payload</c>.
        /// </summary>
        /// <param name="key">The key of the package</param>
        /// <param name="packet">The payload of the package</param>
        protected void ProcessPacket(string key, string packet)
        {
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentNullException("key");
            }

            // The handler is resolved under the lock and invoked outside it, on the calling
            // thread. A packet with no registered key is dropped.
            var package = default(PacketPackage);
            var shouldCallCallback = false;
            lock (callbackDictLock)
            {
                if (callBackDict.ContainsKey(key))
                {
                    package = new PacketPackage(packet, callBackDict[key]);
                    shouldCallCallback = true;
                }
            }

            if (shouldCallCallback)
            {
                DoProcessPackage(package);
            }
        }

        /// <summary>
        /// Called by the <see cref="SecCommunicationClient"/> when a collection of packets come in
        /// containing specified keys. <see cref="ISecPacketHandler.HandlePacket"/> will be called
        /// on the <see cref="ISecPacketHandler"/> with each key being examined, with this packet payload of 
        /// <paramref name="packets"/>.
        /// </summary>
        /// <param name="packets">The collection of package keys and payloads</param>
        protected void ProcessPacketCollection(IEnumerable<KeyValuePair<string, string>> packets)
        {
            // Every key is validated before any packet is dispatched. The sequence is enumerated
            // here and again below, so it must yield the same items each time.
            foreach (var pair in packets)
            {
                if (string.IsNullOrEmpty(pair.Key))
                {
                    throw new ArgumentException("packets can not contain a pair with an empty key");
                }
            }

            IEnumerable<PacketPackage> packageCollection = null;

            lock (callbackDictLock)
            {
                // Pairs whose key has no handler are dropped.
                var filteredTuples = FunctionalOperations.Filter((pair => callBackDict.ContainsKey(pair.Key)), packets);
                if (filteredTuples.Count() > 0)
                {
                    packageCollection =
                        FunctionalOperations.MapWithTypeChange(
                            (pair => new PacketPackage(pair.Value, callBackDict[pair.Key])), filteredTuples);
                }
            }

            // When no key matched, no handler is called.
            if (packageCollection != null)
            {
                DoProcessPackageCollection(packageCollection);
            }
        }

        private static void DoProcessPackage(PacketPackage package)
        {
            // A single package takes the same dispatch path as a collection.
            DoProcessPackageCollection(Melmedex.Utilities.ListOperations.Create(new[] { package }));
        }

        /// <summary>
        /// A disabled handler's packet is dropped, not queued. Packages are handled in sequence
        /// order on the calling thread.
        /// </summary>
        private static void DoProcessPackageCollection(IEnumerable<PacketPackage> packageCollection)
        {
            // Iterate over the packages
            foreach (var package in packageCollection)
            {
                // Try to call the callback associated with the key of the incoming packet
                if (package.CallbackObject.Enabled)
                {
                    package.CallbackObject.HandlePacket(package.Packet);
                }
            }
        }

        /// <summary>
        /// Dispose method used to clean up all 'managed' resources in this class.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Pefroms necessary cleanup of objects created in this class.
        /// </summary>
        /// <param name="disposing">Flag denoting whether or not this is being called as a result of <see cref="Dispose()"/>. Disposable
        /// resources will not be disposed if this value is false.</param>
        protected abstract void Dispose(bool disposing);

        /// <summary>
        /// Sets the channel hook for this channel. The implementing class is responsible for calling the <c>SetOnChannel</c>
        /// method on the <see cref="IChannelHook" />.
        /// </summary>
        /// <param name="channelHook">The channel hook to set for this channel.</param>
        protected internal virtual void SetChannelHook(IChannelHook channelHook)
        {
            channelHook.SetOnChannel(this);
        }

        /// <summary>
        /// Implements the underlying start mechanism of the communication server.
        /// </summary>
        /// <returns><c>True</c> is able to start successfully, <c>False</c> otherwise.</returns>
        protected abstract bool RealStart();

        /// <summary>
        /// Implements the underlying shutdown mechanism of the communication server.
        /// </summary>
        protected abstract void RealStopCommunication();

        /// <summary>
        /// Performs teardown and cleanup that must happen, no matter whether the
        /// channel has been exercised or not
        /// </summary>
        protected abstract void PerformMandatoryCleanUp();

        /// <summary>
        /// Pairs a payload with the handler resolved when the packet was looked up.
        /// </summary>
        private struct PacketPackage
        {
            public readonly string Packet;
            public readonly ISecPacketHandler CallbackObject;

            public PacketPackage(string packet, ISecPacketHandler callbackObject)
            {
                Packet = packet;
                CallbackObject = callbackObject;
            }
        }
    }
}
