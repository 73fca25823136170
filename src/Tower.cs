/*
 * Keeps a column of randomly typed blocks in a UIGrid. Entry spawns size blocks, one per frame,
 * and then lays them out. Hit lays the grid out again and asks its first child to dash to the
 * chosen side. On success it removes that block and spawns a replacement at the top.
 */
using UnityEngine;
using System.Collections;

public class Tower : MSBehaviour
{
	public int size;
	public Block blockPrefab;
	public UIGrid blockParent;

	private Block _currentBlock;
	private float _blockHeight;

	public bool canSpawnBlock
	{
		get { return blockParent.GetChildList().size <= size; }
	}

	protected override void Setup ()
	{
		base.Setup ();
		
		_blockHeight = Mathf.Abs(blockParent.cellHeight);
	}

	protected override void OnEnter()
	{
		base.OnEnter();

		StartCoroutine(RegenerateBlocks());
	}

	public bool Hit(bool toLeft)
	{
		blockParent.Reposition();

		_currentBlock = blockParent.GetChild(0).GetComponent<Block>();
		
		if (_currentBlock.Dash(toLeft))
		{
			blockParent.RemoveChild(_currentBlock.transform);
			SpawnBlock();

			return true;
		}

		return false;
	}

	private void SpawnBlock()
	{
		Block block = Instantiate(blockPrefab) as Block;
		block.type = (BlockType) MSUtil.RandomRange(0, 1);
		block.transform.parent = blockParent.transform;
		// With size 5 and a cell height of 100, the new block starts at y = 400, the top slot.
		block.transform.localPosition = new Vector3(0f, _blockHeight * (size - 1), 0f);
	}
	
	private IEnumerator RegenerateBlocks()
	{
		for (int i = 0; i < size; i++)
		{
			SpawnBlock();
			yield return 0;
		}

		blockParent.Reposition();
		yield return 0;
	}
}
