/*
 * Controls a wedding scene: hides the stand-position markers on load, passes the couple's names to
 * one PlayMaker FSM, and starts the ceremony through another. The stand transforms and FSMs are
 * exposed for other code to read. When the wedding ends, the music is disabled and an end message
 * is forwarded to this object's components.
 */
using UnityEngine;

public class WeddingSceneBehaviour : MonoBehaviour
{
    [SerializeField]
    private Transform m_StandMinisterPlayer;

    [SerializeField]
    private Transform m_StandGroomPlayer;

    [SerializeField]
    private Transform m_StandBridePlayer;

    [SerializeField]
    private Transform[] m_StandAudiencePlayer;

    [SerializeField]
    private PlayMakerFSM m_WeddingCtrlFSM;

    [SerializeField]
    private AudioSource m_AudioSource;

    [SerializeField]
    private PlayMakerFSM m_NameFSM;

    public Transform StandMinisterPlayer
    {
        get
        {
            return this.m_StandMinisterPlayer;
        }
    }

    public Transform StandGroomPlayer
    {
        get
        {
            return this.m_StandGroomPlayer;
        }
    }

    public Transform StandBridePlayer
    {
        get
        {
            return this.m_StandBridePlayer;
        }
    }

    public Transform[] StandAudiencePlayer
    {
        get
        {
            return this.m_StandAudiencePlayer;
        }
    }

    public PlayMakerFSM WeddingCtrlFSM
    {
        get
        {
            return this.m_WeddingCtrlFSM;
        }
    }

    public PlayMakerFSM NameFSM
    {
        get
        {
            return this.m_NameFSM;
        }
    }

    private void Awake()
    {
        // Each stand position is hidden on Awake. Unassigned references and null array entries are
        // skipped, so partial setups do not throw.
        if (this.m_StandMinisterPlayer != null)
        {
            this.m_StandMinisterPlayer.gameObject.SetActive(false);
        }
        if (this.m_StandBridePlayer != null)
        {
            this.m_StandBridePlayer.gameObject.SetActive(false);
        }
        if (this.m_StandGroomPlayer != null)
        {
            this.m_StandGroomPlayer.gameObject.SetActive(false);
        }
        if (this.m_StandAudiencePlayer != null)
        {
            foreach (Transform trans in this.m_StandAudiencePlayer)
            {
                if (trans != null)
                {
                    trans.gameObject.SetActive(false);
                }
            }
        }
    }

    public void SetNames(string groomName, string brideName)
    {
        if (this.m_NameFSM != null)
        {
            // The FSM must define string variables named "boyname" and "girlname" for these
            // assignments to land.
            this.m_NameFSM.FsmVariables.GetFsmString("boyname").Value = groomName;
            this.m_NameFSM.FsmVariables.GetFsmString("girlname").Value = brideName;
        }
    }

    public void StartWedding()
    {
        if (this.m_WeddingCtrlFSM != null)
        {
            // Starts the ceremony by sending the "test_wedding" event to the control FSM.
            this.m_WeddingCtrlFSM.SendEvent("test_wedding");
        }
    }

    private void OnWeddingEnd()
    {
        if (this.m_AudioSource != null)
        {
            this.m_AudioSource.enabled = false;
        }
        // Forwards the end notification to every component on this object. DontRequireReceiver
        // means no error is raised if nothing handles it.
        base.gameObject.SendMessage("OnWeddingEndEvent", SendMessageOptions.DontRequireReceiver);
    }
}
