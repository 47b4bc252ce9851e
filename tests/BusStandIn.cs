/*
 * Starts the Python bus script on a fresh temp path that serves as the port name for one test
 * class, waits for that path to appear, and on Dispose kills the process and deletes the path. The
 * nodes string goes to the script unchanged.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace IntegratedBootloader.Tests
{
    /// <summary>
    /// Runs stubs/rs485_device.py on a port of its own for the tests of one class.
    /// </summary>
    public abstract class BusStandIn : IDisposable
    {
        private readonly Process process;

        public string Port { get; private set; }

        protected BusStandIn(string nodes)
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the build output directory until it finds the folder that holds the
            // script. Trimming the trailing slash makes GetDirectoryName return the parent.
            while(!File.Exists(Path.Combine(root, "stubs", "rs485_device.py"))) {
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            }
            Port = Path.Combine(Path.GetTempPath( ), "rs485-" + Guid.NewGuid( ).ToString("N"));
            process = Process.Start(new ProcessStartInfo("python3", string.Format("\"{0}\" {1} {2}", Path.Combine(root, "stubs", "rs485_device.py"), Port, nodes)) { UseShellExecute = false });
            // Waits up to 100 × 50 ms = 5 s for the script to create the port, then continues
            // either way.
            for(int i = 0; i < 100 && !File.Exists(Port); i++) {
                Thread.Sleep(50);
            }
        }

        public void Dispose( )
        {
            process.Kill( );
            File.Delete(Port);
        }
    }
}
