namespace udp_easy_socket
{
	/// <summary>A delegate used for UDP client errors.</summary>
	public delegate void Socket_Data_Error_EventHandler(Socket_Data sender, EventArgs_Exception e);
}
