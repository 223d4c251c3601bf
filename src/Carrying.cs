/*
 * Holds a per-player flag that plate, table and door scripts set or read.
 */
using UnityEngine;

public class Carrying : MonoBehaviour {
    public bool carry;
    void Update() {
    }
}
