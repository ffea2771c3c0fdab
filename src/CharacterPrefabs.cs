using UnityEngine;

/// <summary>
/// The bodies (0 the man's, 1 the woman's) and colours (0 the agent's, 1 to 4 the workers') that the
/// agents below it are made from.
/// </summary>
public class CharacterPrefabs : MonoBehaviour {

	public GameObject[] characters;
	public Color[] colors;
}
