/*
 * Concrete serializable key-value and dictionary types that map integer IDs to UI behaviours.
 */
using UnityEngine;
using System;
using HutongGames.PlayMaker;

namespace PrideLor.Client.Common
{
	[Serializable]
	public class IDTabUIKVP : SerializableKVP<int, UIBaseBehavior>
	{
	}

	[Serializable]
	public class IDTabUIDic : SerializableDictionary<int, UIBaseBehavior, IDTabUIKVP>
	{
	}
    

}
