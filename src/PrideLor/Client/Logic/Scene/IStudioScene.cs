/*
 * Abstract studio scene contract extending IScenceType that declares operations to position
 * players for group actions, handle entering players and position changes, and pick curtains
 * either in sequence by studio type or by a specific curtain ID.
 */
using System;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Studio;
using PrideLor.Client.Data;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Studio;

namespace PrideLor.Client.Logic.Scene
{
    public abstract class IStudioScene : IScenceType
    {
        public abstract void PlayGroupActionPostion();
        public abstract void ResetPlayerPostion();
        public abstract void NewPlayerEnter(StudioPlayerInfo info, bool bNewStyle);
        public abstract void ChangePosition(byte nPos, PlayerBase player);
        public abstract void ToSequenceCurtain(StudioType studioType);
        public abstract UInt16 GetNextCurtainID();
        public abstract void ChangeCurtain(StudioType studioType, UInt16 curtainID);
    }
}
