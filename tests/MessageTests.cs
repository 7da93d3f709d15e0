/*
 * Checks PipeLine's messages. QueueMessage builds JSON holding a token number, with ints as i1 and
 * strings as s1, and ints always come ahead of strings whatever order the arguments are in. A
 * loopback listener then reads what SendTable and SendServer pass through SmartFoxWrapper, byte
 * for byte.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

public class MessageTests
{
    [Fact]
    public void QueueMessage_TokenAlone_GivesItsPosition()
    {
        Assert.Equal("{\"token\":13}", PipeLine.QueueMessage(PipeLine.Tokens.Fold));
    }

    [Fact]
    public void QueueMessage_StringThenInt_GivesSameJsonAsIntThenString()
    {
        string message = PipeLine.QueueMessage(PipeLine.Tokens.Name, "Ann", 4);

        Assert.Equal("{\"token\":5,\"i1\":4,\"s1\":\"Ann\"}", message);
        Assert.Equal(PipeLine.QueueMessage(PipeLine.Tokens.Name, 4, "Ann"), message);
    }

    [Fact]
    public void SendTableAndSendServer_ReachTheServerThatServerInfoNames()
    {
        // Port 0 lets the system pick a free port, which is read back from LocalEndpoint.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        try
        {
            SmartFoxWrapper.Connect(new ServerInfo { Name = "test", Domain = "127.0.0.1", Port = ((IPEndPoint)listener.LocalEndpoint).Port });
            using TcpClient client = listener.AcceptTcpClient();

            PipeLine.SendTable(PipeLine.QueueMessage(PipeLine.Tokens.Fold), 7);
            PipeLine.SendServer(PipeLine.QueueMessage(PipeLine.Tokens.Version, 2));

            // Both messages arrive in order. The table message carries room 7, and the server
            // message carries -1, which means no room. Each message ends with a zero byte.
            Assert.Equal("%xt%table%{\"token\":13}%7%\0%xt%server%{\"token\":45,\"i1\":2}%-1%\0", Receive(client, 2));
        }
        finally
        {
            listener.Stop();
        }
    }

    /// <summary>
    /// Reads byte by byte until it has seen the given number of zero bytes. Casting each byte to
    /// char is enough here, because these messages are ASCII. The five-second timeout makes a
    /// missing message throw rather than hang the test.
    /// </summary>
    private static string Receive(TcpClient client, int messages)
    {
        client.ReceiveTimeout = 5000;
        StringBuilder received = new StringBuilder();
        NetworkStream stream = client.GetStream();
        while (messages > 0)
        {
            int b = stream.ReadByte();
            if (b < 0)
                break;
            received.Append((char)b);
            if (b == 0)
                messages--;
        }
        return received.ToString();
    }
}
