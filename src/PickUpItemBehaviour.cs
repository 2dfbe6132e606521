/*
 * A scene pick-up point that gives the behaviour system a move-to transform and a pick-up
 * animation name for each gender, and drives the item's visuals. Start points the button message
 * at the current scene object and builds a lookup from lucky value to effect out of the inspector
 * array. OnShow creates the highlight effect on its first call, enables the collider and shows the
 * listed objects, and OnHide disables the collider and hides them again. SetEffectActive spawns
 * the effect for a lucky value and keeps a reference to it so DisableEffect can deactivate it
 * later.
 */
using UnityEngine;
using PrideLor.Client.Common;

//捡拾物品行为
public class PickUpItemBehaviour : BehaviourOperation {

	[SerializeField]
	private UIButtonMessage m_BtnMsg;//通知游戏主逻辑

	public SceneItem SceneItem {
		get { return m_SceneItem; }
	}
	
	[SerializeField]
	private SceneItem m_SceneItem;//场景物品

	public override BehaviourID BehaviourID {
		get { return BehaviourID.PlayerPickUpItemAnimation; }
	}


	[SerializeField]
	private Transform m_EffectParent;//捡起来时的特效
	[SerializeField]
	private GameObject[] m_NeedHideArr;//需要隐藏的物品
	[SerializeField]
	private string m_BoyPickUpModelAnim;//男生捡起普通物品的动画
	[SerializeField]
	private string m_GirlPickUpModelAnim;//女生捡起普通物品的动画

	[SerializeField]
	private Transform m_Trans;//玩家位置

	public override Transform GetPlayerMoveToTrans()
	{ 
		return m_Trans;
	}
	
	//获取玩家动画
	public override string GetBoyAnimation() { return m_BoyPickUpModelAnim; }
	public override string GetGirlAnimation() { return m_GirlPickUpModelAnim; }

	//高亮特效
	[SerializeField] private CreatePrefab m_HighLightEffect;

	[SerializeField]//显示消息的距离
	private int m_IndexOffset = -1;
	
	//拾起来的特效，以物品和幸运值物品不同
	[SerializeField] private LuckyEffect[] m_PickUpEffects;
	[SerializeField]private Collider m_Collider;

	//拾起来的特效字典
	private System.Collections.Generic.Dictionary<PickUpLucky, CreatePrefab> m_PickUpEffectDict = new System.Collections.Generic.Dictionary<PickUpLucky, CreatePrefab>();
	//当前拾起来的特效
	private GameObject m_CurPickUpEffect;

	public Vector3 PlayerPos {
		get { return m_PlayerPos; }
	}
	
	[SerializeField]private Vector3 m_PlayerPos = Vector3.zero;//人物交互动作位置

	public float LoadingTime {
		get { return m_LoadingTime; }
	}
	
	[SerializeField]private float m_LoadingTime = 3f;//播放正常拾起动画的加载时间

	public float StayTime {
		get { return m_StayTime; }
	}
	
	[SerializeField]private float m_StayTime = 5f;//播放特效的时间

	private bool m_IsInit = false;

	void Start(){
		if(m_BtnMsg != null && CSceneBehaviour.Current != null){
			m_BtnMsg.target = CSceneBehaviour.Current.gameObject;//场景
		}
		for (int i = 0; i < m_PickUpEffects.Length; i++) {
			m_PickUpEffectDict[ m_PickUpEffects[i].m_Lucky ] = m_PickUpEffects[i].m_Effect;
		}
	}

	public void SetEffectActive(PickUpLucky lucky){
		// Cleared first, so a lucky value with no effect leaves DisableEffect nothing to turn off.
		// The previous effect instance is dropped without being deactivated.
		m_CurPickUpEffect = null;
		CreatePrefab create;
		if (m_PickUpEffectDict.TryGetValue (lucky, out create)) {
			Transform pickuptrans = create.CreateItemPrefab<Transform>();
			m_CurPickUpEffect = pickuptrans.gameObject;
		}
	}

	//显示出来
	public void OnShow(){
		// The flag makes repeated OnShow calls create the highlight prefab only once.
		if (!m_IsInit) {
			m_HighLightEffect.CreateItemPrefab();
			m_IsInit = true;
		}
		if (m_Collider != null) {
			m_Collider.enabled = true;
		}
		SetVisible (true);
	}
	
	//隐藏
	public void OnHide(){
		if (m_Collider != null) {
			m_Collider.enabled = false;
		}
		SetVisible (false);
		
	}
	
	//关闭特效
	public void DisableEffect(){
		if (m_CurPickUpEffect != null) {
			m_CurPickUpEffect.SetActive (false);
		}
	}

	private void SetVisible(bool val){
		// A null array is skipped, and any null element is passed to UIUtils.SetActive as it is.
		if (m_NeedHideArr != null) {
			var len = m_NeedHideArr.Length;
			for(var i=0;i<len;++i){
				UIUtils.SetActive(m_NeedHideArr[i],val);
			}
		}
	}
}
