/*
 * Keeps an endless column of shelf obstacles and floors going. When an obstacle or floor leaves
 * this object's trigger, a new one is placed directly above it. Obstacles follow a table of which
 * code may come after which. Each new copy stores its own code, so the next spawn can continue the
 * chain. Prefabs load on first use and are kept in the fields.
 */
using System.Collections.Generic;
using UnityEngine;
public class ObstacleSpawner : MonoBehaviour
{
    GameObject obstacle1;
    GameObject obstacle1A;
    GameObject obstacle1B;
    GameObject obstacle2;
    GameObject obstacle2A;
    GameObject obstacle3;
    GameObject obstacle3A;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    private void OnTriggerExit2D(Collider2D col) {
        if(col.gameObject.tag == "ObstacleParent")
        {
            Vector3 pos = col.gameObject.transform.position;
            // Adds the leaving collider's height, so a 4-unit piece at y 6 gets its successor at y
            // 10.
            pos.y += col.bounds.size.y;
            AddObstacle(pos,col.gameObject.GetComponent<MiniGame4Obstacle>().code);
        }
        if(col.gameObject.tag == "MovingFloor")
        {
            Vector3 pos = col.gameObject.transform.position;
            pos.y += col.bounds.size.y;
            Instantiate(Resources.Load<GameObject>("Prefabs/MovingFloor"),pos,Quaternion.identity);

        }
    }
    //creat obstacle
    void AddObstacle(Vector3 pos,int currentCode)
    {
        // Allowed successors: 1 leads to 1, 2 or 3; 2 to 4; 3 to 6; 4 to 4 or 5; 5 to 1; 6 to 6 or
        // 7; 7 to 1; and any other code to 1.
        List<int> available = new List<int>();
        if(currentCode == 1)
        {
            available.Add(1);
            available.Add(2);
            available.Add(3);
            
        }
        else if(currentCode == 2)
        {
            available.Add(4);
        }
        else if(currentCode == 3)
        {
            available.Add(6);
        }
        else if(currentCode == 4)
        {
            available.Add(4);
            available.Add(5);
        }
        else if(currentCode == 5)
        {
            available.Add(1);
        }
        else if(currentCode == 6)
        {
            available.Add(6);
            available.Add(7);
        }
        else if(currentCode == 7)
        {
            available.Add(1);
        }
        else
        {
            available.Add(1);
        }

        // Int Random.Range excludes its maximum, so each allowed code is equally likely.
        int random = Random.Range(0,available.Count);
        int currenCodeToSpawn = available[random];
        GameObject spawnOb = null;

        //select corrent obstacle based on the code;;
        switch(currenCodeToSpawn)
        {
            case 1:
            // Each prefab is loaded only the first time its code is picked, then reused from the
            // field.
            if(obstacle1 == null)
            {
                obstacle1 = Resources.Load<GameObject>("Prefabs/bookshelves/Obs1");
            }
            spawnOb = obstacle1;
            break;
            case 2:
            if(obstacle1A == null)
            {
                obstacle1A = Resources.Load<GameObject>("Prefabs/bookshelves/Obs1A");
            }
            spawnOb = obstacle1A;
            break;
            case 3:
            if(obstacle1B == null)
            {
                obstacle1B = Resources.Load<GameObject>("Prefabs/bookshelves/Obs1B");
            }
            spawnOb = obstacle1B;
            break;
            case 4:
            if(obstacle2 == null)
            {
                obstacle2 = Resources.Load<GameObject>("Prefabs/bookshelves/Obs2");
            }
            spawnOb = obstacle2;
            break;
            case 5:
            if(obstacle2A == null)
            {
                obstacle2A = Resources.Load<GameObject>("Prefabs/bookshelves/Obs2A");
            }
            spawnOb = obstacle2A;
            break;
            case 6:
            if(obstacle3 == null)
            {
                obstacle3 = Resources.Load<GameObject>("Prefabs/bookshelves/Obs3");
            }
            spawnOb = obstacle3;
            break;
            case 7:
            if(obstacle3A == null)
            {
               obstacle3A = Resources.Load<GameObject>("Prefabs/bookshelves/Obs3A"); 
            }
            spawnOb = obstacle3A;
            break;

        }
        // Resources.Load gives null when no asset exists at the path, so a missing prefab is
        // logged and skipped.
        if(spawnOb == null)
        {
            Debug.Log("Obstacle is null");
            return;
        }
        //adjust pos on Y;
        Vector3 t = spawnOb.transform.position;
        // Takes x and z from the prefab's own position and only y from the spawn point.
        t.y = pos.y;
        if(currenCodeToSpawn == 1 || currenCodeToSpawn == 4 || currenCodeToSpawn == 6)
        {
            // Codes 1, 4 and 6 sit 0.75 lower, so at a spawn y of 10 they land at 9.25.
            t.y -= 0.75f;
        }      
        //spawn Obstacle
        // The code goes on the copy, so the next spawn can read it and the prefab stays as it is.
        Instantiate(spawnOb,t,Quaternion.identity).GetComponent<MiniGame4Obstacle>().code = currenCodeToSpawn;
    }

}
