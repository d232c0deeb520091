/*
 * Builds and bounds a vertical NGUI list. NGUIScrollSetting is called after CreateType and
 * itemIndexMax are set. It computes the content's allowed y range from the panel clip height and
 * row count, then replaces the List child with a fresh copy from Resources. In AutoIndex mode it
 * also creates the recycled rows. Update then clamps the content's y into that range each frame,
 * and NGUIScrollListItem reads itemSize, itemUseListCount, verticaleRange and EndlessType to place
 * each row.
 */
using UnityEngine;
using System.Collections.Generic;

public class NGUIScroll : MonoBehaviour
{

	public GameObject _ScrollContents;

	/// <summary>
	/// Holds a prefab reference until NGUIScrollSetting replaces it with the instance; its name
	/// selects the Resources path "List/" plus that name.
	/// </summary>
	public GameObject _ScrollContentsList;

	public GameObject _ScrollContentsListItem;

	public GameObject _ScrollBar;

	public EndlessTypeList EndlessType;

	public enum EndlessTypeList
	{
		One,
		Endless}
	;

	public CreateTypeList CreateType;

	public enum CreateTypeList
	{
		Manual,
		AutoIndex}
	;

	/// <summary>
	/// Number of recycled row objects, set by NGUIScrollSetting.
	/// </summary>
	public int itemUseListCount;

	public int itemIndexMax = 10;
	
	public int itemSize = 100;

	public bool scrollBarActiveFlag;
	
	/// <summary>
	/// x is the starting (top) content y and y is the largest allowed content y.
	/// </summary>
	public Vector2 verticaleRange = Vector2.zero;
	
	private Vector2 _ScrollBarThumbPosition = Vector2.zero;

	private UIPanel _ScrollContentsPanel;

	private UIWrapContent wrapContent;

	void Awake ()
	{

	}
	
	public void NGUIScrollSetting ()
	{
		_ScrollContents = transform.FindChild ("ScrollContents").gameObject;

		_ScrollContentsPanel = _ScrollContents.GetComponent<UIPanel> ();
		verticaleRange.x = _ScrollContentsPanel.topAnchor.absolute;
		
		// For example, clip height 450, itemSize 100 and 10 rows give y = 100 × (10 − 4.5) + x = x
		// + 550. If all rows fit, y equals x and nothing scrolls.
		verticaleRange.y = (_ScrollContentsPanel.baseClipRegion.w >= itemSize * itemIndexMax) ? verticaleRange.x : itemSize * (itemIndexMax - _ScrollContentsPanel.baseClipRegion.w / itemSize) + verticaleRange.x;
		
		// Visible rows rounded up, plus 2: 450 / 100 gives 5 + 2 = 7.
		itemUseListCount = Mathf.CeilToInt (_ScrollContentsPanel.baseClipRegion.w / itemSize) + 2;
		
		// Any existing List is destroyed so each call starts from an empty list; Unity performs
		// the Destroy at the end of the frame.
		Transform deleteObj = transform.FindChild ("ScrollContents/List");
		if (deleteObj != null) {
			Destroy (deleteObj.gameObject);
		}
		_ScrollContentsList = Instantiate (Resources.Load ("List/" + _ScrollContentsList.name), Vector3.zero, Quaternion.identity) as GameObject;
		_ScrollContentsList.name = "List";
		_ScrollContentsList.transform.SetParent (_ScrollContents.transform, false);
		
		wrapContent = _ScrollContentsList.GetComponent<UIWrapContent> ();
		wrapContent.itemSize = itemSize;
		
		_ScrollContents.transform.localPosition = new Vector2 (_ScrollContents.transform.localPosition.x, verticaleRange.x);
		
		if (CreateType == CreateTypeList.AutoIndex) {
			// Rows are named and numbered 1..n in listID and spaced itemSize apart going down.
			for (int i = 1; i <= itemUseListCount; i++) {
				GameObject newObj = Instantiate (Resources.Load ("List/" + _ScrollContentsListItem.name), new Vector3 (0f, (i - 1) * -itemSize, 0), Quaternion.identity) as GameObject;
				newObj.name = (i).ToString ();
				newObj.transform.SetParent (_ScrollContentsList.transform, false);
				NGUIScrollListItem newItemObjScrollListItem = newObj.GetComponent<NGUIScrollListItem> ();
				newItemObjScrollListItem.listID = i;
			}
			scrollBarActiveFlag = true;
		}
	}
	
	void OnDisable ()
	{

	}
	void Update ()
	{
		// Keeps the content's y within verticaleRange, from x up to y.
		if (_ScrollContents.transform.localPosition.y < verticaleRange.x) {
			_ScrollContents.transform.localPosition = new Vector2 (_ScrollContents.transform.localPosition.x, verticaleRange.x);
		}
		
		if (_ScrollContents.transform.localPosition.y > verticaleRange.y) {
			_ScrollContents.transform.localPosition = new Vector2 (_ScrollContents.transform.localPosition.x, verticaleRange.y);
		}
		
		_ScrollBarThumbPosition.y = verticaleRange.x;

	}

}
