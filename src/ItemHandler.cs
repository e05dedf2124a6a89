using UnityEngine;

/// <summary>
/// Drop item on the field. The first hit picks it up: setHit hands over the item kind once and
/// DropItem.Null afterwards, so a shot and a blast in the same moment cannot both collect it.
/// </summary>
[System.Serializable]
public class ItemHandler : MonoBehaviour
{
	public DropItem itemType;
	public int money = 0;
	public bool isHit = false;
	
	public virtual DropItem setHit()
	{
		if(isHit)
			return DropItem.Null;
		isHit = true;
		return itemType;
	}
	
	public virtual int GetMoney()
	{
		return money;
	}
	
	public virtual void SetMoney(int _money)
	{
		money = _money;
	}
}
