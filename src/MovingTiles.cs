using UnityEngine;

/// <summary>
/// The two star materials: Material1 plain, Material2 the flash.
/// </summary>
public class MovingTiles : MonoBehaviour
{
	public Material Material1;
	public Material Material2;
}
