// Replacement for the SmartFox client library, which no registry serves: a Room that a Table holds, and
// a client that sends extension messages in the string format over TCP.
using System.Collections;
using System.Net.Sockets;
using System.Text;

namespace SmartFoxClientAPI.Data
{
    public class Room
    {
    }
}

namespace SmartFoxClientAPI
{
    public class SmartFoxClient
    {
        private TcpClient m_Socket;

        /// <summary>
        /// Connects to the server, closing any earlier connection.
        /// </summary>
        public void Connect(string host, int port)
        {
            if (m_Socket != null)
                m_Socket.Close();
            m_Socket = new TcpClient(host, port);
        }

        /// <summary>
        /// Sends %xt%xtName%cmd%roomId%, then each data item followed by %, ended by a zero byte: the
        /// string format, whatever the type.
        /// </summary>
        public void SendXtMessage(string xtName, string cmd, ICollection data, string type, int roomId)
        {
            StringBuilder message = new StringBuilder("%xt%" + xtName + "%" + cmd + "%" + roomId + "%");
            if (data != null)
                foreach (object item in data)
                    message.Append(item).Append('%');
            message.Append('\0');
            byte[] bytes = Encoding.UTF8.GetBytes(message.ToString());
            m_Socket.GetStream().Write(bytes, 0, bytes.Length);
        }
    }
}
