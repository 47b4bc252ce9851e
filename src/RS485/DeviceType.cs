/*
 * Provides a closed set of module kinds, each a single shared instance built by the private
 * constructor, so code can compare them by reference. A list index maps back to a type through
 * ParseByIndex, and ListDeviceName returns the names in that same order.
 */
using System.Collections.Generic;
using System.Linq;

namespace PH.Bootloader.RS485
{
    /// <summary>
    /// A kind of power module, with the type code its bootloader answers to Detect.
    /// </summary>
    public class DeviceType
    {
        public static readonly DeviceType DSP_PSU = new DeviceType("DSP_PSU", 1);
        public static readonly DeviceType DSP_PFC = new DeviceType("DSP_PFC", 2);
        public static readonly DeviceType PIC_PSU = new DeviceType("PIC_PSU", 3);
        public static readonly DeviceType PIC_PFC = new DeviceType("PIC_PFC", 4);

        private static readonly DeviceType[] types = { DSP_PSU, DSP_PFC, PIC_PSU, PIC_PFC };

        public string Name { get; private set; }

        /// <summary>
        /// Detect in RS485Bootloader succeeds only when the module answers with this single byte.
        /// </summary>
        public byte Code { get; private set; }

        private DeviceType(string name, byte code)
        {
            this.Name = name;
            this.Code = code;
        }

        public static List<string> ListDeviceName
        {
            // Builds a new list on every read, in the order of the types array.
            get { return types.Select(type => type.Name).ToList( ); }
        }

        public static DeviceType ParseByIndex(int index)
        {
            // Throws IndexOutOfRangeException for any index outside 0 to 3.
            return types[index];
        }
    }
}
