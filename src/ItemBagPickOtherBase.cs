/*
 * Base for panels that ItemBagPickOtherMgr creates; it gets MainCtrl first, then OnShow data.
 */
using UnityEngine;

public abstract class ItemBagPickOtherBase : NetMonoBehaviour 
{
    public ItemBagPickCtrl MainCtrl { get; set;}

    public abstract void OnShow(object data);

    public virtual void OnSelectItem(){}
}
