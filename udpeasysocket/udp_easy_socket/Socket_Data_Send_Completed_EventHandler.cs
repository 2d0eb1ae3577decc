using System;

namespace udp_easy_socket
{
	/// <summary>A delegate used for the Data_Send_Completed event.</summary>
	public delegate void Socket_Data_Send_Completed_EventHandler(Socket_Data sender, EventArgs e);
}
