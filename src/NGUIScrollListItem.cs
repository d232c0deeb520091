/*
 * Works out, every frame, which logical row a recycled list item stands for, using the scroll
 * offset. In One mode it deactivates items whose row falls outside 1..itemIndexMax when there are
 * fewer rows than recycled items.
 */
using UnityEngine;

public class NGUIScrollListItem : MonoBehaviour
{
	/// <summary>
	/// Slot position 1..n, assigned when the item is created.
	/// </summary>
	public int listID;
	public int itemIndex;
	public int id;
	public int status;
	
	private GameObject _ScrollContents;
	private NGUIScroll nguiScroll;
	
	void Awake ()
	{

	}
	void OnEnable ()
	{

	}
	void OnDisable ()
	{

	}

	void Start ()
	{
		// Expects the hierarchy item → List → ScrollContents → the object holding NGUIScroll.
		_ScrollContents = transform.parent.parent.gameObject;
		nguiScroll = _ScrollContents.transform.parent.gameObject.GetComponent<NGUIScroll> ();
		SetItemIndex ();
	}
	
	void Update ()
	{
		SetItemIndex ();
	}
	
	void SetItemIndex ()
	{
		_ScrollContents = transform.parent.parent.gameObject;
		nguiScroll = _ScrollContents.transform.parent.gameObject.GetComponent<NGUIScroll> ();
		
		// With offset 250, itemSize 100 and 7 items: scrolledItems is 2 and the remainder is 2.
		// listID 1 then shows row (1+7−2)%7 + 2 = 8, and listID 3 shows row 3.
		float contentOffset = Mathf.Round (_ScrollContents.transform.localPosition.y) - nguiScroll.verticaleRange.x;
		
		int scrolledItems = (int)(contentOffset / nguiScroll.itemSize);
		int scrolledRemainder = scrolledItems % nguiScroll.itemUseListCount;
		int idIndex = (listID + nguiScroll.itemUseListCount - scrolledRemainder) % nguiScroll.itemUseListCount;
		itemIndex = scrolledItems + idIndex;

		if (nguiScroll.EndlessType == NGUIScroll.EndlessTypeList.One) {
			if (nguiScroll.itemIndexMax < nguiScroll.itemUseListCount) {
				// A deactivated item no longer receives Update, so it stays off until something
				// re-enables it.
				if (itemIndex > nguiScroll.itemIndexMax || itemIndex == 0) {
					gameObject.SetActive (false);
				}
			}
		}
	}
}
