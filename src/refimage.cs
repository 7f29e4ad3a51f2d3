using UnityEngine;

/// <summary>
/// Reference sprites that other scripts pick from by number.
/// </summary>
public class refimage : MonoBehaviour
{
	public Sprite refimage1, refimage2, refimage3, refimage4, refimage5;
	public Sprite refimage6, refimage7, refimage8, refimage9, refimage10;
}
