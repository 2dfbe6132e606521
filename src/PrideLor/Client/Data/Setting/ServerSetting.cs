/*
 * Exposes server endpoint settings (main server, upload, download, a web download URL, photo wall
 * upload and download) as static properties backed by one lazily created instance. The first read
 * or write of any property builds that instance, loads Servers.ini from the asset directory and
 * copies each value into a field, passing a built-in default for every key it reads. Getters
 * return only the cached fields, while setters update the field and write the same value into the
 * in-memory ini data. InitServerSetting has to run before that first access, because the file path
 * is fixed when the instance is built.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Setting
{
    public class ServerSetting
    {
        /// <summary>
        /// The single shared instance stays null until the serversetting property first runs, and
        /// after that it is never replaced.
        /// </summary>
        private static ServerSetting	s_ServerSetting			= null;



        /// <summary>
        /// Holds the parsed contents of Servers.ini, filled once on first access and then updated
        /// by every setter so that it mirrors the cached fields.
        /// </summary>
        private XQIni					m_ServerData			= new XQIni();

        private int						m_nServPort				= 0;
        private int						m_nUploadPort			= 0;
        private int						m_nDownloadPort			= 0;
        private int						m_nPhotoWallDownloadPort = 0;
        private int						m_nPhotoWallUploadPort	 = 0;	

        private string					m_strServIP				= "";
        private string					m_strUploadIp			= "";
        private string					m_strDownloadIp			= "";
		private string					m_strWWWDownLoadUrl		= "";
		private string					m_strPhotoWallDownloadIP = "";
		private string					m_strPhotoWallUploadIP   = "";

        /// <summary>
        /// This prefix is joined directly to "Servers.ini" with no separator added, so "Assets/"
        /// gives "Assets/Servers.ini" while "Assets" gives "AssetsServers.ini".
        /// </summary>
        private static string			s_AssetDir				= "";

        /// <summary>
        /// The setter writes the new address into both the cached field and the ini data, while the
        /// getter only reads the field and never goes back to the file.
        /// </summary>
        public static string ServerIP
        {
            get
            {
                return serversetting.m_strServIP;
            }
            set
            {
                serversetting.m_strServIP = value;
                serversetting.m_ServerData.SetString("Server", "serverIp", value);
            }
        }
        /// <summary>
        /// Port setters accept any int, including zero or negative values, and store it unchanged
        /// in both places.
        /// </summary>
        public static int ServerPort
        {
            get
            {
                return serversetting.m_nServPort;
            }
            set
            {
                serversetting.m_nServPort = value;
                serversetting.m_ServerData.SetInt("Server", "serverport", value);
            }
        }
        public static string UploadIP
        {
            get
            {
                return serversetting.m_strUploadIp;
            }
            set
            {
                serversetting.m_strUploadIp = value;
                serversetting.m_ServerData.SetString("Upload", "UploadIp", value);
            }
        }
        public static int UploadPort
        {
            get
            {
                return serversetting.m_nUploadPort;
            }
            set
            {
                serversetting.m_nUploadPort = value;
                serversetting.m_ServerData.SetInt("Upload", "UploadPort", value);
            }
        }
        public static string DownloadIP
        {
            get
            {
                return serversetting.m_strDownloadIp;
            }
            set
            {
                serversetting.m_strDownloadIp = value;
                serversetting.m_ServerData.SetString("Download", "DownloadIp", value);
            }
        }
        public static int DownloadPort
        {
            get
            {
                return serversetting.m_nDownloadPort;
            }
            set
            {
                serversetting.m_nDownloadPort = value;
                serversetting.m_ServerData.SetInt("Download", "DownloadPort", value);
            }
        }
        
		/// <summary>
		/// The setter ignores null or empty values, so the previous URL stays in place; that URL is
		/// empty unless the file or an earlier set supplied one.
		/// </summary>
		public static string WWWDownLoadUrl
		{
			get{
				return serversetting.m_strWWWDownLoadUrl;
			}
			set{
				if (value != null && value.Length > 0) {
					serversetting.m_strWWWDownLoadUrl = value;	
					serversetting.m_ServerData.SetString("WWWDownload", "url", value);
				}
			}
		}
		/// <summary>
		/// As with the URL setter, a null or empty address leaves both the current value and the
		/// ini data untouched.
		/// </summary>
		public static string PhotoWallDownloadIP
		{
			get{
				return serversetting.m_strPhotoWallDownloadIP;
			}
			set{
				if (value != null && value.Length > 0) {
					serversetting.m_strPhotoWallDownloadIP = value;	
					serversetting.m_ServerData.SetString("PhotoWallDownload", "IP", value);
				}
			}
		}
		public static int PhotoWallDownloadPort
		{
			get{
				return serversetting.m_nPhotoWallDownloadPort;
			}
			set{
				serversetting.m_nPhotoWallDownloadPort = value;
				serversetting.m_ServerData.SetInt("PhotoWallDownload", "Port", value);
			}
		}

		public static string PhotoWallUploadIP
		{
			get{
				return serversetting.m_strPhotoWallUploadIP;
			}
			set{
				if (value != null && value.Length > 0) {
					serversetting.m_strPhotoWallUploadIP = value;	
					serversetting.m_ServerData.SetString("PhotoWallUpload", "IP", value);
				}
			}
		}
		public static int PhotoWallUploadPort
		{
			get{
				return serversetting.m_nPhotoWallUploadPort;
			}
			set{
				serversetting.m_nPhotoWallUploadPort = value;
				serversetting.m_ServerData.SetInt("PhotoWallUpload", "Port", value);
			}
		}

        /// <summary>
        /// Creates and fills the shared instance on first use, and every public property goes
        /// through here, so whichever property is touched first triggers the file load.
        /// </summary>
        private static ServerSetting serversetting
        {
            get
            {
                if (s_ServerSetting == null)
                {
                    s_ServerSetting = new ServerSetting();
                    s_ServerSetting.m_ServerData.LoadIni(s_AssetDir + "Servers.ini", false, false);

                    // The last argument of each Get call is the fallback for that key, so the main
                    // server and the photo wall endpoints all have built-in addresses and ports.
                    s_ServerSetting.m_strServIP = s_ServerSetting.m_ServerData.GetString("Server", "ServerIp", "203.0.113.10");
                    s_ServerSetting.m_nServPort = s_ServerSetting.m_ServerData.GetInt("Server", "ServerPort", 7750);
                    s_ServerSetting.m_strUploadIp = s_ServerSetting.m_ServerData.GetString("Upload", "UploadIp", "upload.example");
                    s_ServerSetting.m_nUploadPort = s_ServerSetting.m_ServerData.GetInt("Upload", "UploadPort", 8887);
                    s_ServerSetting.m_strDownloadIp = s_ServerSetting.m_ServerData.GetString("Download", "DownloadIp", "download.example");
                    s_ServerSetting.m_nDownloadPort = s_ServerSetting.m_ServerData.GetInt("Download", "DownloadPort", 8887);
					s_ServerSetting.m_strWWWDownLoadUrl = s_ServerSetting.m_ServerData.GetString("WWWDownload", "url", "");

					s_ServerSetting.m_strPhotoWallDownloadIP = s_ServerSetting.m_ServerData.GetString("PhotoWallDownload", "IP", "172.16.6.21");
					s_ServerSetting.m_nPhotoWallDownloadPort = s_ServerSetting.m_ServerData.GetInt("PhotoWallDownload", "Port", 8080);

					s_ServerSetting.m_strPhotoWallUploadIP = s_ServerSetting.m_ServerData.GetString("PhotoWallUpload", "IP", "172.16.6.21");
					s_ServerSetting.m_nPhotoWallUploadPort = s_ServerSetting.m_ServerData.GetInt("PhotoWallUpload", "Port", 8080);
                 }
                return s_ServerSetting;
            }
        }

        /// <summary>
        /// Only stores the directory, and calling it after any property has been used does not
        /// reload anything, because the instance already exists.
        /// </summary>
        public static void InitServerSetting(string assetDir)
        {
            s_AssetDir = assetDir;
        }
    }
}
