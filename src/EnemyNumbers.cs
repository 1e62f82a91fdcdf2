/*
 * Spawns enemies over time as children of this object, one random prefab at a random waypoint per
 * spawn, up to noOfEnemiesKill spawns.
 */
using UnityEngine;

public class EnemyNumbers : MonoBehaviour {

    public GameObject[] enemy;
    public int noOfEnemiesKill;
    public Transform[] wayPoints;
    float time, number;

	// Use this for initialization
	void Start () {
        // Setting time to now makes the first spawn happen on the first Update.
        time = Time.time;
        Debug.Log("Enemies LVL ID: " + LevelSelection.levelnum);

        number = 0;
	
	}
	
	// Update is called once per frame
	void Update () {

        if (Time.time >= time && number < noOfEnemiesKill)
        {
            SpawnEnemies();
            Debug.Log("Update Time.time: " +Time.time);
            Debug.Log("Update Time: " + time);

            // Levels 8 and 9 spawn every 5 seconds and the others every 10. For example, with
            // noOfEnemiesKill 3 on level 2, spawns come at about 0, 10 and 20 seconds.
            if(LevelSelection.levelnum == 8 || LevelSelection.levelnum == 9)
            {
                time = Time.time + 5;

            }
            else
            {
                time = Time.time + 10;

            }
            Debug.Log("Update Time 1: " + time);

            number++;
            

        }


	
	}

    void SpawnEnemies()
    {
        int n = Random.Range(0, wayPoints.Length);
        int y = Random.Range(0, enemy.Length);
        for (int i = 0; i < enemy.Length; i++)
        {
            if (y == i)
            {
                GameObject Enemy = Instantiate(enemy[i], wayPoints[n].position, Quaternion.identity);
                Enemy.transform.parent = transform;
            }

        }

    }
	
}
