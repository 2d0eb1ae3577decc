using System.Net;

namespace udp_easy_socket
{
    // SERVER SOCKET

    /// <summary>A helper class to send information to a remote host via UDP.</summary>
    public class udp_send_object
    {
        /// <summary>The raw data to send to the remote_endpoint.</summary>
        public readonly byte[] buffer;
        /// <summary>The destination for the data to be sent.</summary>
        public readonly EndPoint remote_endpoint;

        /// <summary>Creates a new object for sending datagrams.</summary>
        public udp_send_object(byte[] buffer, EndPoint remote_endpoint)
        {
            // Both fields are readonly, but the contents of the referenced array can still be
            // changed by any holder.
            this.buffer = buffer;
            this.remote_endpoint = remote_endpoint;
        }

    }
}
