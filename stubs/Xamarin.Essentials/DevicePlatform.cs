// Stand-in for the Xamarin.Essentials package (the served one throws off a device): the operating system a device runs.
namespace Xamarin.Essentials
{
    public readonly struct DevicePlatform
    {
        private readonly string name;

        private DevicePlatform(string name)
        {
            this.name = name;
        }

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");

        public override string ToString()
        {
            return name ?? string.Empty;
        }
    }
}
