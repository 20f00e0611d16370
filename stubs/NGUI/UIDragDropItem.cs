// Stand-in for NGUI (UIDragDropItem): an item that can be dragged and dropped on another object.
using UnityEngine;

public class UIDragDropItem : MonoBehaviour
{
	protected Transform mTrans;
	protected Transform mParent;
	protected Collider mCollider;
	protected UIDragScrollView mDragScrollView;
	protected UIGrid mGrid;
	protected UITable mTable;
	/// <summary>The touch dragging the item; int.MinValue when none.</summary>
	protected int mTouchID = int.MinValue;

	protected virtual void Start() { Init(); }

	void Init()
	{
		mTrans = transform;
		mCollider = GetComponent<Collider>();
		mDragScrollView = GetComponent<UIDragScrollView>();
	}

	/// <summary>Drags the item and drops it on surface (null: on nothing), as a finger would:
	/// OnDragDropStart, then OnDragDropRelease(surface).</summary>
	public void DropOn(GameObject surface)
	{
		if (mTrans == null) Init();
		OnDragDropStart();
		OnDragDropRelease(surface);
	}

	/// <summary>The drag begins: remembers the parent, grid and table and stops the list scrolling.</summary>
	protected virtual void OnDragDropStart()
	{
		if (mDragScrollView != null) mDragScrollView.enabled = false;
		mTouchID = 0;
		mParent = mTrans.parent;
		mGrid = NGUITools.FindInParents<UIGrid>(mParent);
		mTable = NGUITools.FindInParents<UITable>(mParent);
	}

	/// <summary>The item is dropped: back under its parent, whose grid or table lays it out again.</summary>
	protected virtual void OnDragDropRelease(GameObject surface)
	{
		mTouchID = int.MinValue;
		if (mCollider != null) mCollider.enabled = true;
		mTrans.parent = mParent;
		NGUITools.MarkParentAsChanged(gameObject);
		if (mDragScrollView != null) mDragScrollView.enabled = true;
		if (mTable != null) mTable.repositionNow = true;
		if (mGrid != null) mGrid.repositionNow = true;
	}
}
