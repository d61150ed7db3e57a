// Stand-in for the network time server that DailyReward.GetNistTime asks: on a loopback port, it
// answers every HTTP request with this machine's clock as <timestamp time="..." delay="0"/>, the time
// in microseconds since 1970. A proxy setting pointed at its port sends the game's request here.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public class TimeServer
{
    readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);

    public TimeServer()
    {
        listener.Start();
        Task.Run(Serve);
    }

    public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

    async Task Serve()
    {
        while (true)
        {
            using (TcpClient client = await listener.AcceptTcpClientAsync())
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    var reader = new StreamReader(stream);
                    while (!string.IsNullOrEmpty(await reader.ReadLineAsync())) { }
                    long microseconds = (DateTime.UtcNow - DateTime.UnixEpoch).Ticks / 10;
                    string body = "<timestamp time=\"" + microseconds + "\" delay=\"0\"/>";
                    string reply = "HTTP/1.1 200 OK\r\nContent-Type: text/xml\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n" + body;
                    await stream.WriteAsync(Encoding.ASCII.GetBytes(reply));
                }
                catch (IOException) { }
            }
        }
    }
}
