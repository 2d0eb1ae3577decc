using System;

namespace udp_easy_socket
{

    // SERVER SOCKET

    /// <summary>A delegate for the Socket_Server.Server_Started event.</summary>
    public delegate void Socket_Server_Started_EventHandler(Socket_Server sender, System.EventArgs e);
}
