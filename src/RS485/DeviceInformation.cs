/*
 * Holds a fixed table of the eight modules the bootloader can target, each with a display name, a
 * DeviceType, a bus address and the flash range its application occupies. Callers list names by
 * type and look a device up by name. DSP modules cover 0x8000 up to but not including 0x20000, and
 * PIC modules cover 0x1000 up to 0x10000. RS485Bootloader uses AppStart and AppSize both to size
 * its image buffer and to reject HEX data outside that range.
 */
using System.Linq;

namespace PH.Bootloader.RS485
{
    /// <summary>
    /// One module on the bus: its type, bus address and application flash area.
    /// </summary>
    public class DeviceInformation
    {
        private const uint DspAppStart = 0x8000;
        private const int DspAppSize = 0x18000;
        private const uint PicAppStart = 0x1000;
        private const int PicAppSize = 0xF000;

        /// <summary>
        /// Each name here is unique, because ParseByName returns the first match.
        /// </summary>
        private static readonly DeviceInformation[] devices = {
            new DeviceInformation("DSP PSU 1", DeviceType.DSP_PSU, 0x11, DspAppStart, DspAppSize),
            new DeviceInformation("DSP PSU 2", DeviceType.DSP_PSU, 0x12, DspAppStart, DspAppSize),
            new DeviceInformation("DSP PFC 1", DeviceType.DSP_PFC, 0x21, DspAppStart, DspAppSize),
            new DeviceInformation("DSP PFC 2", DeviceType.DSP_PFC, 0x22, DspAppStart, DspAppSize),
            new DeviceInformation("PIC PSU 1", DeviceType.PIC_PSU, 0x31, PicAppStart, PicAppSize),
            new DeviceInformation("PIC PSU 2", DeviceType.PIC_PSU, 0x32, PicAppStart, PicAppSize),
            new DeviceInformation("PIC PFC 1", DeviceType.PIC_PFC, 0x41, PicAppStart, PicAppSize),
            new DeviceInformation("PIC PFC 2", DeviceType.PIC_PFC, 0x42, PicAppStart, PicAppSize)
        };

        public string Name { get; private set; }

        public DeviceType Type { get; private set; }

        public byte Address { get; private set; }

        public uint AppStart { get; private set; }

        public int AppSize { get; private set; }

        private DeviceInformation(string name, DeviceType type, byte address, uint appStart, int appSize)
        {
            this.Name = name;
            this.Type = type;
            this.Address = address;
            this.AppStart = appStart;
            this.AppSize = appSize;
        }

        /// <summary>
        /// Returns names in table order, and an empty array for a type with no entries.
        /// </summary>
        public static string[] GetNameList(DeviceType type)
        {
            return devices.Where(device => device.Type == type).Select(device => device.Name).ToArray( );
        }

        public static DeviceInformation ParseByName(string name)
        {
            // Returns null when no entry has exactly this name, since the comparison is
            // case-sensitive.
            return devices.FirstOrDefault(device => device.Name == name);
        }
    }
}
