/*
 * The listener takes a system-chosen port in the constructor, and an accept loop runs in the
 * background, serving each client on its own task. Each DATA block is parsed with MimeKit and
 * queued, and WaitFor polls that queue. Dispose stops the listener, which ends the accept loop.
 */
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;
using MimeKit;

namespace Zalvirio.Analysis.Application.Tests;

/// <summary>
/// A small SMTP receiver on 127.0.0.1 that keeps every message it is sent.
/// </summary>
public sealed class SmtpReceiver : IDisposable
{
    private readonly TcpListener _listener = new(IPAddress.Loopback, 0);
    private readonly ConcurrentQueue<MimeMessage> _messages = new();

    public SmtpReceiver()
    {
        _listener.Start();
        _ = AcceptAsync();
    }

    public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

    public MimeMessage WaitFor(Func<MimeMessage, bool> match) =>
        ProgramFixture.WaitUntil(() => _messages.FirstOrDefault(match), TimeSpan.FromSeconds(30));

    public void Dispose() => _listener.Stop();

    private async Task AcceptAsync()
    {
        while (true)
        {
            TcpClient client;
            // Stopping the listener makes the pending accept throw one of these two exceptions;
            // either ends the loop quietly.
            try { client = await _listener.AcceptTcpClientAsync(); }
            catch (ObjectDisposedException) { return; }
            catch (SocketException) { return; }
            _ = ServeAsync(client);
        }
    }

    private async Task ServeAsync(TcpClient client)
    {
        using var _ = client;
        var stream = client.GetStream();
        // Latin1 maps each byte to one character and back, so the message's 8-bit bytes reach
        // MimeKit unchanged.
        var reader = new StreamReader(stream, Encoding.Latin1);
        var writer = new StreamWriter(stream, Encoding.Latin1) { NewLine = "\r\n", AutoFlush = true };
        await writer.WriteLineAsync("220 localhost");
        string? line;
        while ((line = await reader.ReadLineAsync()) != null)
        {
            // Commands are not checked: any command other than DATA and QUIT gets 250, so envelope
            // recipients are ignored, and recipients come only from the message headers.
            var command = line.Split(' ')[0].ToUpperInvariant();
            if (command == "DATA")
            {
                await writer.WriteLineAsync("354 End data with <CR><LF>.<CR><LF>");
                var data = new StringBuilder();
                while ((line = await reader.ReadLineAsync()) is not (null or "."))
                {
                    // A line that began with "." had one dot added by the sender, so "..x" becomes
                    // ".x"; a lone "." ends the data.
                    data.Append(line.StartsWith('.') ? line[1..] : line).Append("\r\n");
                }
                _messages.Enqueue(MimeMessage.Load(new MemoryStream(Encoding.Latin1.GetBytes(data.ToString()))));
                await writer.WriteLineAsync("250 OK");
            }
            else if (command == "QUIT")
            {
                await writer.WriteLineAsync("221 Bye");
                return;
            }
            else
            {
                await writer.WriteLineAsync("250 OK");
            }
        }
    }
}
