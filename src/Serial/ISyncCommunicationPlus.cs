namespace Net.Core.Communication.Serial.Sync
{
    public enum SyncCommStatus
    {
        Opened,
        Closed,
        OpenFailed
    }

    public delegate void CommStatusChangedEventHandler(SyncCommStatus status);

    /// <summary>
    /// A synchronous byte channel: the caller sends a request and then waits for the reply.
    /// </summary>
    public interface ISyncCommunicationPlus
    {
        event CommStatusChangedEventHandler StatusChanged;

        bool IsOpen { get; }

        /// <summary>
        /// When true, Send first waits 3.5 characters' time and drops stray input.
        /// </summary>
        bool TxSilenceEnable { get; set; }

        void Open(string portName, int baudRate);

        void Close( );

        void Send(byte[] data);

        /// <summary>
        /// Returns the bytes that arrived before the timeout (ms): fewer than count on timeout.
        /// </summary>
        byte[] Receive(int count, int timeout);
    }
}
