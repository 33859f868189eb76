// Stand-in for the Xamarin.Essentials package (the served one throws off a device): the kind of device (phone, tablet, ...).
namespace Xamarin.Essentials
{
    public readonly struct DeviceIdiom
    {
        private readonly string name;

        private DeviceIdiom(string name)
        {
            this.name = name;
        }

        public static DeviceIdiom Phone { get; } = new DeviceIdiom("Phone");

        public override string ToString()
        {
            return name ?? string.Empty;
        }
    }
}
