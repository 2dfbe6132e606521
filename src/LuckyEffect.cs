/*
 * Inspector-serializable pair linking a PickUpLucky value to a CreatePrefab effect.
 */
using System;
using PrideLor.Client.Common;
using UnityEngine;


[System.Serializable]
public class LuckyEffect
{
    public PickUpLucky m_Lucky;
    public CreatePrefab m_Effect;
}
