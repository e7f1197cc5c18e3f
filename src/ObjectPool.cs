/*
 * Keeps ready-made inactive copies of several prefabs under string keys, so spawning reuses
 * objects instead of creating them each time. Start pairs each key with a list and a prefab and
 * fills every list. GetGameobjectFromPool returns the first inactive copy under a key, adding one
 * more when all are active. The object comes back still inactive: the caller activates it, and
 * deactivating it later frees it again.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool : MonoBehaviour
{

    // POOLS IMPLEMENTATION

    public static ObjectPool op;

    private GameObject dummy;

    /// <summary>
    /// Both dictionaries must hold the same keys, since a miss in the pool grows it from the prefab
    /// stored under the same key.
    /// </summary>
    private Dictionary<string, List<GameObject>> dictPool;

    private Dictionary<string, GameObject> dictPrefab;

    //CHANGE HERE YOUR ENEMIES
    public GameObject prefabNormalEnemy;
    private List<GameObject> poolNormalEnemy;

    public GameObject prefabRedDeath;
    private List<GameObject> poolRedDeath;

    public GameObject prefabBlueDeath;
    private List<GameObject> poolBlueDeath;

    public GameObject prefabGreenDeath;
    private List<GameObject> poolGreenDeath;

    public GameObject prefabWhiteDeath;
    private List<GameObject> poolWhiteDeath;

    public GameObject prefabObstacleUp;
    private List<GameObject> poolObstacleUp;

    void Start()
    {
        // op is assigned only here, so it stays null until this Start has run.
        op = this;

        dictPool = new Dictionary<string, List<GameObject>>();
        dictPrefab = new Dictionary<string, GameObject>();

        poolNormalEnemy = new List<GameObject>();
        dictPool.Add("enemyNormal", poolNormalEnemy);
        dictPrefab.Add("enemyNormal", prefabNormalEnemy);

        poolRedDeath = new List<GameObject>();
        dictPool.Add("redDeath", poolRedDeath);
        dictPrefab.Add("redDeath", prefabRedDeath);

        poolBlueDeath = new List<GameObject>();
        dictPool.Add("blueDeath", poolBlueDeath);
        dictPrefab.Add("blueDeath", prefabBlueDeath);

        poolGreenDeath = new List<GameObject>();
        dictPool.Add("greenDeath", poolGreenDeath);
        dictPrefab.Add("greenDeath", prefabGreenDeath);

        poolWhiteDeath = new List<GameObject>();
        dictPool.Add("whiteDeath", poolWhiteDeath);
        dictPrefab.Add("whiteDeath", prefabWhiteDeath);

        poolObstacleUp = new List<GameObject>();
        dictPool.Add("obstacleUp", poolObstacleUp);
        dictPrefab.Add("obstacleUp", prefabObstacleUp);

        // The loop runs from 0 to quantity inclusive, so each pool starts with one more than the
        // number given: 25 gives 26 normal enemies, 6 gives 7 obstacles.
        PopulatePool(poolNormalEnemy, prefabNormalEnemy, 25);
        PopulatePool(poolRedDeath, prefabRedDeath, 7);
        PopulatePool(poolBlueDeath, prefabBlueDeath, 7);
        PopulatePool(poolGreenDeath, prefabGreenDeath, 7);
        PopulatePool(poolWhiteDeath, prefabWhiteDeath, 7);
        PopulatePool(poolObstacleUp, prefabObstacleUp, 6);

    }

    void PopulatePool(List<GameObject> myList, GameObject myPrefab, int quantity)
    {

        for (int x = 0; x <= quantity; x++)
        {
            dummy = Instantiate(myPrefab);
            dummy.SetActive(false);
            myList.Add(dummy);
        }
    }

    public GameObject GetGameobjectFromPool(string enemyName)
    {
        // An unknown key throws KeyNotFoundException from the dictionary indexer.
        foreach (GameObject go in dictPool[enemyName])
        {
            if (!go.activeInHierarchy)
            {
                return go;
            }
        }

        // Every copy under the key is active, so the pool grows by one and keeps the new copy for
        // later calls.
        dummy = Instantiate(dictPrefab[enemyName]);
        dummy.SetActive(false);
        dictPool[enemyName].Add(dummy);
        return dummy;
    }

}
