/*
 * Turns a parsed JSON object into a server list, one upload address, one download address and a
 * version string, all read back through the getters. Parse fills the raw server list from the
 * "servers" array and then calls SortServerList, which rebuilds the display order. GetServerList
 * hands out that grouped order. GetServerInfoById searches the raw list, which after sorting is in
 * descending id order. The version stays "1.0.0" unless the JSON has a "versioncode" key.
 */
using System.Collections.Generic;

using PrideLor.Client.Common.Json;

public class CParserServerInfo
{
    /// <summary>
    /// Holds servers in JSON order until SortServerList sorts them in place by descending id.
    /// </summary>
    private List<CParserServerInfo.ServerInfo> m_ServerList = new List<ServerInfo>();
    /// <summary>
    /// Display order filled by SortServerList: sign-1 servers first, then sign-2, then all others,
    /// each group keeping descending id order.
    /// </summary>
    private List<ServerInfo> m_SortServerList = new List<ServerInfo>();
    private IPInfo m_UploadIPInfo = new IPInfo();
    private IPInfo m_DownloadIPInfo = new IPInfo();
    private string m_strVersion = "1.0.0";

    public IPInfo UploadIPInfo
    {
        get { return m_UploadIPInfo; }
    }

    public IPInfo DownloadIPInfo
    {
        get { return m_DownloadIPInfo; }
    }
    public string Version
    {
        get { return m_strVersion; }
    }
    
    public void Parse(JsonNode_Object json)
    {
        // Without a "servers" key the lists stay empty, but SortServerList still runs.
        if (json.ContainsKey("servers"))
        {
            for (int i =0 ;i < (json["servers"] as JsonNode_Array).Count;i++)
            {
                ServerInfo serverInfo = new ServerInfo();
                // Each array element is expected to be an object; its fields are read by
                // ServerInfo.Parse.
                JsonNode_Object serverObj = (json["servers"] as JsonNode_Array)[i] as JsonNode_Object;
                serverInfo.Parse(serverObj);
                m_ServerList.Add(serverInfo);
            }
        }
        SortServerList();
        if (json.ContainsKey("upload"))
        {
            // Only element 0 of the "upload" array is read; any further entries are ignored.
            m_UploadIPInfo.Parse((json["upload"] as JsonNode_Array)[0] as JsonNode_Object);
        }
        if (json.ContainsKey("download"))
        {
            m_DownloadIPInfo.Parse((json["download"] as JsonNode_Array)[0] as JsonNode_Object);
        }
        if (json.ContainsKey("versioncode"))
        {
            // The string node is assigned straight to a string field, so the node type must
            // convert to string.
            m_strVersion = json["versioncode"] as JsonNode_ValueString;
        }
    }

    void SortServerList()
    {
        // Sorting with b before a gives descending id, so within each sign group below the newest
        // ids come first.
        m_ServerList.Sort(delegate (ServerInfo a , ServerInfo b){
            return b.m_ServerId.CompareTo(a.m_ServerId);
        });

        List<ServerInfo> listSignRecommend = new List<ServerInfo>();
        List<ServerInfo> listSignHot = new List<ServerInfo>();
        List<ServerInfo> listSignNormal = new List<ServerInfo>();
        // Example: ids 9 (sign 3), 7 (sign 1), 5 (sign 2), 3 (sign 3) come out of the sort as
        // 9,7,5,3 and are grouped to 7,5,9,3.
        for (int i = 0; i < m_ServerList.Count; i++ )
        {
            if (m_ServerList[i].m_ServerSign == 1)
            {
                listSignRecommend.Add(m_ServerList[i]);
            }
            else if (m_ServerList[i].m_ServerSign == 2)
            {
                listSignHot.Add(m_ServerList[i]);
            }
            else
            {
                listSignNormal.Add(m_ServerList[i]);
            }
        }

        m_SortServerList.AddRange(listSignRecommend);
        m_SortServerList.AddRange(listSignHot);
        m_SortServerList.AddRange(listSignNormal);
    }

    public List<ServerInfo> GetServerList()
    {
        return m_SortServerList;
    }

    public ServerInfo GetServerInfoById(int id)
    {
        // Linear search; when ids repeat, the first match in descending-id order is returned, and
        // null when none matches.
        for(int i = 0; i < m_ServerList.Count; i++)
        {
            if (m_ServerList[i].m_ServerId == id)
            {
                return m_ServerList[i];
            }
        }
        return null;
    }

    public class ServerInfo
    {
        public int m_ServerId;
        public int m_ServerState;
        public int m_ServerSign; //1推荐服，2热服
        public string m_ServerName;
        public string m_ServerIp;
        public string m_ServerDes;
        public int m_ServerPort = 7750;
        public void Parse(JsonNode_Object json)
        {
            // Every field, numbers included, is read as a string node; numeric ones are converted
            // with AsInt.
            m_ServerId = (json["id"] as JsonNode_ValueString).AsInt();
            m_ServerState = (json["state"] as JsonNode_ValueString).AsInt();
            m_ServerName = json["name"] as JsonNode_ValueString;
            m_ServerIp = json["ip"] as JsonNode_ValueString;
            m_ServerDes = json["str"] as JsonNode_ValueString;
            m_ServerSign = (json["section"] as JsonNode_ValueString).AsInt();
            // The port is reset to 7750 on every parse; the JSON gives no port for a server.
            m_ServerPort = 7750;
        }
    }

    public class IPInfo
    {
        public string m_IP;
        public int m_Port;
        public void Parse(JsonNode_Object json)
        {
            m_IP = json["ip"] as JsonNode_ValueString;
            m_Port = (json["port"] as JsonNode_ValueString).AsInt();
        }
    }
}
