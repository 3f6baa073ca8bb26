using UnityEngine;
/// <summary>
/// Path nodes.
/// Connects the adjacent nodes of the map.
/// </summary>
public class PathNodes : MonoBehaviour
{
	[Header("GameObjects")]
	public GameObject[] adjacentNodes;
	/// <summary>
	/// Checks the direction of the source and return its value.
	/// </summary>
	/// <returns>The direction.</returns>
	/// <param name="source">Source.</param>
	public int returnDirection(GameObject source)
	{
		// Nodes are matched by name, so the first node with a matching name wins.
		for (int i = 0; i < adjacentNodes.Length; i++) {
			if (source.name.Equals (adjacentNodes [i].name)) {
				return i;
			}
		}
		// The value 4 means the source is not adjacent.
		return 4;
	}
}
