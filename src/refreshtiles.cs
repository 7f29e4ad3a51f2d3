using UnityEngine;
using UnityEngine.Tilemaps;

public class refreshtiles : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
        // Reruns the tile rules on "Decoration" once, when the scene loads.
        var tilemap = GameObject.Find("Decoration").GetComponent<Tilemap>();
        tilemap.RefreshAllTiles();
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
