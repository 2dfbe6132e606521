using System.IO;
using System.Text;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Model;
using UnityEngine;

namespace PrideLor.Client.Logic.Ress
{
    /// <summary>
    /// Loads the dance mode table into StaticData.ModelDataMgr: a line a mode, its id (a SongMode
    /// value), '=', its name, and after a ',' the song chooser's icon, if it has one.
    /// </summary>
    public class CModelInfoLoader : TxtDataLoader
    {
        public override void LoadDataFromBuffer(byte[] bytes)
        {
            if (bytes != null && bytes.Length > 0)
            {
                using (StreamReader sr = new StreamReader(new MemoryStream(bytes), Encoding.UTF8))
                {
                    string line = null;
                    while ((line = sr.ReadLine()) != null)
                    {
                        int index = line.IndexOf('=');
                        byte id = 0;
                        if (index <= 0 || !byte.TryParse(line.Substring(0, index).Trim(), out id))
                            continue;
                        string[] values = line.Substring(index + 1).Split(',');
                        CModelInfo info = new CModelInfo();
                        info.m_nModelID = id;
                        info.m_strModelName = values[0].Trim();
                        if (values.Length > 1)
                        {
                            info.m_strChooseMusicIcon = values[1].Trim();
                        }
                        StaticData.ModelDataMgr.AddModelInfo(info);
                    }
                }
            }
            else
            {
                Debug.LogError("CModelInfoLoader, Load txt Error");
            }
        }
    }
}
