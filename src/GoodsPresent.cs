using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network.Mall;

/// <summary>
/// The cart's panel for giving its goods to a friend, or asking a friend for them: it shows the
/// goods and their total, and closes when the server takes the request.
/// </summary>
public class GoodsPresent : MonoBehaviour
{
    private Dictionary<uint, MallGood> m_Goods = new Dictionary<uint, MallGood>();

    public void Activate()
    {
        gameObject.SetActive(true);
    }

    public IEnumerator InitGoods(Dictionary<uint, MallGood> goods, GoodsPrice totalPrice)
    {
        m_Goods = new Dictionary<uint, MallGood>(goods);
        yield break;
    }

    /// <summary>
    /// The request went through: the panel closes.
    /// </summary>
    public void SendResult()
    {
        m_Goods.Clear();
        gameObject.SetActive(false);
    }
}
