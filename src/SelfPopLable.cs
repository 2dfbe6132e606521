/*
 * Toggles a pop-up label on click: showing activates it and tweens it back to its starting scale,
 * while hiding shrinks it to 0.01 and deactivates it when the tween completes. While the label is
 * active for more than showTime seconds, it hides itself.
 */
using UnityEngine;
using System.Collections;

public class SelfPopLable : MonoBehaviour {

    /// <summary>
    /// 提示的label
    /// </summary>
    public UILabel lable;
    /// <summary>
    /// 记录label的初始值
    /// </summary>
    public Vector3 orginScale;

    private float timer;

    public float scaleTime = 0.5f;
    /// <summary>
    /// 弹出提示的持续时间
    /// </summary>
    private float showTime = 3.0f;

    void Start () {
        this.timer = 0f;
        // Overwrites any inspector value with the label's scale at Start; Show tweens back to it.
        this.orginScale = this.lable.transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
        if (this.lable.gameObject.activeSelf) {
            this.timer += Time.deltaTime;
            // The timer is reset only here, not on click, so time counted before a manual hide
            // carries into the next showing.
            if (this.timer > this.showTime) {
                this.Hide();
                this.timer = 0f;
            }
        }
	}

    void OnClick() {
        if (this.lable.gameObject.activeSelf) {
            this.Hide();
        } else {
            this.Show();
        }
    }

    private void Show() {
        this.lable.gameObject.SetActive(true);
        iTween.ScaleTo(this.lable.gameObject, this.orginScale, this.scaleTime);
    }

    private void Hide() {
        // The label stays active while it shrinks; iTween then calls OnComplete on this object,
        // which deactivates it.
        Hashtable hash = iTween.Hash("scale", Vector3.one * 0.01f, "time", this.scaleTime, "oncomplete", "OnComplete", "oncompletetarget", this.gameObject);
        iTween.ScaleTo(this.lable.gameObject, hash);
    }

    public void OnComplete() {
        this.lable.gameObject.SetActive(false);
    }
}
