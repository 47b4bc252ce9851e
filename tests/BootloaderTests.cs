/*
 * Tests the bootloader end to end against a Python bus script started by the ChargerBus fixture,
 * which one class instance shares across all its tests. Each test gets a fresh port handler and
 * bootloader. Completions are queued from whichever thread raises them: Parse drains the results
 * of one synchronous parse, and Finish waits for the result that ends a background check or
 * upload. The HEX files are written to the temp directory and built from records whose checksums
 * are computed, covering parse rules, detection outcomes, full uploads, small CAN writes and
 * abort.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Net.Core.Communication.Serial.Sync;
using PH.Bootloader.RS485;
using Xunit;

namespace IntegratedBootloader.Tests
{
    // DSP PSU 2 (0x12) answers as a DSP_PFC; PIC PSU 2 (0x32) is absent; DSP PFC 1 sits behind a CAN agent.
    public class ChargerBus : BusStandIn
    {
        public ChargerBus( ) : base("0x11:1 0x12:2 0x21:2:can 0x31:3") { }
    }

    public class BootloaderTests : IClassFixture<ChargerBus>, IDisposable
    {
        private readonly SerialPortHandler syncComm = new SerialPortHandler( );
        private readonly RS485Bootloader bootloader = new RS485Bootloader( );
        /// <summary>
        /// A blocking queue, because uploads complete on a background thread and Finish has to wait
        /// for them.
        /// </summary>
        private readonly BlockingCollection<Tuple<ProcedureType, BootloadResult>> completed = new BlockingCollection<Tuple<ProcedureType, BootloadResult>>( );
        private readonly List<int> progress = new List<int>( );

        public BootloaderTests(ChargerBus bus)
        {
            // Every test opens its own connection to the fixture's shared port, and Dispose closes
            // it.
            syncComm.Open(bus.Port, 115200);
            bootloader.AssignComPort(syncComm);
            bootloader.ProcedureCompleted += (sender, procType, result) => completed.Add(Tuple.Create(procType, result));
            bootloader.ProcedureProgressChanged += (sender, procType, percentage) => progress.Add(percentage);
        }

        public void Dispose( )
        {
            syncComm.Close( );
        }

        // An Intel HEX line with its checksum.
        private static string Record(string body)
        {
            // The checksum is the negated byte sum, so "00000001" gets FF and produces
            // ":00000001FF".
            byte[] bytes = Enumerable.Range(0, body.Length / 2).Select(i => Convert.ToByte(body.Substring(i * 2, 2), 16)).ToArray( );
            return string.Format(":{0}{1:X2}", body, (byte)-bytes.Sum(b => b));
        }

        private static string HexFile(params string[] lines)
        {
            string path = Path.Combine(Path.GetTempPath( ), Guid.NewGuid( ).ToString("N") + ".hex");
            File.WriteAllLines(path, lines);
            return path;
        }

        // 200 bytes from start: four blocks of 64 bytes, or 25 of 8.
        private static string Image(int start)
        {
            // Each record holds 0x14 = 20 bytes of the value i at start + i * 20, and an
            // end-of-file record follows.
            return HexFile(Enumerable.Range(0, 10)
                .Select(i => Record(string.Format("14{0:X4}00", start + i * 20) + string.Concat(Enumerable.Repeat(i.ToString("X2"), 20))))
                .Concat(new[] { ":00000001FF" }).ToArray( ));
        }

        // Every ProcedureCompleted result of one parse.
        private BootloadResult[] Parse(string deviceName, string path)
        {
            bootloader.ParseHexToMemory(DeviceInformation.ParseByName(deviceName), path);
            // The parse has already finished, so the queue holds exactly its completions, which
            // are read and then drained.
            BootloadResult[] results = completed.Select(step => step.Item2).ToArray( );
            while(completed.TryTake(out _)) { }
            return results;
        }

        // The result that ends a Check or an Upload.
        private BootloadResult Finish( )
        {
            while(true) {
                Tuple<ProcedureType, BootloadResult> step;
                // Fails the test if no step completes within 30 seconds.
                Assert.True(completed.TryTake(out step, 30000));
                // Skips the intermediate successes of an upload so that only the deciding result
                // is returned.
                bool detectedForUpload = step.Item1 == ProcedureType.UploadCheckDevice && step.Item2 == BootloadResult.DetectDevice;
                if(!detectedForUpload && step.Item2 != BootloadResult.FlashErased) {
                    return step.Item2;
                }
            }
        }

        private BootloadResult Upload(string deviceName, bool canAgent)
        {
            DeviceInformation device = DeviceInformation.ParseByName(deviceName);
            bootloader.SetBootloaderType(device.Type);
            bootloader.IsCanAgent = canAgent;
            bootloader.Upload(device);
            return this.Finish( );
        }

        [Fact]
        public void HexRules( )
        {
            // The extended linear address 0x0001 puts the data at 0x10010, inside DSP flash only.
            string good = HexFile(Record("020000040001"), Record("04001000DEADBEEF"), ":00000001FF");
            Assert.Equal(new[] { BootloadResult.MemoryAllocationReady, BootloadResult.ImageFileReady }, this.Parse("DSP PSU 1", good));
            Assert.Equal(new[] { BootloadResult.ImageFileNotExist }, this.Parse("DSP PSU 1", good + ".missing"));
            // This line's bytes sum to 0x4C instead of 0, so the record is rejected.
            Assert.Equal(BootloadResult.ImageFileNotAppCode, this.Parse("DSP PSU 1", HexFile(":04001000DEADBEEF00")).Last( ));
            // The data at 0x10010 falls past the PIC area's end of 0x10000.
            Assert.Equal(BootloadResult.ImageFileNotMatch, this.Parse("PIC PSU 1", good).Last( ));
        }

        [Theory]
        [InlineData("DSP PSU 1", BootloadResult.DetectDevice)]
        [InlineData("PIC PSU 2", BootloadResult.DetectNothing)]
        [InlineData("DSP PSU 2", BootloadResult.DetectFailed)]
        public void CheckDevice(string deviceName, BootloadResult expected)
        {
            DeviceInformation device = DeviceInformation.ParseByName(deviceName);
            bootloader.SetBootloaderType(device.Type);
            bootloader.CheckDevice(device);
            Assert.Equal(expected, this.Finish( ));
        }

        [Fact]
        public void UploadWritesAndVerifiesTheImage( )
        {
            Assert.Equal(BootloadResult.ImageFileReady, this.Parse("PIC PSU 1", Image(0x1000)).Last( ));
            Assert.Equal(BootloadResult.Uploaded, this.Upload("PIC PSU 1", false));
            // The last progress value equals sent * 100 / total with sent equal to total.
            Assert.Equal(100, progress.Last( ));
            Assert.True(bootloader.CheckAppCode(DeviceInformation.ParseByName("PIC PSU 1")));
        }

        [Fact]
        public void CanAgentNodeTakesOnlySmallWrites( )
        {
            Assert.Equal(BootloadResult.ImageFileReady, this.Parse("DSP PFC 1", Image(0x8000)).Last( ));
            // The same parsed image serves both uploads, and the second one detects and erases
            // again before writing.
            Assert.Equal(BootloadResult.UploadFailed, this.Upload("DSP PFC 1", false));
            Assert.Equal(BootloadResult.Uploaded, this.Upload("DSP PFC 1", true));
        }

        [Fact]
        public void AbortStopsTheUploadBeforeItsNextBlock( )
        {
            Assert.Equal(BootloadResult.ImageFileReady, this.Parse("PIC PSU 1", Image(0x1000)).Last( ));
            // The handler aborts during the first block's events, so the loop stops before sending
            // the second block.
            bootloader.UploadInformationChanged += (sender, current, total) => bootloader.Abort( );
            Assert.Equal(BootloadResult.UploadFailed, this.Upload("PIC PSU 1", false));
            // The first block's progress event still fires after Abort, because the flag is
            // checked only at the top of the next pass.
            Assert.Single(progress);
            Assert.False(bootloader.CheckAppCode(DeviceInformation.ParseByName("PIC PSU 1")));
        }
    }
}
