using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network.Activity;

/// <summary>
/// Makes the players from their brief attributes (and their genes) and keeps the ones it made.
/// </summary>
public class PlayerManager
{
    private static List<PlayerBase> s_Players = new List<PlayerBase>();

    public static PlayerBase CreateLogic(BriefAttr briefAttr)
    {
        return CreateLogic(null, briefAttr, true, null, null, false);
    }

    public static PlayerBase CreateLogic(BriefAttr briefAttr, bool bVisible)
    {
        return CreateLogic(null, briefAttr, bVisible, null, null, false);
    }

    public static PlayerBase CreateLogic(BriefAttr briefAttr, bool bVisible, NetReadBuffer itemBuf, NetReadBuffer geneBuf)
    {
        return CreateLogic(null, briefAttr, bVisible, itemBuf, geneBuf, false);
    }

    public static PlayerBase CreateLogic(BriefAttr briefAttr, bool bVisible, NetReadBuffer itemBuf, NetReadBuffer geneBuf, bool dontDestroyOnLoad)
    {
        return CreateLogic(null, briefAttr, bVisible, itemBuf, geneBuf, dontDestroyOnLoad);
    }

    public static PlayerBase CreateLogic(GameObject targetObject, BriefAttr briefAttr, bool bVisible, NetReadBuffer itemBuf)
    {
        return CreateLogic(targetObject, briefAttr, bVisible, itemBuf, null, false);
    }

    /// <summary>
    /// The player goes on the target object, or on a new object of its own.
    /// </summary>
    public static PlayerBase CreateLogic(GameObject targetObject, BriefAttr briefAttr, bool bVisible, NetReadBuffer itemBuf, NetReadBuffer geneBuf, bool dontDestroyOnLoad)
    {
        if (briefAttr == null)
        {
            Debug.LogError("PlayerManager.CreateLogic briefAttr can not be null");
            return null;
        }
        GameObject go = targetObject != null ? targetObject : new GameObject("Player_" + briefAttr.m_nRoleID);
        if (dontDestroyOnLoad)
        {
            Object.DontDestroyOnLoad(go);
        }

        NewPlayer player = go.AddComponent<NewPlayer>();
        PlayerAttr attr = new PlayerAttr();
        attr.RoleID = briefAttr.m_nRoleID;
        attr.RoleName = briefAttr.m_strRoleName;
        attr.IsBoy = briefAttr.m_bIsBoy;
        attr.DanceSexIsBoy = briefAttr.m_bIsBoy;
        attr.SkinColor = briefAttr.m_nSkinColor;
        attr.TransformID = briefAttr.m_nTransformId;
        attr.IsVIP = briefAttr.m_bIsVIP;
        attr.VIPLevel = briefAttr.m_nVIPLevel;
        attr.VehicleID = briefAttr.m_nVehicleID;
        attr.VehiclePos = briefAttr.m_nVehiclePos;
        player.RoleAttr = attr;
        player.RoleItem = new PlayerItem();
        player.RoleGene = new PlayerGene();
        if (geneBuf != null)
        {
            player.RoleGene.SerializeGene(geneBuf);
        }
        player.IsToShow = bVisible;

        s_Players.Add(player);
        return player;
    }

    /// <summary>
    /// A player on the target object with the source player's attributes, items and genes.
    /// </summary>
    public static PlayerBase CopyLogic(PlayerBase srcPlayer, GameObject targetGO)
    {
        if (srcPlayer == null || srcPlayer.RoleAttr == null)
        {
            return null;
        }
        PlayerBase player = CreateLogic(targetGO, GetBriefAttr(srcPlayer.RoleAttr), true, null, null, false);
        player.RoleItem = srcPlayer.RoleItem;
        player.RoleGene = srcPlayer.RoleGene != null ? (PlayerGene)srcPlayer.RoleGene.Clone() : null;
        return player;
    }

    private static BriefAttr GetBriefAttr(PlayerAttr attr)
    {
        BriefAttr briefAttr = new BriefAttr();
        briefAttr.m_nRoleID = attr.RoleID;
        briefAttr.m_strRoleName = attr.RoleName;
        briefAttr.m_bIsBoy = attr.IsBoy;
        briefAttr.m_nSkinColor = attr.SkinColor;
        briefAttr.m_nTransformId = attr.TransformID;
        briefAttr.m_bIsVIP = attr.IsVIP;
        briefAttr.m_nVIPLevel = attr.VIPLevel;
        briefAttr.m_nVehicleID = attr.VehicleID;
        briefAttr.m_nVehiclePos = attr.VehiclePos;
        return briefAttr;
    }

    public static PlayerBase CopyLogicDress(PlayerBase srcPlayer)
    {
        return CopyLogicDress(srcPlayer, true);
    }

    /// <summary>
    /// A new player dressed as the source player.
    /// </summary>
    public static PlayerBase CopyLogicDress(PlayerBase srcPlayer, bool bVisible)
    {
        PlayerBase player = CopyLogic(srcPlayer, null);
        if (player != null)
        {
            player.IsToShow = bVisible;
        }
        return player;
    }

    /// <summary>
    /// The main player, from the player info block of the enter message ("playerInfo": after the
    /// unlocked poses, the role's id, name, sex and skin colour, its constellation and whether it
    /// may change it, the line's id and name; the titles follow); it lives across scenes. Null
    /// when the block was not sent.
    /// </summary>
    public static PlayerBase CreateMainPlayerLogic(GameMsg_S2C_CreateRoleSuc msg)
    {
        NetReadBuffer buf = msg.GetPacketBuffer("playerInfo");
        if (buf == null)
        {
            Debug.LogError("PlayerManager.CreateMainPlayerLogic no player info");
            return null;
        }
        BriefAttr briefAttr = new BriefAttr();
        briefAttr.m_nRoleID = buf.GetUInt();
        briefAttr.m_strRoleName = buf.GetPerfixString();
        briefAttr.m_bIsBoy = buf.GetBool();
        briefAttr.m_nSkinColor = buf.GetByte();
        CommonLogicData.MainPlayer = CreateLogic(null, briefAttr, true, null, null, true);
        PlayerAttr attr = CommonLogicData.MainPlayer.RoleAttr;
        attr.Constellation = buf.GetByte();
        attr.IsCanChangeXingzuo = buf.GetBool();
        attr.CurLineID = buf.GetInt();
        attr.CurLineName = buf.GetPerfixString();
        CommonLogicData.MainPlayer.RoleItem = new MainPlayerItem();
        return CommonLogicData.MainPlayer;
    }

    /// <summary>
    /// Runs the handler on each player made here.
    /// </summary>
    public static void HandlePlayers(Callback<PlayerBase> handler)
    {
        for (int i = 0; i < s_Players.Count; ++i)
        {
            handler(s_Players[i]);
        }
    }

    /// <summary>
    /// Shows or hides the cloth (light) effects of every player made here.
    /// </summary>
    public static void ShowClothEffect(bool show)
    {
        HandlePlayers(delegate (PlayerBase player)
        {
            if (player != null)
            {
                player.ShowClothEffect(show);
            }
        });
    }

    public static void DestroyPlayersData()
    {
        for (int i = 0; i < s_Players.Count; ++i)
        {
            if (s_Players[i] != null)
            {
                s_Players[i].DestroyPlayerImmediate();
            }
        }
        s_Players.Clear();
    }
}
