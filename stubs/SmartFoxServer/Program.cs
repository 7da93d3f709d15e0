// Stand-in for the game's SmartFox server, which is not rebuilt: it listens on loopback, on the port
// given as its argument, and prints each message that a client sends, one a line.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
listener.Start();
Console.WriteLine("SmartFoxServer stand-in listening on " + listener.LocalEndpoint);
while (true)
{
    TcpClient client = listener.AcceptTcpClient();
    _ = Task.Run(() => Print(client));
}

// A message ends at its zero byte.
static void Print(TcpClient client)
{
    using (client)
    {
        Stream stream = client.GetStream();
        MemoryStream message = new MemoryStream();
        for (int b = stream.ReadByte(); b >= 0; b = stream.ReadByte())
        {
            if (b != 0)
            {
                message.WriteByte((byte)b);
                continue;
            }
            Console.WriteLine(Encoding.UTF8.GetString(message.ToArray()));
            message.SetLength(0);
        }
    }
}
