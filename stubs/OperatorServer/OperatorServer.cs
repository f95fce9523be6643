// A stand-in for the operator's billing server (not the real service): an HTTP server on
// loopback that answers Alraren's and HamrahAval's requests as the operator would for a number
// with no subscription. It never grants: status is "not subscribed", a subscription or purchase
// asks for a confirmation code and then refuses the code, a consume is refused, and an
// unsubscribe is done (there is nothing to cancel). The answers are in the forms the game parses.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;

public static class OperatorServer
{
    // Numbers of Hamrah Aval (MCI): 0910-0919 and 0990-0994, with 0, 98 or +98 before.
    static readonly Regex MciNumber = new Regex(@"^(0|98|\+98)?9(1[0-9]|9[0-4])[0-9]{7}$");

    static HttpListener listener;
    static string baseUrl;
    static int lastId = 1000;

    /// <summary>Starts listening on 127.0.0.1 and a free port; returns the base URL, ending in "/".</summary>
    public static string Start()
    {
        if (listener != null)
            return baseUrl;

        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();

        baseUrl = "http://127.0.0.1:" + port + "/";
        listener = new HttpListener();
        listener.Prefixes.Add(baseUrl);
        listener.Start();

        HttpListener serving = listener;
        Thread thread = new Thread(() => _Serve(serving));
        thread.IsBackground = true;
        thread.Start();
        return baseUrl;
    }

    public static void Stop()
    {
        if (listener == null)
            return;
        listener.Close();
        listener = null;
        baseUrl = null;
    }

    static void _Serve(HttpListener serving)
    {
        while (true)
        {
            HttpListenerContext context;
            try
            {
                context = serving.GetContext();
            }
            catch (Exception)
            {
                // Stop closed the listener.
                return;
            }
            _Answer(context);
        }
    }

    static void _Answer(HttpListenerContext context)
    {
        Uri url = context.Request.Url;
        Debug.Log("operator server: " + url.PathAndQuery);

        string path = url.AbsolutePath;
        string action = context.Request.QueryString["action"];
        string body = null;

        if (path.EndsWith("/hamrahaval.php"))
            body = _HamrahAval(action, context.Request.QueryString["phone"]);
        else if (path.EndsWith("/irancell.php") && action == "status")
            body = "{\"subscribed\": \"false\"}";
        else if (path.Contains("/purchases/subscriptions/") && path.EndsWith(":cancel"))
            body = "{}";

        if (body == null)
            _Send(context, 404, "404 Not Found");
        else
            _Send(context, 200, body);
    }

    // Each answer is shaped for the part of HamrahAval.cs that reads it.
    static string _HamrahAval(string action, string phone)
    {
        switch (action)
        {
            case "status":
                // Status: the 4 letters in quotes after "Subscribed": are not "True"; the 3
                // letters 18 after "regex_operator" tell the operator.
                string op = phone != null && MciNumber.IsMatch(phone) ? "mci" : "other";
                return "{\"Subscribed\": \"False\", \"regex_operator\": \"" + op + "\"}";
            case "subscribe":
                // IESubscribe: any text means a code was sent. Confirmation reads the opt id
                // from 5 after "Id" to the next comma.
                return "{\"Id\": " + _NextId() + ", \"Status\": 200, \"Message\": \"confirmation code sent\"}";
            case "confirm":
                // Confirmation: "Status": 500 is a wrong code; the game asks for it again.
                return "{\"Status\": 500, \"Subscribed\": \"False\", \"Message\": \"wrong code\"}";
            case "purchase":
                // Purchase: any text means a code was sent. PuConfirmation reads the purchase id
                // from 6 after "id" to the quote before "}".
                return "{\"status\": \"code_sent\", \"id\": \"" + _NextId() + "\"}";
            case "puconfirm":
                // PuConfirmation: status "retry" is a wrong code; the game asks for it again.
                return "{\"status\": \"retry\", \"message\": \"wrong code\"}";
            case "consume":
                // PuConsume: any status but "consumed" is refused.
                return "{\"status\": \"refused\"}";
            case "unsubscribe":
                // UnSubscribe: any text without "404" is done.
                return "{\"status\": \"done\", \"message\": \"no subscription to cancel\"}";
        }
        return null;
    }

    static int _NextId()
    {
        return Interlocked.Increment(ref lastId);
    }

    static void _Send(HttpListenerContext context, int status, string body)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(body);
        context.Response.StatusCode = status;
        context.Response.ContentType = "application/json; charset=utf-8";
        context.Response.ContentLength64 = bytes.Length;
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        context.Response.Close();
    }
}
