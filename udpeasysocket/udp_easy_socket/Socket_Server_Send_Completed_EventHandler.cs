namespace udp_easy_socket
{
    // SERVER SOCKET

    /// <summary>A delegate used for the Data_Send_Completed event.</summary>
    public delegate void Socket_Server_Send_Completed_EventHandler(Socket_Server sender, EventArgs_EndPoint e);
}
