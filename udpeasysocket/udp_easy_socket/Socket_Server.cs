using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace udp_easy_socket
{
    // SERVER SOCKET

    /// <summary>Listens for datagrams on one local address and port from the moment it is created.</summary>
    public class Socket_Server
    {
        /// <summary>Raised for each datagram received.</summary>
        public event Socket_Server_Data_Arrival_EventHandler event_Socket_Server_Data_Arrival;
        /// <summary>Raised when receiving fails.</summary>
        public event Socket_Server_Error_EventHandler event_Socket_Server_Error;
        /// <summary>Raised when the server starts listening.</summary>
        public event Socket_Server_Started_EventHandler event_Socket_Server_Started;
        /// <summary>Raised when the server stops listening.</summary>
        public event Socket_Server_Stopped_EventHandler event_Socket_Server_Stopped;

        private readonly IPEndPoint local_EndPoint;
        private Socket server_socket;

        /// <summary>Binds to ip:port and starts listening at once.</summary>
        public Socket_Server(string ip, int port)
        {
            local_EndPoint = new IPEndPoint(IPAddress.Parse(ip), port);
            start_server();
        }

        private void start_server()
        {
            server_socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            server_socket.Bind(local_EndPoint);

            Thread receive_thread = new Thread(new ParameterizedThreadStart(receive_loop));
            receive_thread.IsBackground = true;
            receive_thread.Start(server_socket);

            if (event_Socket_Server_Started != null)
                event_Socket_Server_Started(this, EventArgs.Empty);
        }

        private void receive_loop(object state)
        {
            Socket socket = (Socket)state;
            byte[] buffer = new byte[65536];
            // The loop ends when close_server replaces or clears server_socket.
            while (socket == server_socket)
            {
                try
                {
                    EndPoint remote_EndPoint = new IPEndPoint(IPAddress.Any, 0);
                    int size = socket.ReceiveFrom(buffer, ref remote_EndPoint);

                    if (event_Socket_Server_Data_Arrival != null)
                        event_Socket_Server_Data_Arrival(this, new EventArgs_ReceiveDataSocketUDP(buffer, size, remote_EndPoint));
                }
                catch (ThreadAbortException)
                {
                    return;
                }
                catch (Exception e)
                {
                    if (socket != server_socket) return;
                    if (event_Socket_Server_Error != null)
                        event_Socket_Server_Error(this, new EventArgs_Exception(e));
                    else
                        Thread.Sleep(100);
                }
            }
        }

        /// <summary>Stops listening and frees the port.</summary>
        public void close_server()
        {
            Socket socket = server_socket;
            if (socket == null) return;

            server_socket = null;
            socket.Close();

            if (event_Socket_Server_Stopped != null)
                event_Socket_Server_Stopped(this, EventArgs.Empty);
        }

        /// <summary>Listens again on the same address and port, closing first if still listening.</summary>
        public void restart_server()
        {
            close_server();
            start_server();
        }
    }
}
