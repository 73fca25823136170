using UnityEngine;
using System.Collections;

public enum BlockType
{
	Left,
	Right
}

/// <summary>
/// One block of the tower. It dashes out only when hit from the side its type names.
/// </summary>
public class Block : MSBehaviour
{
	private const float DashTime = 0.1f;
	private const float DashSpeed = 3000f;

	public BlockType type;

	/// <summary>
	/// Returns false when hit from the other side. Otherwise the block flies out sideways for
	/// DashTime and destroys itself; it stays in its parent until then.
	/// </summary>
	public bool Dash(bool toLeft)
	{
		if (toLeft != (type == BlockType.Left))
		{
			return false;
		}

		StartCoroutine(DashCo(toLeft ? DashSpeed : -DashSpeed));

		return true;
	}

	private IEnumerator DashCo(float speed)
	{
		for (float time = 0f; time < DashTime; time += Time.deltaTime)
		{
			Vector3 position = transform.localPosition;
			transform.localPosition = new Vector3(position.x + speed * Time.deltaTime, position.y, position.z);
			yield return null;
		}

		Destroy(gameObject);
	}
}
