using UnityEngine;

/// <summary>
/// Order of this checkpoint among its parent's children.
/// </summary>
public class RankCheckpointInfo : MonoBehaviour {
	public int _index=-1;
}
