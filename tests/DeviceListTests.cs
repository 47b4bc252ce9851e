/*
 * Checks that the type list is in code order 1 to 4, and that each type has devices whose names
 * resolve back to that same type instance.
 */
using PH.Bootloader.RS485;
using Xunit;

namespace IntegratedBootloader.Tests
{
    public class DeviceListTests
    {
        [Fact]
        public void EachTypeListsItsOwnDevices( )
        {
            Assert.Equal(new[] { "DSP_PSU", "DSP_PFC", "PIC_PSU", "PIC_PFC" }, DeviceType.ListDeviceName);
            for(int i = 0; i < DeviceType.ListDeviceName.Count; i++) {
                DeviceType type = DeviceType.ParseByIndex(i);
                Assert.Equal(DeviceType.ListDeviceName[i], type.Name);
                Assert.Equal(i + 1, type.Code);
                string[] names = DeviceInformation.GetNameList(type);
                Assert.NotEmpty(names);
                foreach(string name in names) {
                    // Same compares references, which works because each DeviceType exists as a
                    // single shared instance.
                    Assert.Same(type, DeviceInformation.ParseByName(name).Type);
                }
            }
        }
    }
}
