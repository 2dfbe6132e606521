// Stand-in for PlayMaker's NGUI add-on UIEventsToPlaymakerFSM: passes the UI's click on its object
// to that object's PlayMakerFSM as the event named in onClickEvent.
using UnityEngine;

public class UIEventsToPlaymakerFSM : MonoBehaviour
{
    public string onClickEvent;

    private void OnClick()
    {
        PlayMakerFSM fsm = GetComponent<PlayMakerFSM>();
        if (fsm != null && !string.IsNullOrEmpty(onClickEvent))
        {
            fsm.SendEvent(onClickEvent);
        }
    }
}
