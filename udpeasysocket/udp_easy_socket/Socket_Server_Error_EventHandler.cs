namespace udp_easy_socket
{
    // SERVER SOCKET

    /// <summary>A delegate used for UDP server errors.</summary>
    public delegate void Socket_Server_Error_EventHandler(Socket_Server sender, EventArgs_Exception e);
}
