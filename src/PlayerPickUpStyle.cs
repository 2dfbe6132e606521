/*
 * Plays a pick-up animation on the owner, then dresses the owner in the picked-up cloth item,
 * shows rarity effects and reward toasts, and finally puts back the outfit worn before.
 * PlayAnimationEffect starts the Process coroutine, which runs LoadAnimation, LoadCloth,
 * ShowPickUpEffectTips and Release in that order and then invokes the callback. LoadCloth and
 * OnUpdate share m_IsLoading, and the cloth load is cut short once it has run m_LoadingTime real
 * seconds. m_PrevClothType and m_OriginClothDict are filled while the cloth is tried on and tell
 * Release which slot to clear and which items to reload.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Loader;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using System.Collections.Generic;
using PrideLor.Client.Data.Tips;

public class PlayerPickUpStyle : PlayerStyle
{
    /// <summary>
    /// Raised by LoadCloth and lowered by OnUpdate after m_LoadingTime seconds, which ends
    /// LoadCloth's loop early.
    /// </summary>
    private bool m_IsLoading = false;
    private float m_LoadingStartTime = 0f;
    /// <summary>
    /// Seconds allowed for the cloth load. It stays 2 unless PlayAnimationEffect finds an
    /// AmusementScene and copies its LoadingTime.
    /// </summary>
    private float m_LoadingTime = 2f;
    private string m_ClipName = null;
    private IEnumerator m_Cor = null;

    private uint m_PrevCloth = 0;

    /// <summary>
    /// Maps the item id of each outfit piece found equipped before a try-on to its slot, and
    /// Release reloads every entry. Entries are only added, so ids from earlier try-ons remain.
    /// </summary>
    private Dictionary<uint, ItemCloth_Type> m_OriginClothDict = new Dictionary<uint, ItemCloth_Type>();
    /// <summary>
    /// ItemCloth_Type_Begin stands for "no slot tried on yet", and Release skips its unload step
    /// while this value is held.
    /// </summary>
    private ItemCloth_Type m_PrevClothType = ItemCloth_Type.ItemCloth_Type_Begin;

    public override PlayerStyleType StyleType
    {
        get { return PlayerStyleType.PickUpItem; }
    }

    public override void BeRemoved()
    {
        base.BeRemoved();
        // Removal also frees the loaded pick-up clip, so neither the animation component nor the
        // loader keeps it.
        ReleaseCurClip();
    }

    public override void OnUpdate()
    {
        // Uses real time, so the limit ignores Time.timeScale. With the default 2, a load started
        // at 10.0 is cut off on the first update at or after 12.0.
        if (m_IsLoading && Time.realtimeSinceStartup - m_LoadingStartTime >= m_LoadingTime)
        {
            m_IsLoading = false;
        }
    }

    private void ReleaseCurClip()
    {
        // Destroys the clip on the owner's animation and releases the loader's copy, both under
        // the same name.
        if (!string.IsNullOrEmpty(m_ClipName))
        {
            OwnerAni.DestroyClip(m_ClipName);
            AnimationLoader.ReleaseAnimation(m_ClipName);
        }
    }

    public IEnumerator LoadAnimation(string clipName)
    {
        if (OwnerAni != null)
        {
            // The previous clip is freed before its name is replaced, because after that it could
            // no longer be released.
            ReleaseCurClip();

            m_ClipName = clipName;

            if (!string.IsNullOrEmpty(m_ClipName))
            {
                // Stepping the loader's enumerator inside this one lets Process wait on it frame
                // by frame without starting a separate coroutine.
                IEnumerator itor = AnimationLoader.LoadSingleAnimation(m_ClipName);

                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
            else
            {
                Debug.LogWarning("PlayerStarShowHeadlineStyle.PlayAnimation m_ClipName can not be null or empty");
            }
        }
    }

    IEnumerator Release()
    {
        IEnumerator itor = null;
        // First clears the slot that LoadClothAsync dressed, removing both the body part and its
        // cloth effect.
        if (m_PrevClothType != ItemCloth_Type.ItemCloth_Type_Begin)
        {
            itor = OwnerPlayer.UnloadBodyPartAsync(m_PrevClothType, true, false);
            while (itor.MoveNext())
            {
                yield return null;
            }

            itor = OwnerPlayer.UnloadClothEffect(m_PrevClothType);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        CItemInfo itemInfo = null;
        // Then reloads each originally equipped item with the same atlas and effect data used when
        // trying on.
        foreach (KeyValuePair<uint, ItemCloth_Type> pair in m_OriginClothDict)
        {
            itemInfo = ItemDataMgr.GetByID(pair.Key);
            itor = OwnerPlayer.LoadBodyPartAsync(pair.Key, pair.Value, itemInfo.m_strAtlas + ".clh", null, false);
            while (itor.MoveNext())
            {
                yield return null;
            }

            itor = OwnerPlayer.LoadClothEffect(itemInfo.m_nClothEffect, pair.Value, itemInfo.m_ClothColor);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }

    public void PlayAnimationEffect(string anim, Callback<SceneBehaviourParam> callback, ScenePickUpParam param)
    {
        // Only an AmusementScene on the current scene object supplies a loading limit; otherwise
        // the last value is kept.
        AmusementScene amuseSceneTemp = CSceneBehaviour.Current.gameObject.GetComponent<AmusementScene>();
        if (amuseSceneTemp != null)
        {
            m_LoadingTime = amuseSceneTemp.LoadingTime;
        }

        // Each call runs a new enumerator with its own anim, callback and param; one still
        // running is stopped first.
        if (m_Cor != null)
        {
            StopCoroutine(m_Cor);
        }

        m_Cor = Process(anim, callback, param);
        StartCoroutine(m_Cor);
    }

    IEnumerator Process(string anim, Callback<SceneBehaviourParam> callback, ScenePickUpParam param)
    {
        IEnumerator itor = LoadAnimation(anim);
        while (itor.MoveNext())
        {
            yield return null;
        }

        AnimationClip clip = AnimationLoader.GetAnimationClip(m_ClipName);
        // The clip is added with WrapMode.Once, so it plays a single time.
        OwnerAni.AddClip(clip, m_ClipName, WrapMode.Once, 2, 0);

        AnimationState state = OwnerAni[m_ClipName];

        OwnerAni.CrossFade(m_ClipName);
        // Waits for the clip's duration at its playback speed. For example, a 3-second clip at
        // speed 1.5 waits 2 seconds.
        yield return new WaitForSeconds(clip.length / state.speed);

        // This timestamp is what OnUpdate measures against to bound the cloth load that follows.
        m_LoadingStartTime = Time.realtimeSinceStartup;
        itor = LoadCloth(param.m_ClothId);
        while (itor.MoveNext())
        {
            yield return null;
        }

        AmusementScene amuseScene = CSceneBehaviour.Current.gameObject.GetComponent<AmusementScene>();
        if (amuseScene != null)
        {
            amuseScene.SetEffectActive(param.m_RareType);
        }

        ShowPickUpEffectTips(param);

        // Without an AmusementScene the result is shown for zero seconds before the outfit is
        // restored.
        yield return new WaitForSeconds(amuseScene != null ? amuseScene.StayTime : 0f);

        if (amuseScene != null)
        {
            amuseScene.SetEffectDisActive();
        }

        itor = Release();
        while (itor.MoveNext())
        {
            yield return null;
        }

        // The callback runs only after the original outfit has been reloaded.
        if (callback != null)
        {
            callback(param.m_Param);
        }
    }

    private void ShowPickUpEffectTips(ScenePickUpParam param)
    {
        string strTip_1 = null;
        string strTip_2 = null;
        // Picks one heading for ordinary items and one for rare items based on rarity. Any rarity
        // not listed leaves both null, so nothing is shown.
        switch (param.m_RareType)
        {
            case PickUpLucky.Normal:
                strTip_1 = SystemTips.GetTipsContent("Amusement_PickUpNormal");
                strTip_2 = strTip_1;
                break;

            case PickUpLucky.BlackAfrica:
                strTip_1 = SystemTips.GetTipsContent("Amusement_PickUpAfrica");
                strTip_2 = SystemTips.GetTipsContent("Amusement_PickUpNormal");
                break;

            case PickUpLucky.WhiteEurope:
                strTip_1 = SystemTips.GetTipsContent("Amusement_PickUpEurope");
                strTip_2 = SystemTips.GetTipsContent("Amusement_PickUpEurope2nd");
                break;

            default:
                break;
        }

        if (!string.IsNullOrEmpty(strTip_1))
        {
            ShowToast(strTip_1, param.m_ItemList);
            // Rare items get their own toast, and each call returns at once when its list is
            // empty.
            ShowToast(strTip_2, param.m_RareItemList);
        }
    }

    private void ShowToast(string tip, List<RewardItemElem> itemList)
    {
        if (itemList.Count == 0)
        {
            return;
        }

        // Merges duplicate item ids by adding later counts onto the first element seen with that
        // id, so that element in the caller's list is changed.
        Dictionary<uint, RewardItemElem> itemDataDict = new Dictionary<uint, RewardItemElem>();

        RewardItemElem elem = null;
        CItemInfo itemInfo = null;

        for (int i = 0; i < itemList.Count; ++i)
        {
            elem = itemList[i];

            if (itemDataDict.ContainsKey(elem.ItemId))
            {
                itemDataDict[elem.ItemId].m_nCount += elem.Count;
            }
            else
            {
                itemDataDict.Add(elem.ItemId, elem);
            }
        }

        string strTemp = null;

        string strContent = tip;

        foreach (KeyValuePair<uint, RewardItemElem> pair in itemDataDict)
        {
            itemInfo = ItemDataMgr.GetByID(pair.Key);
            // Items without item data are skipped and add nothing to the text.
            if (itemInfo != null)
            {
                strTemp = SystemTips.GetTipsContent("Amusement_PickUpNum", itemInfo.m_strName, pair.Value.Count);

                strContent = string.Join(string.Empty, new string[] { strContent, strTemp });
            }
        }

        // The text differs from the tip only when at least one item line was appended. Its last
        // character is dropped before it is shown as a three-second toast.
        if (strContent != tip)
        {
            strContent = strContent.Substring(0, strContent.Length - 1);
            DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(strContent, 3f);
        }
    }

    private IEnumerator LoadCloth(uint cloth)
    {
        m_IsLoading = true;

        IEnumerator itor = LoadClothAsync(cloth);

        // MoveNext runs before the flag is checked, so one more load step may run after the time
        // limit. After that the remaining steps of LoadClothAsync are abandoned.
        while (itor.MoveNext() && m_IsLoading)
        {
            yield return null;
        }

        m_IsLoading = false;
    }

    private IEnumerator LoadClothAsync(uint clothId)
    {
        CItemInfo itemInfo = ItemDataMgr.GetByID(clothId);
        if (itemInfo != null)
        {
            // The item's cloth position decides which slot is cleared and reloaded.
            ItemCloth_Type clothType = (ItemCloth_Type)itemInfo.GetClothPos();
            m_PrevClothType = clothType;

            CEquipItem equipItem = OwnerPlayer.RoleItem.GetCurrentEquip(clothType);

            if (equipItem != null && equipItem.ItemInfo != null)
            {
                m_PrevCloth = equipItem.ItemInfo.m_nType;
                // The dictionary is keyed by item id, so an item already recorded is not added
                // again.
                if (!m_OriginClothDict.ContainsKey(m_PrevCloth))
                {
                    m_OriginClothDict.Add(m_PrevCloth, clothType);
                }
            }

            IEnumerator itor = null;

            // m_PrevCloth keeps its last value when nothing is equipped in the slot. The slot is
            // emptied first unless the equipped id equals the one being tried on.
            if (m_PrevCloth != clothId)
            {
                itor = OwnerPlayer.UnloadBodyPartAsync(clothType, true, false);

                while (itor.MoveNext())
                {
                    yield return null;
                }

                itor = OwnerPlayer.UnloadClothEffect(clothType);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }

            itor = OwnerPlayer.LoadBodyPartAsync(clothId, clothType, itemInfo.m_strAtlas + ".clh", null, false);
            while (itor.MoveNext())
            {
                yield return null;
            }

            itor = OwnerPlayer.LoadClothEffect(itemInfo.m_nClothEffect, clothType, itemInfo.m_ClothColor);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }
}
