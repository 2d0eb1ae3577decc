using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace udp_easy_socket
{
    /// <summary>Sends datagrams to one remote address and port.</summary>
    public class Socket_Data
    {
        private readonly IPEndPoint remote_EndPoint;

        public Socket_Data(string ip, int port)
        {
            remote_EndPoint = new IPEndPoint(IPAddress.Parse(ip), port);
        }

        /// <summary>Sends the text as one datagram, encoded with Encoding.Default as the receivers decode it.</summary>
        public void send(string data)
        {
            byte[] buffer = Encoding.Default.GetBytes(data);
            using (UdpClient client = new UdpClient())
            {
                client.Send(buffer, buffer.Length, remote_EndPoint);
            }
        }
    }
}
