/*
 * Carries the settings for opening the cart: a goods dictionary keyed by uint, the cart type, the
 * mall controller and a refresh flag, each held in a plain read-write property with no checks.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Mall;

public class MallCartParam
{
    private Dictionary<uint, MallGood> cartGoods;
    private CartControl.CartType cartType;
    private UIMallControl mallCtl;

    public Dictionary<uint, MallGood> CartGoods
    {
		get { return cartGoods; }
	    set { cartGoods = value; }
    }

    public bool IsRefreshData
    { get; set; }

    public CartControl.CartType CartType
    {
        get { return cartType; }
        set { cartType = value; }
    }

    public UIMallControl UIMallCtl
    {
        get { return mallCtl; }
        set { mallCtl = value; }
    }
}
