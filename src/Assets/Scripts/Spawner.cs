using UnityEngine;

public class Spawner : MonoBehaviour {
    /*
     * Randomly picks enemies from the array and spawns them at location.
     */
    public GameObject[] enemies;

    public float spawnTime = 5f;
    public float spawnDelay = 3f;

	// Use this for initialization
	void Start () {
        InvokeRepeating("Spawn", spawnDelay, spawnTime);
	}

    void Spawn() {
        int enemyIndex = Random.Range(0, enemies.Length);
        Instantiate(enemies[enemyIndex], transform.position, transform.rotation);

        ParticleSystem[] particles = GetComponentsInChildren<ParticleSystem>();
        foreach(ParticleSystem particle in particles)
            particle.Play();
    }
}
