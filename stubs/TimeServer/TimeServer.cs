// Stands in for the game's time server (http://time-server.example/time.php): an HTTP server on
// 127.0.0.1 answering every GET with today's date as "yyyy M d". Run it with the port as its
// argument (8089 by default); tests start it in-process with TimeServer.start.
using System;
using System.Globalization;
using System.Net;
using System.Text;
using System.Threading;

public static class TimeServer
{
    public static void Main(string[] args)
    {
        int nPort = args.Length > 0 ? int.Parse(args[0]) : 8089;
        start(nPort);
        Console.WriteLine("Time server on http://127.0.0.1:" + nPort + "/time.php");
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>Starts answering on 127.0.0.1:nPort in the background; Stop the listener to end.</summary>
    public static HttpListener start(int nPort)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + nPort + "/");
        listener.Start();
        Thread thread = new Thread(() => serve(listener));
        thread.IsBackground = true;
        thread.Start();
        return listener;
    }

    static void serve(HttpListener listener)
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            byte[] arrBody = Encoding.ASCII.GetBytes(DateTime.Now.ToString("yyyy M d", CultureInfo.InvariantCulture));
            context.Response.ContentType = "text/plain";
            context.Response.ContentLength64 = arrBody.Length;
            context.Response.OutputStream.Write(arrBody, 0, arrBody.Length);
            context.Response.Close();
        }
    }
}
