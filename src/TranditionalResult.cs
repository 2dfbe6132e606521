/*
 * Scores one round of a timing judgement. InitResult splits a total range into rank bands and
 * resets the counters. AddRoundCheck or AddRoundMiss then sets the latest round's mark and rank
 * and updates the run of consecutive Perfects. The mark grows with ball count, fashion addition
 * values and the Perfect run.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.FashionValue;
using System.Collections.Generic;

public class TranditionalResult
{
    //连续p点奖励
    private const int mContinuousPBonus = 50;
    //基准分数
    private int[] mBasePercent = { 0, 30, 50, 70, 100 };
    //总区域范围
    private float mTotalRange;
    //完美区域范围
    private float mPerfectRange;
    //COOL区域范围
    private float mCoolRange;
    //GOOD区域范围
    private float mGoodRange;
    //连续p计数
    private WrappedInt mContinuousPCount = new WrappedInt();
    //当轮分数
    private WrappedInt mLatestRoundMark = new WrappedInt();
    private WrappedInt mLatestRoundRank = new WrappedInt();
    //总附加奖励
    private List<uint> mAdditionList;

    public WrappedInt ContinuousPCount
    {
        get { return mContinuousPCount; }
    }
    public WrappedInt LatestRoundMark
    {
        get { return mLatestRoundMark; }
    }
    public WrappedInt LatestRoundRank
    {
        get { return mLatestRoundRank; }
    }

    //计算定位分数
    private int _CalcuBaseMark(int ballCount)
    {
        int value = 0;
        if (ballCount > 0)
            value = mContinuousPBonus * ballCount * (ballCount - 1) + 500;
        return value;
    }

    //存储数据
    public void InitResult(float range)
    {
        mTotalRange = range;
        // Bands are 3/13, 7/13 and 11/13 of the range. For example, range 13 gives Perfect within
        // ±3, Cool ±7, Good ±11 and Bad ±13.
        mPerfectRange = 3f * mTotalRange / 13f;
        mCoolRange = 7f * mTotalRange / 13f;
        mGoodRange = 11f * mTotalRange / 13f;

        mContinuousPCount.Value = 0;
        mLatestRoundMark.Value = 0;
        mLatestRoundRank.Value = 0;
        // 初始化所有时装属性信息
        mAdditionList = FashionValueData.GetAdditionData();
    }

    //检验分数
    public void AddRoundCheck(float offset, int ballCount)
    {
        BeatResultRank rank = BeatResultRank.None;
        if (offset >= -mPerfectRange && offset <= mPerfectRange)
        {
            rank = BeatResultRank.Perfect;
            mContinuousPCount.Value++;
        }
        else
        {
            if (offset >= -mCoolRange && offset <= mCoolRange)
                rank = BeatResultRank.Cool;
            else if (offset >= -mGoodRange && offset <= mGoodRange)
                rank = BeatResultRank.Good;
            else if (offset >= -mTotalRange && offset <= mTotalRange)
                rank = BeatResultRank.Bad;
            else
                rank = BeatResultRank.Miss;
            mContinuousPCount.Value = 0;
        }

        int baseMark = _CalcuBaseMark(ballCount);
        //算上附加值
        baseMark += ballCount * FashionValueData.GetAdditionFashionValue(rank, mAdditionList);
        // The rank's integer value minus one indexes mBasePercent, so that value must lie between
        // 1 and 5.
        int index = (int)rank - 1;
        int score = baseMark * mBasePercent[index] / 100;
        // The Perfect run is already counted above, so even the first Perfect earns +50%. For
        // example, score 400 with a run of 2 gives 400 + 400·2·50/100 = 800.
        mLatestRoundMark.Value = score + score * mContinuousPCount.Value * mContinuousPBonus / 100;
        mLatestRoundRank.Value = (int)rank;
    }

    //轮数分数
    public void AddRoundMiss(int ballCount)
    {
        mContinuousPCount.Value = 0;
        int baseMark = _CalcuBaseMark(ballCount);
        int index = 0;
        // Index 0 holds 0%, so a missed round always scores 0.
        int mark = mBasePercent[index] * baseMark;
        mLatestRoundMark.Value = mark;
        mLatestRoundRank.Value = (int)BeatResultRank.Miss;
    }
}
