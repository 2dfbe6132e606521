/*
 * Runs the top bar of a match: song name, BPM and time labels, plus checkboxes for fixed camera,
 * empty scene, cloth effects and the guide. Init copies the stored player settings into the
 * checkboxes and applies the effect settings. Each checkbox handler flips the stored setting and
 * pushes it to the scene, room data or match. mMatchBase, set in Init, is used for the guide and
 * free-time checks.
 */
using UnityEngine;
using PrideLor.Client;
using PrideLor.Client.Common;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Data.Setting;

public class MatchTopInfoCtrl : MonoBehaviour
{
	[SerializeField]
	private UILabel m_LabelSong;

	[SerializeField]
	private UILabel m_LabelBPM;

	[SerializeField]
	private UILabel m_LabelMin;

	[SerializeField]
	private UILabel m_LabelSec;

	[SerializeField]
	private UICheckboxExtern m_FixCameraRadio;

    [SerializeField]
    private UICheckboxExtern m_EmptySceneRadio;

	[SerializeField]
	private UICheckboxExtern m_EffectRadio;

    [SerializeField]
    private UICheckboxExtern m_GuideRadio;

    private CMatchBase mMatchBase;

    public void Init(bool showGuide, CMatchBase matchBase)
    {
        mMatchBase = matchBase;
        
        // The guide checkbox is hidden when showGuide is false, but its checked state is still
        // set.
        m_GuideRadio.gameObject.SetActive(showGuide);

		m_FixCameraRadio.CheckedInstantly = PlayerSetting.FixedCamera;
        m_EmptySceneRadio.CheckedInstantly = PlayerSetting.EmptyScene;
        m_GuideRadio.CheckedInstantly = PlayerSetting.GuideRadio;

		// With the cloth-effect switch off, the checkbox is hidden and cloth effects are forced
		// on, ignoring the stored HideEffect.
		if (SystemManager.SysMgr.GetFunctionState (FunctionSwitch.ClothEffect)) {
			m_EffectRadio.gameObject.SetActive (true);
			m_EffectRadio.CheckedInstantly = PlayerSetting.HideEffect;
            RoomData.ShowClothEffect(!PlayerSetting.HideEffect);
		} else {
			m_EffectRadio.gameObject.SetActive (false);
            RoomData.ShowClothEffect(true);
		}

		PlayerManager.ShowClothEffect (PlayerSetting.ShowLightEffect);
        // Anchors are retargeted to the parent's camera so the bar lays out against it; without
        // one they keep their own camera.
        UIAnchor[] anchors = gameObject.GetComponentsInChildren<UIAnchor>();
        UnityEngine.Camera currentCamera = transform.parent.GetComponent<UnityEngine.Camera>();
        if (currentCamera != null)
        {
            for (int i = 0; i < anchors.Length; i++)
            {
                anchors[i].uiCamera = currentCamera;
            }
        }
	}

	public void ShowSecond(string sec)
	{
		m_LabelSec.text = sec;
	}

	public void ShowMin(string min)
	{
		m_LabelMin.text = min;
	}

	public void ShowSongName(string songName)
	{
		m_LabelSong.text = songName;
	}

	public void ShowSongBPM(string bpm)
	{
		m_LabelBPM.text = bpm;
	}

    public void SetGuide(bool guide)
    {
        // Does nothing if the checkbox is missing, so the setting is not stored either.
        if (m_GuideRadio != null)
        {
            m_GuideRadio.CheckedInstantly = guide;
            PlayerSetting.GuideRadio = guide;
        }
    }

	void OnFixCamera()
	{
		SetFixCamera (!PlayerSetting.FixedCamera);
	}

    void OnEmptyScene()
    {
        SetEmptyScene(!PlayerSetting.EmptyScene);
    }

	void OnGuideRadio()
	{
		PlayerSetting.GuideRadio = !PlayerSetting.GuideRadio;

        if (mMatchBase != null)
        {
            mMatchBase.OnShutDownGuide(PlayerSetting.GuideRadio);
        }
    }

	void OnCloseEffect()
	{
        // The toggle is ignored while the cloth-effect switch is off.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.ClothEffect))
        {
            PlayerSetting.HideEffect = !PlayerSetting.HideEffect;
            RoomData.ShowClothEffect(!PlayerSetting.HideEffect);

            RefreshTrailEffect();
        }
	}

	void SetFixCamera(bool fixCamera)
	{
		PlayerSetting.FixedCamera = fixCamera;
        if (CSceneBehaviour.Current != null)
        {
            bool inFreeTime = true;
            if (mMatchBase != null)
            {
                inFreeTime = mMatchBase.InFreeTime();
            }

            // Without a match base the camera change applies at once. With one it applies only
            // during free time; otherwise only the setting is stored.
            if (inFreeTime)
            {
                CSceneBehaviour.Current.CameraFixed(fixCamera);
            }
        }
	}

    void SetEmptyScene(bool emptyScene)
    {
        PlayerSetting.EmptyScene = emptyScene;
        if (CSceneBehaviour.Current != null)
        {
            CSceneBehaviour.Current.EmptyScene(emptyScene);
        }
    }

    //被特效关闭打开影响了，所以队列特效需要刷新缓存的值
    void RefreshTrailEffect()
    {
        // Seats 0 to 3 are visited; empty seats and players whose stage style is null are skipped.
        for (int cloth = 0; cloth < 4; cloth++)
        {
            PlayerBase player = RoomData.GetRoomPlayerByPos(cloth);
            if (player != null)
            {
                PlayerStageStyle style = (PlayerStageStyle)player.RoleStyle;
                if (style != null)
                {
                    style.RefreshTrailEffect(PlayerSetting.HideEffect);
                }
            }
        }
    }
}
