/*
 * Groups the frames of one photo wall. Awake indexes the frames by their ID, and each frame click
 * is routed to OnClick_item together with whether that frame is still loading. LoadPhotos gives
 * the mode, frame info and role ID to the matching frame for each entry in ListPhotoInfo and
 * starts the loads in order. LoadPhoto refreshes a single frame, and UnloadPhotos unloads every
 * indexed frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Common;

public class PhotoWall_wallModel : MonoBehaviour
{
	//照片墙的索引是从1开始的，1-左边的墙，2 - 中间的墙，3 - 右边的墙
	[SerializeField]
	int m_ID;
    public int ID { get { return m_ID; } }
    public Action<IPhotoFrameInfo, bool> OnClick_item { get; set; }
    public List<IPhotoFrameInfo> ListPhotoInfo { get; set; }
    public uint RoleID { get; set; }
    public EPhotoWallMode Mode { get; set; }

    [SerializeField]
    GameObject m_wall;
    [SerializeField]
    PhotoWall_frame[] m_frames;
    public PhotoWall_frame[] Photo_frames { get { return m_frames; } }
    Dictionary<int, PhotoWall_frame> m_dicFrames;
    void Awake()
    {
        m_dicFrames = new Dictionary<int, PhotoWall_frame>();
        if (m_frames != null)
        {
            for (int i = 0; i < m_frames.Length; i++)
            {
                // Null frames and frames that repeat an earlier ID are logged and left out of the
                // index. A frame with a duplicate ID therefore gets no click handler and is never
                // loaded.
                if (null != m_frames[i] && !m_dicFrames.ContainsKey(m_frames[i].ID))
                {
                    m_dicFrames.Add(m_frames[i].ID, m_frames[i]);
                    m_frames[i].OnClickFrame = OnClick_frame;
                }
                else
                {
                    Debug.LogError("PhotoWall:  prefab frame is null or wrong ID");
                }
            }
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnClick_frame(PhotoWall_frame frame)
    {
        if (OnClick_item != null)
        {
            OnClick_item(frame.FrameInfo, frame.Loading);
        }
    }
    
    public IEnumerator LoadPhotos()
    {
        var allInfos = ListPhotoInfo;
        for (int i = 0; i < allInfos.Count; i++)
        {
            var photoInfo = allInfos[i];
            if (m_dicFrames.ContainsKey(photoInfo.ID))
            {
                m_dicFrames[photoInfo.ID].Mode = this.Mode;
                m_dicFrames[photoInfo.ID].FrameInfo = photoInfo;
                m_dicFrames[photoInfo.ID].RoleID = RoleID;
                // Each frame's LoadPhoto returns after one frame, so this only spaces out the
                // starts. A later frame can begin before an earlier one has finished loading.
                yield return StartCoroutine(m_dicFrames[photoInfo.ID].LoadPhoto());
            }
            else
            {
                Debug.LogError("PhotoWall_wallModel: there is no photo in datas; id =  " + photoInfo.ID);
            }
        }
        yield return null;
    }

    public IEnumerator LoadPhoto(IPhotoFrameInfo frameInfo)
    {
        if (m_dicFrames != null && m_dicFrames.ContainsKey(frameInfo.ID))
        {
            var frame = m_dicFrames[frameInfo.ID];
            // Unlike LoadPhotos, this keeps the frame's previous Mode.
            frame.FrameInfo = frameInfo;
            frame.RoleID = RoleID;
            yield return StartCoroutine(frame.LoadPhoto());
        }
    }

    public void UnloadPhotos()
    {
        var itor = m_dicFrames.GetEnumerator();
        while(itor.MoveNext())
        {
            itor.Current.Value.UnloadPhoto();
        }
    }
}
