using System;
using System.Net;

namespace udp_easy_socket
{
    // SERVER SOCKET

    /// <summary>All events for the UDP Client use this EventArgs type to send arguments.</summary>
    public class EventArgs_ReceiveDataSocketUDP : System.EventArgs
    {
        /// <summary>The raw data received by the Socket_Server.</summary>
        public readonly byte[] buffer;
        /// <summary>The length of the data contained in the byte array received.</summary>
        public readonly int buffer_size;
        /// <summary>The IPEndPoint of the remote host that sent the data.</summary>
        public readonly EndPoint remote_host_EndPoint;

        /// <summary>The EventArgs to use when datagrams have arrived at a Socket_Server.</summary>
        public EventArgs_ReceiveDataSocketUDP(byte[] buffer, int data_size, EndPoint remote_host_EndPoint)
        {
            this.buffer = buffer;
            // Only the first buffer_size bytes of buffer hold received data; the array itself may
            // be longer.
            this.buffer_size = data_size;
            this.remote_host_EndPoint = remote_host_EndPoint;
        }
    }
}
