/*
 * Draws a non-negative integer as a row of digit sprites, with a separator sprite before every
 * third digit. SetScore clamps the value, places digits from least to most significant moving left
 * from m_BeginPos, and can shift the row so it extends right instead. It then hides the sprites it
 * did not use. Start draws 0 if no score was set yet, and SetScale scales the whole row.
 */
using UnityEngine;

public class CSpriteNumber : MonoBehaviour
{
    [SerializeField]
    UISprite[] mSpriteNumber = null;
    [SerializeField]
    GameObject[] mSpritePoint = null;

    [SerializeField]
    Transform m_BeginPos;          // 计数的起始点（默认为级右，自动向左）   
    /// <summary>
    /// mSpriteNumber needs at least as many entries as this limit has digits. The default of 8
    /// digits needs 8 digit sprites and 2 separators.
    /// </summary>
    [SerializeField]
    int mMaxScore = 99999999;      // 得分显示的上限
    [SerializeField]
    bool m_Reverse;                // 是否反向排列
    [SerializeField]
    string mSpriteName;            // 描边
    /// <summary>
    /// Subtracted from each step between digits, pulling them closer together. It is not applied to
    /// separators or to a lone zero.
    /// </summary>
    [SerializeField]
    float m_GapLength;             // 数字的间隔。
    bool m_HasSetValue = false;    // 是否设置了数字

    void Start()
    {
        if (!m_HasSetValue)
        {
            SetScore(0);
        }
    }

    public void SetScore(int score)
    {
        m_HasSetValue = true;
        // Negative scores show as 0 and scores above mMaxScore show as the cap.
        if (score < 0)
        {
            score = 0;
        }
        if (score > mMaxScore)
        {
            score = mMaxScore;
        }
        int tempScore = score;
        int digit = 0;
        int count = 0;   // 数字个数
        int countPoint = 0;  // 小数点个数
        float lastXLength = 0;    // 数字X轴长度

        float currXlength = m_BeginPos.localPosition.x;
        Vector3 pos = Vector3.zero;
        if (tempScore != 0)
        {
            while (tempScore != 0)
            {
                digit = tempScore % 10;
                // Same as tempScore / 10 for non-negative values.
                tempScore = (tempScore - digit) / 10;

                //注：达到千位数（从0开始）显示小数点
                if (mSpritePoint.Length > 0 && count > 1 && (count % 3) == 0)
                {
                    // 小数点
                    mSpritePoint[countPoint].gameObject.SetActive(true);

                    pos = mSpritePoint[countPoint].transform.localPosition;
                    // Each step moves left by half the previous width plus half the current width,
                    // so sprites touch edge to edge. localScale.x is used as the width.
                    currXlength += (lastXLength / 2 + mSpritePoint[countPoint].transform.localScale.x / 2) * -1;
                    pos.x = currXlength;
                    mSpritePoint[countPoint].transform.localPosition = pos;
                    lastXLength = mSpritePoint[countPoint].transform.localScale.x;
                    countPoint++;
                }

                //设置数字
                pos = mSpriteNumber[count].transform.localPosition;
                mSpriteNumber[count].gameObject.SetActive(true);
                // The sprite name is the prefix plus the digit, for example mSpriteName + "7".
                mSpriteNumber[count].spriteName = mSpriteName + digit;
                mSpriteNumber[count].MakePixelPerfect();

                // Worked example with start x 0, width 20 and gap 2: the first digit lands at -(0
                // + 10 - 2) = -8 and the second at -8 - (10 + 10 - 2) = -26.
                currXlength += (lastXLength / 2 + mSpriteNumber[count].transform.localScale.x / 2 - m_GapLength) * -1;
                pos.x = currXlength;
                lastXLength = mSpriteNumber[count].transform.localScale.x;
                mSpriteNumber[count].transform.localPosition = pos;
                count++;
            }
        }
        else
        {
            // 默认为0
            pos = mSpriteNumber[count].transform.localPosition;
            mSpriteNumber[count].gameObject.SetActive(true);
            mSpriteNumber[count].spriteName = mSpriteName + "0";
            mSpriteNumber[count].MakePixelPerfect();

            currXlength += (lastXLength / 2 + mSpriteNumber[count].transform.localScale.x / 2) * -1;
            pos.x = currXlength;
            mSpriteNumber[count].gameObject.transform.localPosition = pos;
            count = 1;
        }

        if (m_Reverse)
        {
            // currXlength is the leftmost centre. Moving every sprite right by its distance from
            // the start puts the most significant digit at m_BeginPos, so the row grows rightward.
            float moveX = -1 * (currXlength - m_BeginPos.localPosition.x);
            for (int i = 0; i < count; i++)
            {
                pos = mSpriteNumber[i].gameObject.transform.localPosition;
                pos.x += moveX;
                mSpriteNumber[i].gameObject.transform.localPosition = pos;
            }
            if (mSpritePoint.Length > 0)
            {
                for (int i = 0; i < countPoint; i++)
                {
                    pos = mSpritePoint[i].gameObject.transform.localPosition;
                    pos.x += moveX;
                    mSpritePoint[i].gameObject.transform.localPosition = pos;
                }
            }
        }

        // 非显示的设置隐藏
        for (; count < mSpriteNumber.Length; count++)
        {
            mSpriteNumber[count].gameObject.SetActive(false);
        }
        if (mSpritePoint.Length > 0)
        {
            for (; countPoint < mSpritePoint.Length; countPoint++)
            {
                mSpritePoint[countPoint].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 设置缩放
    /// </summary>
    /// <param name="scale"></param>
    public void SetScale(float scale)
    {
        gameObject.transform.localScale = Vector3.one * scale;
    }
}
