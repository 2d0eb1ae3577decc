using System;

namespace udp_easy_socket
{

    // SERVER SOCKET

    /// <summary>A delegate for the Socket_Server.Server_Stopped event.</summary>
    public delegate void Socket_Server_Stopped_EventHandler(Socket_Server sender, System.EventArgs e);
}
