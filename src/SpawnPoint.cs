/*
 * Spawns kidPrefab at this transform whenever the timer reaches spawnInterval, then resets the
 * timer and shortens the interval until it drops below fastestSpeed.
 */
using UnityEngine;

public class SpawnPoint : MonoBehaviour
{
    public float spawnInterval = 10;
    public GameObject kidPrefab;
    float timeUntilSpawn;
    public float fastestSpeed = 6;
    public float decreaseAmount = .5f;
    // Start is called before the first frame update
    void Start()
    {
        // A random head start staggers spawn points: with an interval of 10 the first spawn comes
        // between about 3.3 and 10 seconds in.
        timeUntilSpawn = Random.Range(0, spawnInterval/1.5f);
    }

    // Update is called once per frame
    void Update()
    {
        timeUntilSpawn += Time.deltaTime;
        if(timeUntilSpawn >= spawnInterval)
        {
            Instantiate(kidPrefab, transform.position, transform.rotation);
            // With the defaults the interval goes 10, 9.5, ..., 6, then 5.5, and stays at 5.5.
            if (spawnInterval >= fastestSpeed)
            {
                spawnInterval -= decreaseAmount;
            }
            timeUntilSpawn = 0;
        }
    }
}
