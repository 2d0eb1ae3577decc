namespace udp_easy_socket
{
    // SERVER SOCKET

    /// <summary>A delegate used for the Data_Arrival event.</summary>
    public delegate void Socket_Server_Data_Arrival_EventHandler(Socket_Server sender, EventArgs_ReceiveDataSocketUDP e);
}
