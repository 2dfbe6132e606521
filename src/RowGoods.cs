/*
 * UI row that shows a mall good's name and its duration or quantity label; Init fills them one
 * frame later as a coroutine.
 */
using System.Collections;
using UnityEngine;
using PrideLor.Client.Network.Mall;
 
public class RowGoods : MonoBehaviour
{
	[SerializeField]UILabel goodsName;
	[SerializeField]UILabel number ;

	public IEnumerator Init(MallGood goods)
    {
		yield return null;

		goodsName.text= goods.m_ItemInfo.m_strName;
		number.text = MallUtil.GetStrSelIndex(goods);
	}
	
	void Start ()
	{
		GlobalFunc.SetFont(gameObject);
	}

}
