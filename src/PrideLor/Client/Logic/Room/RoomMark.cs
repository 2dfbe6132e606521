/*
 * Holds one player's dance result for a room: place, grade, round, score, experience, judgement
 * counts and intimacy gain. The score either builds up round by round through ObtainMark or is
 * overwritten by the sync and setter methods. ClearMark resets every value, and SyncFinalMark
 * fills in the settlement result.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Room
{
	/// <summary>
	/// 房间玩家得分
	/// </summary>
	public class RoomMark
	{
		private uint	mPlace;				// 分数名次
		private RoomDanceGrade		mGrade;				// 评定
		private int		mRound;				// 多轮 当前回合
		private uint	mMark;				// 分数
		private uint	mExp;				// 经验
		private int		mPerfect;			// 完美个数
		private int		mCool;				// Cool个数
		private int		mGood;				// Good个数
		private int		mBad;				// Bad个数
		private int		mMiss;				// Miss个数
		private int		mSpecial;			// 绝技个数
		private int mIntimacyValue; //结算后增加的亲密度
		public RoomMark()
		{
		}

		// 得分 名次
		public uint Place
		{
			get
			{
				return this.mPlace;
			}
		}

		// 评定
		public RoomDanceGrade Grade
		{
			get
			{
				return this.mGrade;
			}
		}

		// 多轮 当前回合
		public int Round
		{
			get
			{
				return this.mRound;
			}
		}

		// 分数
		public uint Mark
		{
			get
			{
				return this.mMark;
			}
		}

		// 经验
		public uint Exp
		{
			get
			{
				return this.mExp;
			}
		}

		// 完美个数
		public int Perfect
		{
			get
			{
				return this.mPerfect;
			}
		}

		// Cool个数
		public int Cool
		{
			get
			{
				return this.mCool;
			}
		}

		// Good个数
		public int Good
		{
			get
			{
				return this.mGood;
			}
		}

		// Bad个数
		public int Bad
		{
			get
			{
				return this.mBad;
			}
		}

		// Miss个数
		public int Miss
		{
			get
			{
				return this.mMiss;
			}
		}

		// 绝技个数
		public int Special
		{
			get
			{
				return this.mSpecial;
			}
		}

		public int Intimacy
		{
			get
			{
				return mIntimacyValue;
			}
		}


		/// <summary>
		/// Resets every count to zero and the grade to None. ObtainMark adds onto the current
		/// total, so a reused object that is not cleared first keeps the old score.
		/// </summary>
		public void ClearMark()
		{
			this.mPlace = 0;
			this.mGrade = RoomDanceGrade.None;
			this.mRound = 0;
			this.mMark = 0;
			this.mExp = 0;
			this.mPerfect = 0;
			this.mCool = 0;
			this.mGood = 0;
			this.mBad = 0;
			this.mMiss = 0;
			this.mSpecial = 0;
			this.mIntimacyValue = 0;
		}

		/// <summary>
		/// Adds to the running total and replaces the round. For example, a total of 300 plus a
		/// mark of 120 in round 2 gives 420 at round 2.
		/// </summary>
		public void ObtainMark(int round, uint mark)
		{
			this.mRound = round;
			this.mMark += mark;
		}

		/// <summary>
		/// Replaces the total instead of adding to it, so a sync of 500 after a local 420 leaves
		/// 500.
		/// </summary>
		public void SyncRoundMark(int round, uint mark)
		{
			this.mRound = round;
			this.mMark = mark;
		}

		/// <summary>
		/// Overwrites the score and every settlement value, but not the round, which keeps its last
		/// value.
		/// </summary>
		public void SyncFinalMark(uint place, RoomDanceGrade grade, uint mark, uint exp, int perfect, int cool, int good,
		                          int bad, int miss, int special, int intimacy)
		{
			this.mPlace = place;
			this.mGrade = grade;
			this.mMark = mark;
			this.mExp = exp;
			this.mPerfect = perfect;
			this.mCool = cool;
			this.mGood = good;
			this.mBad = bad;
			this.mMiss = miss;
			this.mSpecial = special;
			this.mIntimacyValue = intimacy;
		}

		//单人大妈房，大妈获得的分数赋值
		public void SetBigMamaMark(uint mark)
		{
			// Only the score is replaced; every other field keeps its value.
			mMark = mark;
		}

		//设置流行之星得分
		public void SetLWStarMark(uint mark)
		{
			mMark = mark;
		}
	}
}
