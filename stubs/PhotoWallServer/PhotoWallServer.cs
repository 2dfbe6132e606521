// Stands in for the photo wall's HTTP server (assets/Servers.ini [PhotoWallDownload] and
// [PhotoWallUpload]), which the client's PhotoWallUI_loaderhelp and PhotoLoader call: a multipart
// POST to /AndroidServer/servlet/PhotoWallUpLoadServlet (fields pairId, frameId, textureType,
// textureMD5, serverid, textureBytes) stores the photo by pair and frame; one to
// /AndroidServer/servlet/PhotoWallDownLoadServlet (the same fields but the bytes, textureMD5 being
// the client's kept copy's) hands it back. Each answer carries the response headers the client
// reads: RESULT (true when the photo was stored, or is there to hand back) and, on a download,
// ISNEW (true when the client's copy is the stored one, so the body is left empty; else the body
// is the photo). It prints a line for each request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Setting;

public class PhotoWallServer
{
    private const string ServletDir = "/AndroidServer/servlet/";
    private readonly HttpListener m_Listener = new HttpListener();
    // The photos by "pairId_frameId".
    private readonly Dictionary<string, byte[]> m_Photos = new Dictionary<string, byte[]>();

    public PhotoWallServer(params int[] ports)
    {
        foreach (int port in ports)
        {
            string prefix = "http://127.0.0.1:" + port + ServletDir;
            if (!m_Listener.Prefixes.Contains(prefix))
            {
                m_Listener.Prefixes.Add(prefix);
            }
        }
    }

    public void Start()
    {
        m_Listener.Start();
        Thread serve = new Thread(Serve);
        serve.IsBackground = true;
        serve.Start();
    }

    public void Stop()
    {
        m_Listener.Close();
    }

    private void Serve()
    {
        while (m_Listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = m_Listener.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            try
            {
                Answer(context);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
                context.Response.StatusCode = 500;
            }
            context.Response.Close();
        }
    }

    private void Answer(HttpListenerContext context)
    {
        Dictionary<string, byte[]> fields = ReadForm(context.Request);
        string servlet = context.Request.Url.AbsolutePath.Substring(ServletDir.Length);
        string key = Field(fields, "pairId") + "_" + Field(fields, "frameId");
        string asked = "pairId=" + Field(fields, "pairId") + " frameId=" + Field(fields, "frameId") + " textureType=" + Field(fields, "textureType") + " serverid=" + Field(fields, "serverid");
        HttpListenerResponse response = context.Response;
        byte[] photo;
        if (servlet == "PhotoWallUpLoadServlet")
        {
            photo = fields.ContainsKey("textureBytes") ? fields["textureBytes"] : null;
            bool stored = photo != null && XQMD5.GetByteMd5String(photo) == Field(fields, "textureMD5");
            if (stored)
            {
                lock (m_Photos)
                {
                    m_Photos[key] = photo;
                }
            }
            response.AddHeader("RESULT", stored.ToString());
            Console.WriteLine("upload " + asked + ": " + (stored ? "stored " + photo.Length + " bytes" : "refused, the bytes do not match their MD5"));
        }
        else if (servlet == "PhotoWallDownLoadServlet")
        {
            lock (m_Photos)
            {
                m_Photos.TryGetValue(key, out photo);
            }
            bool isNew = photo != null && XQMD5.GetByteMd5String(photo) == Field(fields, "textureMD5");
            response.AddHeader("RESULT", (photo != null).ToString());
            response.AddHeader("ISNEW", isNew.ToString());
            if (photo != null && !isNew)
            {
                response.OutputStream.Write(photo, 0, photo.Length);
            }
            Console.WriteLine("download " + asked + ": " + (photo == null ? "no photo" : isNew ? "the client's copy is current" : "sent " + photo.Length + " bytes"));
        }
        else
        {
            response.StatusCode = 404;
            Console.WriteLine("unknown servlet " + servlet);
        }
    }

    private static string Field(Dictionary<string, byte[]> fields, string name)
    {
        byte[] value;
        return fields.TryGetValue(name, out value) ? Encoding.UTF8.GetString(value) : string.Empty;
    }

    /// <summary>
    /// The fields of a multipart/form-data body by name: each part between the boundary lines,
    /// its headers up to a blank line, its value up to the line break before the next boundary.
    /// </summary>
    private static Dictionary<string, byte[]> ReadForm(HttpListenerRequest request)
    {
        Dictionary<string, byte[]> fields = new Dictionary<string, byte[]>();
        MemoryStream body = new MemoryStream();
        request.InputStream.CopyTo(body);
        byte[] data = body.ToArray();
        string type = request.ContentType ?? string.Empty;
        int at = type.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase);
        if (at < 0)
        {
            return fields;
        }
        byte[] boundary = Encoding.ASCII.GetBytes("--" + type.Substring(at + 9).Trim('"'));
        byte[] headerEnd = Encoding.ASCII.GetBytes("\r\n\r\n");
        int start = IndexOf(data, boundary, 0);
        while (start >= 0)
        {
            int partStart = start + boundary.Length + 2;
            int next = IndexOf(data, boundary, partStart);
            int headersEnd = next < 0 ? -1 : IndexOf(data, headerEnd, partStart);
            if (headersEnd < 0 || headersEnd > next)
            {
                break;
            }
            string headers = Encoding.UTF8.GetString(data, partStart, headersEnd - partStart);
            int nameAt = headers.IndexOf("name=", StringComparison.OrdinalIgnoreCase);
            if (nameAt >= 0)
            {
                string name = headers.Substring(nameAt + 5).Split(';', '\r', '\n')[0].Trim().Trim('"');
                int valueStart = headersEnd + headerEnd.Length;
                byte[] value = new byte[next - 2 - valueStart];
                Array.Copy(data, valueStart, value, 0, value.Length);
                fields[name] = value;
            }
            start = next;
        }
        return fields;
    }

    private static int IndexOf(byte[] data, byte[] pattern, int from)
    {
        for (int i = from; i <= data.Length - pattern.Length; i++)
        {
            int j = 0;
            while (j < pattern.Length && data[i + j] == pattern[j])
            {
                j++;
            }
            if (j == pattern.Length)
            {
                return i;
            }
        }
        return -1;
    }

    static void Main(string[] args)
    {
        // Servers.ini is read from the assets/ folder, found as the engine stand-in finds it.
        ServerSetting.InitServerSetting(UnityEngine.Application.dataPath + "/");
        PhotoWallServer server = new PhotoWallServer(ServerSetting.PhotoWallDownloadPort, ServerSetting.PhotoWallUploadPort);
        server.Start();
        Console.WriteLine("PhotoWallServer listening on 127.0.0.1:" + ServerSetting.PhotoWallDownloadPort + (ServerSetting.PhotoWallUploadPort != ServerSetting.PhotoWallDownloadPort ? " and :" + ServerSetting.PhotoWallUploadPort : string.Empty));
        Thread.Sleep(Timeout.Infinite);
    }
}
