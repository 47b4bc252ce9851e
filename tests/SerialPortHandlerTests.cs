/*
 * Tests that SerialPortHandler reports opening, closing and failed opens through its StatusChanged
 * event, using a shared fixture bus whose Port names the port to open. Each test records the
 * raised statuses in order and checks them together with IsOpen.
 */
using System.Collections.Generic;

using Net.Core.Communication.Serial.Sync;
using Xunit;

namespace IntegratedBootloader.Tests
{
    public class EmptyBus : BusStandIn
    {
        public EmptyBus( ) : base("0x11:1") { }
    }

    public class SerialPortHandlerTests : IClassFixture<EmptyBus>
    {
        private readonly EmptyBus bus;

        public SerialPortHandlerTests(EmptyBus bus)
        {
            this.bus = bus;
        }

        [Fact]
        public void OpensAndClosesThePortWithTheirStatuses( )
        {
            SerialPortHandler handler = new SerialPortHandler( );
            List<SyncCommStatus> statuses = new List<SyncCommStatus>( );
            handler.StatusChanged += statuses.Add;

            // Closing before any open must raise no status, since the asserted list starts with
            // Opened.
            handler.Close( );
            handler.Open(bus.Port, 115200);
            Assert.True(handler.IsOpen);
            handler.Close( );

            Assert.Equal(new[] { SyncCommStatus.Opened, SyncCommStatus.Closed }, statuses.ToArray( ));
            Assert.False(handler.IsOpen);
        }

        [Fact]
        public void ReportsAPortThatCannotOpenWithoutThrowing( )
        {
            SerialPortHandler handler = new SerialPortHandler( );
            List<SyncCommStatus> statuses = new List<SyncCommStatus>( );
            handler.StatusChanged += statuses.Add;

            // Appending "-missing" gives a port name expected not to exist; the test expects
            // OpenFailed and no exception escaping Open.
            handler.Open(bus.Port + "-missing", 115200);

            Assert.Equal(new[] { SyncCommStatus.OpenFailed }, statuses.ToArray( ));
            Assert.False(handler.IsOpen);
        }
    }
}
