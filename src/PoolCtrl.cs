/*
 * Creates a pool for each inspector entry on Awake and publishes itself statically, so other code
 * can borrow and return GameObjects by entity type; Instance stays null until Awake runs.
 */
using UnityEngine;

public class PoolCtrl : MonoBehaviour 
{
    private static PoolCtrl instance = null;

    public static PoolCtrl Instance
    {
        get
        {
            return instance;
        }
    }

    public PoolData[] poolDataArray;

    private PoolDict poolDict;

    private void Awake()
    {
        // Each PoolCtrl that awakes overwrites this shared reference.
        instance = this;
        poolDict = new PoolDict();

        // An unassigned poolDataArray throws here, and no pools get created.
        for (int idx = 0; idx < poolDataArray.Length ; idx++)
        {
            EntityType et = poolDataArray[idx].entityType;
            GameObject prefObj = poolDataArray[idx].prefObject;
            int initCnt = poolDataArray[idx].initCount;

            poolDict.CreatePool(et , prefObj , initCnt , null);
        }
    }

    public GameObject GetObject(EntityType entityType)
    {
        return poolDict.GetObject(entityType);
    }

    public void ReleaseObject(GameObject obj)
    {
        poolDict.ReleaseObject(obj);
    }

    public void LogTest(EntityType entityType)
    {
        poolDict.LogTest(entityType);
    }
}
