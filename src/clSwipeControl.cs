using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// List of blocks (store products, missions) stacked downwards under this object. The block shown
/// at this object's position is the current one; snapping moves the blocks so that the chosen block
/// sits there.
/// </summary>
public class clSwipeControl : MonoBehaviour
{
	/// <summary>
	/// Distance between two neighbouring blocks, in world units.
	/// </summary>
	private const float cBLOCK_SPACING = 1.5f;

	public List<clSwipeControlBlock> blocks = new List<clSwipeControlBlock>();

	private int currentBlockIndex;

	/// <summary>
	/// The object must carry a clSwipeControlBlock (both menus check before appending). Its index is
	/// its place in the list.
	/// </summary>
	public void AppendCustomBlock(GameObject aBlock)
	{
		clSwipeControlBlock block = aBlock.GetComponent<clSwipeControlBlock>();
		block.index = blocks.Count;
		blocks.Add(block);

		aBlock.transform.parent = transform;
		aBlock.transform.localPosition = new Vector3(0f, (currentBlockIndex - block.index) * cBLOCK_SPACING, 0f);
	}

	/// <summary>
	/// Makes the block at that index the current one. -1 (a block the menus did not find) and indices
	/// past the list are ignored.
	/// </summary>
	public void SnapToBlockIndex(int aIndex)
	{
		if (aIndex < 0 || aIndex >= blocks.Count) return;

		currentBlockIndex = aIndex;

		for (int i = 0; i < blocks.Count; i++)
		{
			blocks[i].transform.localPosition = new Vector3(0f, (currentBlockIndex - blocks[i].index) * cBLOCK_SPACING, 0f);
		}
	}
}
