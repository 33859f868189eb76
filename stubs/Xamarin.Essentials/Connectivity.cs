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

        public static NetworkAccess NetworkAccess => NetworkAccess.Internet;

        public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged
        {
            add => connectivityChanged += value;
            remove => connectivityChanged -= value;
        }
    }
}
