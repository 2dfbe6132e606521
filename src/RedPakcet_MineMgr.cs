/*
 * Component whose constructor, Start and Update have empty bodies.
 */
using UnityEngine;
using PrideLor.Client.Logic.RedPacket;

public class RedPakcet_MineMgr : MonoBehaviour 
{
	public RedPakcet_MineMgr()
	{

	}

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
