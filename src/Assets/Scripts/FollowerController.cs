/*
 * A car waits in place until the player touches it, then joins the snake: it takes the next queue
 * slot, adds score and triggers another follower spawn. While following, each physics step it
 * copies a pose from the player's follow_data ring buffer, lagging further behind the deeper it
 * sits in the queue.
 */
using UnityEngine;

public class FollowerController : MonoBehaviour {

    private PlayerController player;
    public bool follow;
    public int pos_in_queue = 1;
    public int my_offset;
    public int my_index;
    private Vector3 pos = Vector3.zero;

    public GameObject[] cars;

	// Use this for initialization
	void Start () {
        follow = false;
        player = FindObjectOfType<PlayerController>();
	}
	
	void FixedUpdate () {
        if (follow) {
            // The lag in buffer entries is half of last_fps per queue slot, using integer
            // division. With last_fps 60, slot 3 reads 90 entries back. An index below 0 wraps
            // around by adding buffer_size.
            my_offset = player.last_fps / 2 * pos_in_queue;
            my_index = player.index - my_offset;
            if (my_index < 0) {
                my_index += player.buffer_size;
            }

            transform.position = player.follow_data[my_index].pos;
            transform.rotation = player.follow_data[my_index].rot;
            transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y + 180, transform.rotation.eulerAngles.z);
        }
    }

    void OnTriggerEnter(Collider other) {
        if (!follow) {
            if (other.gameObject.tag == "Player") {
                follow = true;
                pos_in_queue = GameCore.instance.snake_length + 1;
                GameCore.instance.AddScore();
                GameCore.instance.SpawnFollower();

            }
        } else {
            // Once this car is following, any trigger contact, not only with the player, ends the
            // game.
            GameCore.instance.GameOver();
        }
    }

    public void SetCarModel() {
        foreach(GameObject c in cars) {
            c.GetComponentInChildren<MeshRenderer>().enabled = false;
        }
        // Shows exactly one randomly chosen car mesh. The int overload of Random.Range excludes
        // cars.Length, so the index stays in range.
        cars[Random.Range(0, cars.Length)].GetComponentInChildren<MeshRenderer>().enabled = true;
    }
}
