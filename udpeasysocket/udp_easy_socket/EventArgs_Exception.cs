using System;

namespace udp_easy_socket
{
    // SERVER SOCKET

    /// <summary>All events for the UDP Client use this EventArgs type to send arguments.</summary>
    public class EventArgs_Exception : System.EventArgs
    {
        /// <summary>An exception that occured in the Socket_Data.</summary>
        public readonly Exception exception;

        /// <summary>The EventArgs to use when Socket_Data needs to send exception information.</summary>
        public EventArgs_Exception(Exception e)
        {
            // The handler receives this same exception object, with its stack trace and inner
            // exceptions.
            exception = e;
        }
    }
}
