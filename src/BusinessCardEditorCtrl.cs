/*
 * Drives the business card editor panel. A checkbox tab selects a card type (Background, Effect or
 * Decoration), which refills the OverlappedGrid with that type's config list and finds the
 * matching BusinessCardLoader in CardList. PreviewCard shows an id on that loader without
 * equipping it, while RequireEquip sends an equip request to the server. Server replies for equip
 * and unlock only refresh the grid state and the tips. Switching type or closing the panel puts
 * the loader back on the equipped id if a different one was being previewed.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.BusinessCard;
using PrideLor.Client.Network;
using PrideLor.Client.Network.BusinessCard;
using UnityEngine;

public class BusinessCardEditorCtrl : NetMonoBehaviour {
    /// <summary>
    /// Id currently shown on the loader. It is reset to the equipped id on each type switch, and
    /// compared with that id when leaving a type.
    /// </summary>
    public uint PreviewId { get; private set; }

    [SerializeField]
    private UICheckboxExtern m_InitType;

    [SerializeField]
    private OverlappedGrid m_Grid;

    private BusinessCardLoader m_CurrentLoader;

    public BusinessCardLoader[] CardList {
        get;
        set;
    }

    public bool IsShow {
        set {
            gameObject.SetActive(value);
            if (value) {
                if (null != m_InitType) {
                    m_InitType.CheckedInstantly = true;
                }
                RefreshTips();
            } else {
                // Max acts as "no type": setting it runs the revert-preview logic in CurrentType
                // and leaves m_CurrentLoader null.
                CurrentType = EBusinessCardType.Max;
                // 关闭的时候，为了让用户重新打开的时候定位默认背景，需要取消高亮
                if (null != m_InitType) {
                    m_InitType.optionCanBeNone = true;  // 更改可否都不选
                    m_InitType.CheckedInstantly = false;  // 先让界面不选
                    m_InitType.optionCanBeNone = false;  // 再改回常规选择状态
                }
            }
        }
    }

    [SerializeField]
    private GameObject[] m_TipsGo;

    /// <summary>
    /// Max means no tab is active; CurrentType skips the revert and the grid refill for this value.
    /// </summary>
    private EBusinessCardType m_CardType = EBusinessCardType.Max;
    private EBusinessCardType CurrentType {
        set {
            // Acts only on a real change, so re-checking the same tab neither refills the grid nor
            // resets PreviewId.
            if( ( int )m_CardType != ( int )value ) {
                if( m_CardType != EBusinessCardType.Max ) {
                    uint checkedId = BusinessCardData.GetEquipId( m_CardType ) ;
                    if( checkedId != PreviewId ) {
                        // 退出之前，如果预览的不是默认的，请切回
                        if( null != m_CurrentLoader ) {
                            m_CurrentLoader.ShowId( checkedId ) ;
                        }
                    }
                }
                m_CardType = value;
                m_CurrentLoader = null ;  // 每次打开为null，以便重新打开还能定位默认

                if( ( int )m_CardType != ( int )EBusinessCardType.Max ) {
                    if( null != m_Grid ) {
                        // This component is passed as the item controller. A null page handler
                        // means OverlappedGrid only updates its own page label and arrows.
                        m_Grid.RefreshGrid( BusinessCardData.GetConfigList( m_CardType ), this, null ) ;
                    }
                    m_CurrentLoader = GetList( m_CardType ) ;
                    PreviewId = BusinessCardData.GetEquipId( m_CardType ) ;
                }
            }
        }
    }

    private void Start() {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BusinessCardEquip, OnBusinessCardEquip);
        // 解锁名片卡面板
        NetObserver.AddNetMsgProcessor( GameMsgType.MSG_S2C_BusinessCardUnlockCard, OnBusinessCardUnlockCard ) ;
    }

    public void RequireEquip(uint id) {
        // Skips the request when the id is already equipped for the current type. The server's
        // reply is handled by OnBusinessCardEquip, which refreshes the grid.
        if( BusinessCardData.GetEquipId( m_CardType ) != id ) {
            MsgSender.SendMsg<GameMsg_C2S_EquipBusinessCard>( ( msg ) => {
                if( null != msg ) {
                    msg.m_nCardID = id ;
                    msg.m_CardType = m_CardType ;
                }
            }, GameMsgType.MSG_S2C_BusinessCardEquip ) ;
        }
    }

    public void PreviewCard(uint id) {
        if (PreviewId != id) {
            if (null != m_CurrentLoader) {
                m_CurrentLoader.ShowId(id);
            }
            PreviewId = id;
        }

        // The grid state is refreshed even when the id did not change.
        if( null != m_Grid ) {
            m_Grid.RefreshState();
        }
    }

    private void RefreshTips() {
        GameObject go = null ;
        EBusinessCardType type = EBusinessCardType.None ;
        int index = 0 ;
        // Tip objects are indexed by enum value, so m_TipsGo[i] belongs to (EBusinessCardType)i.
        // Null slots are skipped.
        for( int count = m_TipsGo != null ? m_TipsGo.Length : 0 ; index < count ; ++index ) {
            go = m_TipsGo[index];
            if( null == go ) {
                continue ;
            }
            type = ( EBusinessCardType )index ;
            UIUtils.SetActive( go, BusinessCardData.HasTips( type ) ) ;
        }
    }

    private BusinessCardLoader GetList( EBusinessCardType type ) {
        BusinessCardLoader loader = null ;
        int index = 0 ;
        // Returns the first non-null loader whose CardType matches, or null. loader is reset on
        // each pass, so an unmatched last entry is never returned.
        for( int count = CardList != null ? CardList.Length : 0 ; index < count ; ++index ) {
            loader = CardList[index] ;
            if( null == loader ) {
                continue ;
            }
            if( loader.CardType == type ) {
                break ;
            }
            loader = null ;
        }
        return loader ;
    }

    private void OnBusinessCardEquip( GameMsgBase Msg ) {
        if( null != m_Grid ) {
            m_Grid.RefreshState();
        }
    }

    // 解锁名片卡成功的消息处理
    private void OnBusinessCardUnlockCard(GameMsgBase msg) {
        if (null != m_Grid) {
            m_Grid.RefreshState();
        }

        RefreshTips();
    }

    private void OnClickClose() {
        IsShow = false;
    }

    private void OnActiveBackground( bool isActive ) {
        if( isActive ) {
            CurrentType = EBusinessCardType.Background;
        }
    }

    private void OnActiveEffect( bool isActive ) {
        if( isActive ) {
            CurrentType = EBusinessCardType.Effect;
        }
    }

    private void OnActiveDecoration( bool isActive ) {
        if( isActive ) {
            CurrentType = EBusinessCardType.Decoration;
        }
    }
}
