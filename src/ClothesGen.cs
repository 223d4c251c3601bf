/*
 * Once a second, spawns clothes objects as children of this object, laid out in rows of five, with
 * each spawn at least spawnRate seconds after the last. After fifteen spawns the pattern pauses.
 * It restarts once the spawned items have been cleared.
 */
using UnityEngine;

public class ClothesGen : MonoBehaviour {
    public GameObject Clothes;

    public float firstPatternTime = 10f;
    public float spawnRate = 15f;
    private float nextSpawn = 5f;

    private float randX;
    private Vector3 whereToSpawn;

    int wallNumb, limiter, limit = 5;
    public int end;
    public int delay;

    private float randY = -0.5f;
    private float randZ = 10f;

    void Start() {
        InvokeRepeating("clothesGenerator", 0.0f, 1f);
    }

    void clothesGenerator() {
        // After fifteen spawns, delay counts the ticks on which only one child remains. The tenth
        // such tick resets end and the row position, which starts the pattern again.
        if (delay == 10) {
            end = 0;
            randX = 0f;
            randY = -0.5f;
            randZ = 10;
            delay = 0;
        }
        else if (end == 15 && gameObject.transform.childCount == 1) {
            delay++;
            print("Yeah");
        }

        // At most one item spawns per tick. x steps by 0.3 from 0, so a row sits at x 0.3, 0.6,
        // 0.9, 1.2 and 1.5.
        if (limiter < limit && end != 15) {
            if (Time.time > nextSpawn) {
                limiter++;
                end++;

                nextSpawn = Time.time + spawnRate;

                randX = randX + 0.3f;
                whereToSpawn = new Vector3(randX, randY, randZ);

                GameObject rope = Instantiate(Clothes, whereToSpawn, Quaternion.identity);
                rope.transform.SetParent(transform);
                rope.SetActive(true);
            }
        }
        else {
            // A full row of five starts the next one 0.2 higher and one unit further on z, with x
            // back at 0. This branch also runs on every tick while end is 15, until delay resets
            // the offsets.
            limiter = 0;
            randY = randY + 0.2f;
            randZ = randZ + 1f;
            randX = 0f;
        }
    }
}
