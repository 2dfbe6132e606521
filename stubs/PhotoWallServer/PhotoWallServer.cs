// Stands in for the photo servers of assets/Servers.ini, which the client's PhotoWallUI_loaderhelp
// and PhotoLoader call, on the ports of [PhotoWallDownload], [PhotoWallUpload], [Upload] and
// [Download]. The photo wall's: a multipart POST to /AndroidServer/servlet/PhotoWallUpLoadServlet
// (fields pairId, frameId, textureType, textureMD5, serverid, textureBytes) stores the photo by
// pair and frame; one to /AndroidServer/servlet/PhotoWallDownLoadServlet (the same fields but the
// bytes, textureMD5 being the client's kept copy's) hands it back. The player's own photo: a POST
// to /AndroidServer/servlet/HttpServlet (roleId, textureType, textureMD5 and serverid in the query
// string, textureBytes in the form) stores it by role and photo type; one to
// /AndroidServer/servlet/HttpDownLoadServlet (form fields roleId, textureType, textureMD5,
// serverid) hands it back, a type never uploaded (the small photo) being the role's uploaded photo,
// as the server makes the smaller ones from it and the stand-in scales nothing. Each answer carries
// the response headers the client reads: RESULT (true when the photo was stored, or is there to
// hand back) and, on the photo wall's download, ISNEW (true when the client's copy is the stored
// one, so the body is left empty; else the body is the photo). Any other GET is a file of assets/,
// as the resource download server ([Download]) hands them out. It prints a line for each request.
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
    // The photo wall's photos by "pairId_frameId", the players' own by "roleId/textureType".
    private readonly Dictionary<string, byte[]> m_Photos = new Dictionary<string, byte[]>();

    public PhotoWallServer(params int[] ports)
    {
        foreach (int port in ports)
        {
            string prefix = "http://127.0.0.1:" + port + "/";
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
        string path = context.Request.Url.AbsolutePath;
        if (!path.StartsWith(ServletDir))
        {
            SendFile(context.Response, path);
            return;
        }
        Dictionary<string, byte[]> fields = ReadForm(context.Request);
        foreach (string name in context.Request.QueryString.AllKeys)
        {
            fields[name] = Encoding.UTF8.GetBytes(context.Request.QueryString[name]);
        }
        string servlet = path.Substring(ServletDir.Length);
        string key = Field(fields, "pairId") + "_" + Field(fields, "frameId");
        string asked = "pairId=" + Field(fields, "pairId") + " frameId=" + Field(fields, "frameId") + " textureType=" + Field(fields, "textureType") + " serverid=" + Field(fields, "serverid");
        HttpListenerResponse response = context.Response;
        byte[] photo;
        if (servlet == "PhotoWallUpLoadServlet")
        {
            Store(fields, key, response, "upload " + asked);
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
        else if (servlet == "HttpServlet" || servlet == "HttpDownLoadServlet")
        {
            AnswerOwnPhoto(servlet == "HttpServlet", fields, response);
        }
        else
        {
            response.StatusCode = 404;
            Console.WriteLine("unknown servlet " + servlet);
        }
    }

    private void AnswerOwnPhoto(bool upload, Dictionary<string, byte[]> fields, HttpListenerResponse response)
    {
        string role = Field(fields, "roleId");
        string key = role + "/" + Field(fields, "textureType");
        string asked = "roleId=" + role + " textureType=" + Field(fields, "textureType") + " serverid=" + Field(fields, "serverid");
        byte[] photo;
        if (upload)
        {
            Store(fields, key, response, "photo upload " + asked);
            return;
        }
        lock (m_Photos)
        {
            if (!m_Photos.TryGetValue(key, out photo))
            {
                m_Photos.TryGetValue(role + "/" + (byte)PhotoType.Big, out photo);
            }
        }
        response.AddHeader("RESULT", (photo != null).ToString());
        if (photo != null)
        {
            response.OutputStream.Write(photo, 0, photo.Length);
        }
        Console.WriteLine("photo download " + asked + ": " + (photo == null ? "no photo" : "sent " + photo.Length + " bytes"));
    }

    // An upload's photo is kept under the key where its bytes match their MD5; RESULT says whether.
    private void Store(Dictionary<string, byte[]> fields, string key, HttpListenerResponse response, string asked)
    {
        byte[] photo = fields.ContainsKey("textureBytes") ? fields["textureBytes"] : null;
        bool stored = photo != null && XQMD5.GetByteMd5String(photo) == Field(fields, "textureMD5");
        if (stored)
        {
            lock (m_Photos)
            {
                m_Photos[key] = photo;
            }
        }
        response.AddHeader("RESULT", stored.ToString());
        Console.WriteLine(asked + ": " + (stored ? "stored " + photo.Length + " bytes" : "refused, the bytes do not match their MD5"));
    }

    // A file of assets/ by its path, as the resource download server hands them out.
    private static void SendFile(HttpListenerResponse response, string path)
    {
        string file = UnityEngine.Application.dataPath + path;
        if (File.Exists(file))
        {
            byte[] bytes = File.ReadAllBytes(file);
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }
        else
        {
            response.StatusCode = 404;
        }
        Console.WriteLine("GET " + path + ": " + response.StatusCode);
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
        int[] ports = { ServerSetting.PhotoWallDownloadPort, ServerSetting.PhotoWallUploadPort, ServerSetting.UploadPort, ServerSetting.DownloadPort };
        PhotoWallServer server = new PhotoWallServer(ports);
        server.Start();
        Console.WriteLine("PhotoWallServer listening on 127.0.0.1:" + string.Join(" and :", new SortedSet<int>(ports)));
        Thread.Sleep(Timeout.Infinite);
    }
}
