/*
 * Holds a host, port, TcpClient and stream for one connection, and reports through Connected
 * whether the socket still looks usable.
 */
using System;
using System.Net.Sockets;
using System.IO;
using System.Threading;

namespace HTTP
{
    public class ActiveConnection
	{
        public string host;
        public Int32 port;
        public TcpClient client = null;
        public System.IO.Stream stream = null;

		public ActiveConnection() : base()
		{

		}
        public bool Connected
        {
            get
            {
                try { client.SendTimeout = 100; } catch (SocketException e) { if (e.ErrorCode == 10022) { return false; } else { throw; } }
                byte[] tmp = new byte[1];
                try
                {
	                Thread.Sleep(1);
                    // A zero-byte send probes the socket without sending data; any exception
                    // counts as not connected.
                    client.Client.Send(tmp, 0, 0);
                }
                catch (Exception) { return false; }
                client.SendTimeout = 0;
                // Poll waits up to 1000 microseconds; a socket that is readable but has nothing
                // available means the peer has closed, so the result is false.
                try { if ((client.Client.Poll(1000, SelectMode.SelectRead) && (client.Client.Available == 0))) { return false; } } catch (Exception) { return false; }
                return true;

            }
        }
	}
}
