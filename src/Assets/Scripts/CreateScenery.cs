/*
 * Builds a 9 by 9 grid of tile copies under this object when the scene starts. Each tile is given
 * its grid cell before SetTile runs.
 */
using UnityEngine;

public class CreateScenery : MonoBehaviour {

    public GameObject tile;

    private Vector3 pos = Vector3.zero;

	// Use this for initialization
	void Start () {
        int x = -7;
        int y = -9;
	    for(int i = 0; i < 9; i ++) {
            for(int j = 0; j < 9; j ++) {
                // Cells are 2 units apart, starting at local (-7, -9). For example, column j=8 and
                // row i=8 lands at (9, 0, 7).
                pos.Set(x + j * 2, 0f, y + i * 2);
                GameObject temp = (GameObject)Instantiate(tile, Vector3.zero, Quaternion.Euler(0f, 0f, 0f));
                temp.transform.SetParent(gameObject.transform);
                temp.transform.localPosition = pos;
                temp.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
                temp.name = "asphalt";
                temp.GetComponent<Tile>().x = j;
                temp.GetComponent<Tile>().z = i;
                temp.GetComponent<Tile>().SetTile();
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
