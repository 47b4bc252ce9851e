using System;
using System.IO;
using System.Linq;

using Net.Core.Communication.Serial.Sync;

namespace PH.Bootloader.RS485.Communication
{
    public enum CommandCode : byte
    {
        Detect = 0x01,
        Erase = 0x02,
        Write = 0x03,
        Verify = 0x04,
        AppCode = 0x05
    }

    /// <summary>
    /// Frame: 0x02, ADDR, CMD, LEN, DATA[LEN], SUM; SUM makes the byte sum of ADDR through SUM zero.
    /// </summary>
    public static class RS485Frame
    {
        public const byte Start = 0x02;

        public static byte[] Build(byte address, CommandCode command, byte[] data)
        {
            byte[] frame = new byte[data.Length + 5];
            frame[0] = Start;
            frame[1] = address;
            frame[2] = (byte)command;
            frame[3] = (byte)data.Length;
            data.CopyTo(frame, 4);
            frame[frame.Length - 1] = (byte)(-frame.Skip(1).Sum(b => b));
            return frame;
        }

        /// <summary>
        /// Sends a request and returns the reply's data; null when nothing came within the
        /// timeout (ms) or the port is closed, and no bytes when the reply is not a good frame
        /// from that address to that command.
        /// </summary>
        public static byte[] Request(ISyncCommunicationPlus comm, byte address, CommandCode command, byte[] data, int timeout)
        {
            byte[] header, rest;
            try {
                comm.Send(Build(address, command, data));
                header = comm.Receive(4, timeout);
                if(header.Length == 0) {
                    return null;
                }
                rest = header.Length < 4 ? new byte[0] : comm.Receive(header[3] + 1, timeout);
            } catch(Exception e) when(e is InvalidOperationException || e is IOException) {
                return null;
            }
            if(header.Length < 4 || header[0] != Start || header[1] != address || header[2] != (byte)command ||
               rest.Length < header[3] + 1 || (byte)header.Skip(1).Concat(rest).Sum(b => b) != 0) {
                return new byte[0];
            }
            return rest.Take(header[3]).ToArray( );
        }
    }
}
