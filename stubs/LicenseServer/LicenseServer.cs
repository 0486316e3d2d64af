// Stand-in for the licence server, which can't be had here. It listens on 127.0.0.1 only and
// refuses every request:
// - HTTP (LicensingHelper.RequestLicenseFromHttpServer / ReleaseLicenseFromHttpServer): any GET,
//   /activate.php or /deactivate.php, answers "REFUSED", a text that LicensingHelper.Parse does not
//   accept, so the caller gets no licence;
// - socket (QuavoTix ServiceClientSession): a LicenseRequestMessage gets a LicenseRefusedMessage
//   through MessageWrapper; a release message is read and dropped.
// Usage: mono LicenseServer.exe [httpPort=47000] [socketPort=47001]
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using GalvaVik.Common;

namespace LicenseServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int httpPort = args.Length > 0 ? int.Parse(args[0]) : 47000;
            int socketPort = args.Length > 1 ? int.Parse(args[1]) : 47001;
            Start(httpPort, socketPort);
            Console.WriteLine("Licence server stand-in refusing on 127.0.0.1: http " + httpPort + ", socket " + socketPort);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>Starts both listeners on background threads and returns.</summary>
        public static void Start(int httpPort, int socketPort)
        {
            TcpListener http = new TcpListener(IPAddress.Loopback, httpPort);
            TcpListener socket = new TcpListener(IPAddress.Loopback, socketPort);
            http.Start();
            socket.Start();
            Serve(http, AnswerHttp);
            Serve(socket, AnswerMessages);
        }

        static void Serve(TcpListener listener, Action<TcpClient> answer)
        {
            Thread thread = new Thread(() =>
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    ThreadPool.QueueUserWorkItem(_ =>
                    {
                        try { using (client) answer(client); }
                        catch (Exception e) { Console.Error.WriteLine(e.Message); }
                    });
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        static void AnswerHttp(TcpClient client)
        {
            NetworkStream stream = client.GetStream();
            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
            string requestLine = reader.ReadLine();
            while (!string.IsNullOrEmpty(reader.ReadLine())) { }
            Console.WriteLine("refused " + requestLine);
            byte[] body = Encoding.UTF8.GetBytes("REFUSED");
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Type: text/plain\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(head, 0, head.Length);
            stream.Write(body, 0, body.Length);
        }

        static void AnswerMessages(TcpClient client)
        {
            Socket socket = client.Client;
            byte[] buffer = new byte[MessageWrapper.MessageBufferSize];
            while (socket.Receive(buffer) > 0)
            {
                BaseMessage message = MessageWrapper.FromBytes(buffer);
                Console.WriteLine("refused " + message.MessageType);
                if (message.MessageType == EMessageType.LICENSEREQUESTED)
                {
                    socket.Send(MessageWrapper.ToBytes(new LicenseRefusedMessage()));
                }
            }
        }
    }
}
