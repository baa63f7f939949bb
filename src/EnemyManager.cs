/*
 * Spawns enemies under the scene object named Enemy, one per second after a 5-second start delay,
 * while that object has 20 or fewer children. When boxright's SceneN is 9 it spawns the jingying
 * prefab; otherwise it picks Shuizhiling or Slime.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
    GameObject Enemy;
    GameObject enemy1;
    GameObject enemy2;
    GameObject enemy3;
    float CreatTime = 5;
    float enemyCount ;
    // Start is called before the first frame update
    void Start()
    {
        // Paths are relative to a Resources folder; a wrong path gives null here.
        enemy1 = (GameObject)Resources.Load("Prefabs/Enemy/Shuizhiling");
        enemy2 = (GameObject)Resources.Load("Prefabs/Enemy/Slime");
        enemy3 = (GameObject)Resources.Load("Prefabs/Enemy/jingying");
        print(enemy1);
        print(enemy2);
        print(enemy3);
    }

    // Update is called once per frame
    void Update()
    {
        // Recounted from the hierarchy each frame, so it tracks both spawns and destroyed enemies.
        enemyCount = GameObject.Find("Enemy").transform.childCount;
        // The timer keeps falling while the cap holds, so a spawn happens on the first frame the
        // count drops to 20.
        CreatTime -= Time.deltaTime;
        if (enemyCount>20)
        {
            return;
        }
        if (CreatTime <= 0)
        {
            if (GameObject.Find("boxright").GetComponent<Boxright>().SceneN == 9) {
                CreatTime = 1;
                // Random.Range with ints excludes the maximum, so this always returns 1.
                int choice = Random.Range(1, 2);
                if (choice == 1)
                {
                    Enemy = Instantiate(enemy3);
                    // x is uniform from 0 to 180, so spawns can land anywhere along that span.
                    Enemy.transform.position = new Vector3(Random.Range(0f, 180f), -1.2f, -0.05613255f);
                    Enemy.transform.parent = GameObject.Find("Enemy").transform;
                }
            }


            else
            {
                CreatTime = 1;
                // Gives 1 or 2 with equal odds.
                int choice = Random.Range(1, 3);
                if (choice == 1)
                {
                    Enemy = Instantiate(enemy1);
                    Enemy.transform.position = new Vector3(Random.Range(0f, 180f), -1.11f, -0.05613255f);
                    Enemy.transform.parent = GameObject.Find("Enemy").transform;
                }
                if (choice == 2)
                {
                    Enemy = Instantiate(enemy2);
                    Enemy.transform.position = new Vector3(Random.Range(0f, 180f), -1.11f, -0.05613255f);
                    Enemy.transform.parent = GameObject.Find("Enemy").transform;
                }
                enemyCount--;
            }
        }
    }
}
