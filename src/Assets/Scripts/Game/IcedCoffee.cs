/*
 * Tells GameManager about every Player-tagged collider entering this trigger.
 */
using UnityEngine;

public class IcedCoffee : MonoBehaviour {


    private void OnTriggerEnter2D (Collider2D other) {
        if (other.tag == "Player") {
            GameManager.IncrementIcedCoffee();
        }
    }
}
