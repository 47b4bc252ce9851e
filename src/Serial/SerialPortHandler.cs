/*
 * Implements the request-and-wait channel on an 8N1 SerialPort. Open reports success or failure
 * through StatusChanged instead of throwing, and it records the baud rate, which Send uses to
 * compute the quiet gap before each frame. Receive assembles exactly the requested byte count
 * within one overall deadline and returns fewer bytes when that deadline runs out.
 */
using System;
using System.Diagnostics;
using System.IO.Ports;
using System.Threading;

namespace Net.Core.Communication.Serial.Sync
{
    /// <summary>
    /// ISyncCommunicationPlus over a serial port, 8N1.
    /// </summary>
    public class SerialPortHandler : ISyncCommunicationPlus
    {
        private SerialPort port;
        private int baudRate;

        public event CommStatusChangedEventHandler StatusChanged;

        public bool TxSilenceEnable { get; set; }

        public bool IsOpen
        {
            get { return port != null && port.IsOpen; }
        }

        public void Open(string portName, int baudRate)
        {
            // Reopening first closes any open port, which raises Closed before the new status.
            this.Close( );
            try {
                port = new SerialPort(portName, baudRate, Parity.None, 8, StopBits.One);
                port.Open( );
            } catch(Exception) {
                // A missing, busy or refused port is reported, never thrown to the window.
                port = null;
                this.OnStatusChanged(SyncCommStatus.OpenFailed);
                return;
            }
            // Stored only after a successful open, because Send's silence delay depends on it.
            this.baudRate = baudRate;
            this.OnStatusChanged(SyncCommStatus.Opened);
        }

        public void Close( )
        {
            // A second Close, or a Close on a port that never opened, raises no event.
            if(!this.IsOpen) {
                return;
            }
            port.Close( );
            this.OnStatusChanged(SyncCommStatus.Closed);
        }

        public void Send(byte[] data)
        {
            if(TxSilenceEnable) {
                // 3.5 characters of 10 bits each.
                Thread.Sleep((int)Math.Ceiling(35000.0 / baudRate));
                // Drops stale bytes so that the next Receive reads only the reply to this frame.
                port.DiscardInBuffer( );
            }
            port.Write(data, 0, data.Length);
        }

        public byte[] Receive(int count, int timeout)
        {
            byte[] buffer = new byte[count];
            int received = 0;
            Stopwatch watch = Stopwatch.StartNew( );
            while(received < count) {
                // The remaining time shrinks with each pass, so the call as a whole never waits
                // much past the timeout, however the bytes trickle in.
                int left = timeout - (int)watch.ElapsedMilliseconds;
                if(left <= 0) {
                    break;
                }
                port.ReadTimeout = left;
                try {
                    // Read can return fewer bytes than requested, so the loop continues from the
                    // current offset.
                    received += port.Read(buffer, received, count - received);
                } catch(TimeoutException) {
                    break;
                }
            }
            // On timeout the array shrinks to what arrived, and it can be empty.
            Array.Resize(ref buffer, received);
            return buffer;
        }

        private void OnStatusChanged(SyncCommStatus status)
        {
            StatusChanged?.Invoke(status);
        }
    }
}
