using UnityEngine;

public class Tile : MonoBehaviour {

    public int x;
    public int z;

    public void SetTile() {
        gameObject.tag = "Asphalt";
    }
}
