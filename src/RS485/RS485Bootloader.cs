/*
 * Drives one module's bootloader over a shared ISyncCommunicationPlus. ParseHexToMemory runs on
 * the caller's thread and fills a buffer the size of the device's application area from an Intel
 * HEX file. CheckDevice and Upload then run on a background thread. An upload detects the module,
 * erases its flash, writes every block that holds data, and finally sends a byte sum for the
 * module to verify. The comm port, the bootloader type and a parsed image must be set up first.
 * Every outcome is reported through events routed by Raise, and each failure also emits an "Err:"
 * message.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

using Net.Core.Communication.Serial.Sync;

using PH.Bootloader.RS485.Communication;

namespace PH.Bootloader.RS485
{
    /// <summary>
    /// Loads an Intel HEX image and flashes it into a power module over the RS485 bus.
    /// </summary>
    public class RS485Bootloader
    {
        /// <summary>
        /// Both timeouts are in milliseconds and are applied to each Receive; Erase waits with
        /// EraseTimeout, and every other request uses ReplyTimeout.
        /// </summary>
        private const int ReplyTimeout = 1000;
        private const int EraseTimeout = 5000;
        /// <summary>
        /// Puts result lines ("OK:" or "Err:") under the step heading that came before them.
        /// </summary>
        private const string Indent = "           ";

        // Events are raised on the thread that created the bootloader (the window's), when it has
        // a synchronization context.
        private readonly SynchronizationContext context;

        private ISyncCommunicationPlus comm;
        private DeviceType bootloaderType;
        private byte[] memory;      // the application area, 0xFF where the image has no data
        /// <summary>
        /// This is the flash address of memory[0], taken from device.AppStart, and RunUpload adds
        /// each block offset to it.
        /// </summary>
        private uint memoryStart;
        /// <summary>
        /// Abort sets this from the caller's thread, and the upload thread reads it before each
        /// block.
        /// </summary>
        private volatile bool aborted;

        public event MessageShownEventHandler MessageShown;
        public event ProcedureProgressChangedEventHandler ProcedureProgressChanged;
        public event UploadInformationChangedEventHandler UploadInformationChanged;
        public event ProcedureCompletedEventHandler ProcedureCompleted;

        /// <summary>
        /// Write frames carry 8 data bytes instead of 64, to fit one CAN frame.
        /// </summary>
        public bool IsCanAgent { get; set; }

        public RS485Bootloader( )
        {
            // Captured once at construction; when it is null, Raise calls handlers directly on
            // whichever thread is running.
            context = SynchronizationContext.Current;
        }

        public void AssignComPort(ISyncCommunicationPlus comm)
        {
            this.comm = comm;
        }

        public void SetBootloaderType(DeviceType type)
        {
            bootloaderType = type;
        }

        public void ParseHexToMemory(DeviceInformation device, string path)
        {
            this.ShowMessage("\r\nParse image file...\r\n");
            // Runs synchronously, so all ParseImage completions are raised before this method
            // returns. A successful parse raises MemoryAllocationReady and then ImageFileReady.
            this.Complete(ProcedureType.ParseImage, this.ParseHex(device, path));
        }

        public void CheckDevice(DeviceInformation device)
        {
            // Returns at once, and the outcome arrives later through ProcedureCompleted.
            this.RunInBackground(( ) => this.Detect(device, ProcedureType.CheckDevice));
        }

        public void Upload(DeviceInformation device)
        {
            // Cleared before the thread starts, so an Abort from an earlier upload does not stop
            // this one.
            aborted = false;
            this.RunInBackground(( ) => this.RunUpload(device));
        }

        public void Abort( )
        {
            aborted = true;
        }

        public bool CheckAppCode(DeviceInformation device)
        {
            // Blocks the caller for up to ReplyTimeout and raises no events; it is true only for a
            // one-byte reply of 1.
            return IsReply(RS485Frame.Request(comm, device.Address, CommandCode.AppCode, new byte[0], ReplyTimeout), 1);
        }

        private BootloadResult ParseHex(DeviceInformation device, string path)
        {
            if(!File.Exists(path)) {
                return this.Fail(BootloadResult.ImageFileNotExist, "Image file does not exist");
            }
            try {
                // Each parse replaces the buffer, so a failed parse leaves no earlier image
                // behind.
                memory = new byte[device.AppSize];
            } catch(OutOfMemoryException) {
                memory = null;
                return this.Fail(BootloadResult.MemoryAllocationFailed, "Memory allocation failed");
            }
            memoryStart = device.AppStart;
            // Addresses that no record writes stay 0xFF, and RunUpload skips blocks made only of
            // 0xFF.
            for(int i = 0; i < memory.Length; i++) {
                memory[i] = 0xFF;
            }
            this.Complete(ProcedureType.ParseImage, BootloadResult.MemoryAllocationReady);

            uint upperAddress = 0;
            int dataBytes = 0;
            int lineNumber = 0;
            // Blank lines are skipped, and the first invalid record fails the whole parse.
            foreach(string line in File.ReadLines(path)) {
                lineNumber++;
                string text = line.Trim( );
                if(text.Length == 0) {
                    continue;
                }
                byte[] record = ParseRecord(text);
                if(record == null) {
                    return this.Fail(BootloadResult.ImageFileNotAppCode, "Line " + lineNumber + " is not an Intel HEX record");
                }
                int length = record[0];
                int recordType = record[3];
                if(recordType == 0x00) {
                    // Example: an 04 record carrying 0x0001 sets upperAddress to 0x10000, so data
                    // at 0x0010 lands at 0x10010, which is offset 0x8010 in a DSP buffer.
                    long address = upperAddress + (uint)(record[1] << 8 | record[2]);
                    // The end is exclusive. For a PIC device, 0x1000 through 0xFFFF is accepted,
                    // and 0x10010 is rejected.
                    if(address < device.AppStart || address + length > device.AppStart + device.AppSize) {
                        return this.Fail(BootloadResult.ImageFileNotMatch, string.Format("Line {0} writes 0x{1:X} outside the application area", lineNumber, address));
                    }
                    Array.Copy(record, 4, memory, address - device.AppStart, length);
                    dataBytes += length;
                } else if(recordType == 0x01) {
                    // Reading stops at the end-of-file record, and any later lines are not read.
                    break;
                } else if(recordType == 0x02) {
                    // A segment address is shifted by 4, so 0x1000 becomes 0x10000. Types 03 and
                    // 05 pass validation but change nothing.
                    upperAddress = (uint)(record[4] << 8 | record[5]) << 4;
                } else if(recordType == 0x04) {
                    // A linear address supplies the top 16 bits, so 0x0001 becomes 0x10000.
                    upperAddress = (uint)(record[4] << 8 | record[5]) << 16;
                }
            }
            // A file holding only address and end records fails here.
            if(dataBytes == 0) {
                return this.Fail(BootloadResult.ImageFileNotAppCode, "Image file holds no data");
            }
            this.ShowMessage(string.Format("{0}OK: {1} bytes of application code\r\n", Indent, dataBytes));
            return BootloadResult.ImageFileReady;
        }

        /// <summary>
        /// The bytes of one ":LLAAAATT...CC" line, or null when it is not a valid record.
        /// </summary>
        private static byte[] ParseRecord(string line)
        {
            // Eleven characters is a colon plus the five fixed bytes. An odd length means the
            // colon is followed by whole hex pairs.
            if(!line.StartsWith(":") || line.Length < 11 || line.Length % 2 == 0) {
                return null;
            }
            byte[] record = new byte[(line.Length - 1) / 2];
            for(int i = 0; i < record.Length; i++) {
                if(!byte.TryParse(line.Substring(1 + i * 2, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out record[i])) {
                    return null;
                }
            }
            int recordType = record[3];
            bool addressRecord = recordType == 0x02 || recordType == 0x04;
            // The length byte must match the byte count and all bytes must sum to zero mod 256.
            // The type must be 05 or below, and an address record must carry the two bytes that
            // ParseHex reads. Example: ":00000001FF" has five bytes, and 0x01 + 0xFF = 0x100 sums
            // to 0.
            if(record.Length != record[0] + 5 || (byte)record.Sum(b => b) != 0 ||
               recordType > 0x05 || (addressRecord && record[0] != 2)) {
                return null;
            }
            return record;
        }

        private bool Detect(DeviceInformation device, ProcedureType procType)
        {
            this.ShowMessage("Detect device...\r\n");
            // Null means no reply bytes or a closed port, and it gives DetectNothing. An empty
            // array from a malformed frame, or any other code, gives DetectFailed.
            byte[] reply = RS485Frame.Request(comm, device.Address, CommandCode.Detect, new byte[0], ReplyTimeout);
            BootloadResult result;
            if(reply == null) {
                result = this.Fail(BootloadResult.DetectNothing, "No reply from " + device.Name);
            } else if(!IsReply(reply, bootloaderType.Code)) {
                result = this.Fail(BootloadResult.DetectFailed, device.Name + " is not a " + bootloaderType.Name);
            } else {
                this.ShowMessage(string.Format("{0}OK: {1} detected\r\n", Indent, device.Name));
                result = BootloadResult.DetectDevice;
            }
            // The caller chooses the procedure type, so a detect made during an upload reports
            // UploadCheckDevice.
            this.Complete(procType, result);
            return result == BootloadResult.DetectDevice;
        }

        private void RunUpload(DeviceInformation device)
        {
            // Detect, erase, write and verify run in that order, and each failure raises its
            // completion and skips the remaining steps.
            if(!this.Detect(device, ProcedureType.UploadCheckDevice)) {
                return;
            }

            this.ShowMessage("Erase flash...\r\n");
            // Erase succeeds only on a one-byte reply of 0, which Write and Verify also require.
            if(!IsReply(RS485Frame.Request(comm, device.Address, CommandCode.Erase, new byte[0], EraseTimeout), 0)) {
                this.Complete(ProcedureType.EraseFlash, this.Fail(BootloadResult.EraseFlashFailed, "Flash was not erased"));
                return;
            }
            this.ShowMessage(Indent + "OK: Flash erased\r\n");
            this.Complete(ProcedureType.EraseFlash, BootloadResult.FlashErased);

            this.ShowMessage("Write image...\r\n");
            int blockSize = IsCanAgent ? 8 : 64;
            List<ArraySegment<byte>> blocks = new List<ArraySegment<byte>>( );
            // Blocks sit at fixed offsets from memoryStart, and only the last one can be shorter.
            // Example: 200 bytes at the start of a PIC image give blocks at offsets 0, 64, 128 and
            // 192, so total is 256, because the partly filled last block is sent in full.
            for(int offset = 0; offset < memory.Length; offset += blockSize) {
                ArraySegment<byte> block = new ArraySegment<byte>(memory, offset, Math.Min(blockSize, memory.Length - offset));
                if(block.Any(b => b != 0xFF)) {
                    blocks.Add(block);
                }
            }
            // Computed before sending so that every progress value shares the same denominator.
            long total = blocks.Sum(block => (long)block.Count);
            long sent = 0;
            uint sum = 0;
            foreach(ArraySegment<byte> block in blocks) {
                // Checked only between blocks, so a block already being written completes. An
                // abort after the last block does not stop Verify.
                if(aborted) {
                    this.Complete(ProcedureType.Upload, this.Fail(BootloadResult.UploadFailed, "Upload aborted"));
                    return;
                }
                uint address = memoryStart + (uint)block.Offset;
                // The 4-byte address goes first, most significant byte first, so 0x1040 becomes 00
                // 00 10 40.
                byte[] data = BigEndian(address).Concat(block).ToArray( );
                if(!IsReply(RS485Frame.Request(comm, device.Address, CommandCode.Write, data, ReplyTimeout), 0)) {
                    this.Complete(ProcedureType.Upload, this.Fail(BootloadResult.UploadFailed, string.Format("Write at 0x{0:X} failed", address)));
                    return;
                }
                sent += block.Count;
                // The sum covers every byte sent, padding included, and it is what Verify sends.
                sum += (uint)block.Sum(b => b);
                this.Raise(( ) => UploadInformationChanged?.Invoke(this, sent, total));
                // Example: after the first of four 64-byte blocks this gives 64 * 100 / 256 = 25,
                // and after the last it gives 100.
                this.Raise(( ) => ProcedureProgressChanged?.Invoke(this, ProcedureType.Upload, (int)(sent * 100 / total)));
            }
            this.ShowMessage(string.Format("{0}OK: {1} bytes written\r\n", Indent, sent));

            this.ShowMessage("Verify image...\r\n");
            if(!IsReply(RS485Frame.Request(comm, device.Address, CommandCode.Verify, BigEndian(sum), ReplyTimeout), 0)) {
                this.Complete(ProcedureType.Upload, this.Fail(BootloadResult.UploadFailed, "Verify failed"));
                return;
            }
            this.ShowMessage(Indent + "OK: Image verified\r\n");
            this.Complete(ProcedureType.Upload, BootloadResult.Uploaded);
        }

        private static bool IsReply(byte[] reply, byte value)
        {
            // This rejects both null (no answer) and the empty array that marks a bad frame.
            return reply != null && reply.Length == 1 && reply[0] == value;
        }

        private static byte[] BigEndian(uint value)
        {
            return new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
        }

        private void RunInBackground(ThreadStart work)
        {
            // A background thread does not keep the process alive on exit, and nothing waits for
            // it to finish.
            Thread thread = new Thread(work);
            thread.IsBackground = true;
            thread.Start( );
        }

        private BootloadResult Fail(BootloadResult result, string reason)
        {
            // Returns the result unchanged, so callers can pass Fail's return value straight to
            // Complete.
            this.ShowMessage(string.Format("{0}Err: {1}!!\r\n", Indent, reason));
            return result;
        }

        private void ShowMessage(string message)
        {
            this.Raise(( ) => MessageShown?.Invoke(this, message));
        }

        private void Complete(ProcedureType procType, BootloadResult result)
        {
            this.Raise(( ) => ProcedureCompleted?.Invoke(this, procType, result));
        }

        private void Raise(Action action)
        {
            if(context != null) {
                // Send blocks the worker until the handler has run on the context's thread, so
                // events arrive in order and the upload waits for each one.
                context.Send(state => action( ), null);
            } else {
                action( );
            }
        }
    }
}
