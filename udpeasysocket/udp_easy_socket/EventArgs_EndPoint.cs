using System;
using System.Net;

namespace udp_easy_socket
{
	
	// SERVER SOCKET
	
	/// <summary>All events for the UDP Client use this EventArgs type to send arguments.</summary>
	public class EventArgs_EndPoint : System.EventArgs
	{
        /// <summary>The resulting IPEndPoint from an asynchronous hostname resolution.</summary>
        public readonly EndPoint remote_host_EndPoint;
        
        /// <summary>The EventArgs to use when a hostname to IPEndPoint resolution is completed.</summary>
        public EventArgs_EndPoint(EndPoint remote_host_EndPoint)
		{
			// Stored as given; null is not rejected, so handlers receive whatever the raiser
			// passed.
			this.remote_host_EndPoint = remote_host_EndPoint;
		}
	}
}
