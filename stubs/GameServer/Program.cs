// Stands in for the game server: a console program on 127.0.0.1 that speaks the client's framing
// (ushort message type, int body length, body) with the client's own NetReadBuffer, NetWriteBuffer
// and GameMsgType. It prints every message the client sends and sends only what it is told to, one
// command a line in the files named on the command line, in turn, then on standard input:
//   send MSG_NAME u8:1 u16:2 i16:-2 u32:3 i32:-4 i64:5 f:1.5 b:1 str:text hex:0A0B bytes:0A0B
// (str: a ushort byte count and UTF-8; hex: the bytes as they are; bytes: a uint byte count and
// the bytes, as NetReadBuffer.GetFixLenBytes reads them), or
//   wait MSG_NAME
// which waits until the client has sent that message (one not waited for before).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Network;

class Program
{
    static object s_Lock = new object();
    static NetworkStream s_Client = null;
    // The messages the client has sent that no wait has taken yet.
    static List<GameMsgType> s_Received = new List<GameMsgType>();

    static void Main(string[] args)
    {
        ServerSetting.InitServerSetting(FindAssetDir());
        int port = ServerSetting.ServerPort;
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        if (OperatingSystem.IsLinux())
        {
            // SO_REUSEADDR alone (SOL_SOCKET 1, option 2): the port is taken again at once while
            // the last run's connection waits out its close, and no second server shares it, as
            // ReuseAddress (which adds SO_REUSEPORT here) would let one.
            listener.Server.SetRawSocketOption(1, 2, BitConverter.GetBytes(1));
        }
        listener.Start();
        Console.WriteLine("GameServer listening on 127.0.0.1:" + port);
        Thread accept = new Thread(() => Accept(listener));
        accept.IsBackground = true;
        accept.Start();

        // The files named on the command line in turn, then the standard input.
        List<TextReader> sources = new List<TextReader>();
        foreach (string file in args)
        {
            sources.Add(new StreamReader(file));
        }
        sources.Add(Console.In);
        string line;
        foreach (TextReader commands in sources)
        while ((line = commands.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            try
            {
                Command(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
        // Commands are done; keep serving the client until the process is stopped.
        Thread.Sleep(Timeout.Infinite);
    }

    // Servers.ini is looked for in assets/ under the working directory, then above the program.
    static string FindAssetDir()
    {
        string dir = Directory.GetCurrentDirectory();
        if (!File.Exists(Path.Combine(dir, "assets", "Servers.ini")))
        {
            dir = AppContext.BaseDirectory;
            while (dir != null && !File.Exists(Path.Combine(dir, "assets", "Servers.ini")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            }
        }
        return Path.Combine(dir ?? ".", "assets") + Path.DirectorySeparatorChar;
    }

    static void Accept(TcpListener listener)
    {
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            Console.WriteLine("client connected from " + client.Client.RemoteEndPoint);
            lock (s_Lock)
            {
                s_Client = client.GetStream();
                Monitor.PulseAll(s_Lock);
            }
            Thread read = new Thread(() => Read(client));
            read.IsBackground = true;
            read.Start();
        }
    }

    static void Read(TcpClient client)
    {
        NetworkStream stream = client.GetStream();
        byte[] head = new byte[6];
        try
        {
            while (true)
            {
                ReadFull(stream, head);
                NetReadBuffer headBuf = new NetReadBuffer(head);
                GameMsgType type = (GameMsgType)headBuf.GetUShort();
                byte[] body = new byte[headBuf.GetInt()];
                ReadFull(stream, body);
                Console.WriteLine("recv " + type + " (" + (ushort)type + ") " + body.Length + " bytes: " + BitConverter.ToString(body));
                lock (s_Lock)
                {
                    s_Received.Add(type);
                    Monitor.PulseAll(s_Lock);
                }
            }
        }
        catch (Exception)
        {
            Console.WriteLine("client disconnected");
        }
        lock (s_Lock)
        {
            if (s_Client == stream)
            {
                s_Client = null;
            }
        }
    }

    static void ReadFull(NetworkStream stream, byte[] data)
    {
        int read = 0;
        while (read < data.Length)
        {
            int n = stream.Read(data, read, data.Length - read);
            if (n <= 0)
            {
                throw new EndOfStreamException();
            }
            read += n;
        }
    }

    // "send MSG_NAME field..." waits for a client, then sends the message framed as the client
    // frames; "wait MSG_NAME" waits until the client has sent that message.
    static void Command(string line)
    {
        string[] words = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if ((words[0] != "send" && words[0] != "wait") || words.Length < 2)
        {
            throw new FormatException("unknown command: " + line);
        }
        GameMsgType type;
        if (!Enum.TryParse(words[1], out type) || !Enum.IsDefined(typeof(GameMsgType), type))
        {
            throw new FormatException("unknown message type: " + words[1]);
        }
        if (words[0] == "wait")
        {
            lock (s_Lock)
            {
                while (!s_Received.Remove(type))
                {
                    Monitor.Wait(s_Lock);
                }
            }
            return;
        }
        NetWriteBuffer body = new NetWriteBuffer();
        for (int i = 2; i < words.Length; i++)
        {
            int colon = words[i].IndexOf(':');
            string kind = colon < 0 ? words[i] : words[i].Substring(0, colon);
            string value = colon < 0 ? "" : words[i].Substring(colon + 1);
            switch (kind)
            {
                case "u8": body.PutByte(byte.Parse(value)); break;
                case "u16": body.PutUShort(ushort.Parse(value)); break;
                case "i16": body.PutShort(short.Parse(value)); break;
                case "u32": body.PutUInt(uint.Parse(value)); break;
                case "i32": body.PutInt(int.Parse(value)); break;
                case "i64": body.PutInt64(long.Parse(value)); break;
                case "f": body.PutFloat(float.Parse(value, System.Globalization.CultureInfo.InvariantCulture)); break;
                case "b": body.PutBool(value == "1" || value == "true"); break;
                case "str": body.PutString(value); break;
                case "hex": for (int j = 0; j + 1 < value.Length; j += 2) body.PutByte(Convert.ToByte(value.Substring(j, 2), 16)); break;
                case "bytes": body.PutUInt((uint)(value.Length / 2)); for (int j = 0; j + 1 < value.Length; j += 2) body.PutByte(Convert.ToByte(value.Substring(j, 2), 16)); break;
                default: throw new FormatException("unknown field: " + words[i]);
            }
        }
        NetWriteBuffer packet = new NetWriteBuffer();
        packet.PutUShort((ushort)type);
        packet.PutInt(body.Length);
        byte[] head = packet.ToArray();
        byte[] data = body.ToArray();
        lock (s_Lock)
        {
            while (s_Client == null)
            {
                Monitor.Wait(s_Lock);
            }
            s_Client.Write(head, 0, head.Length);
            s_Client.Write(data, 0, data.Length);
        }
        Console.WriteLine("sent " + type + " (" + (ushort)type + ") " + data.Length + " bytes: " + BitConverter.ToString(data));
    }
}
