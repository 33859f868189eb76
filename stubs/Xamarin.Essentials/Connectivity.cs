// Stand-in for the Xamarin.Essentials package (the served one throws off a device): the network state of a device that is online.
using System;

namespace Xamarin.Essentials
{
    /// <summary>
    /// The stand-in device is always on the internet, so ConnectivityChanged keeps its handlers
    /// but never fires.
    /// </summary>
    public static class Connectivity
    {
        private static EventHandler<ConnectivityChangedEventArgs> connectivityChanged;

        /// <summary>The stand-in device is online unless a test takes it offline (SetNetworkAccess).</summary>
        public static NetworkAccess NetworkAccess { get; private set; } = NetworkAccess.Internet;

        /// <summary>For tests: changes the device's network access and raises ConnectivityChanged, as a device would.</summary>
        public static void SetNetworkAccess(NetworkAccess access)
        {
            NetworkAccess = access;
            connectivityChanged?.Invoke(null, new ConnectivityChangedEventArgs(access));
        }

        public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged
        {
            add => connectivityChanged += value;
            remove => connectivityChanged -= value;
        }
    }
}
