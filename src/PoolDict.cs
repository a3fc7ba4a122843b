/*
 * Keeps one GameObjectPool per EntityType, each created by CreatePool, and routes calls to it:
 * GetObject looks up the pool by type, while ReleaseObject reads the type from the object's
 * PoolEntityCtrl component.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolDict
{
    private Dictionary<EntityType, GameObjectPool> dict;

    public PoolDict()
    {
        dict = new Dictionary<EntityType, GameObjectPool>();
    }
    
    /// <summary>
    /// 풀 만들기
    /// </summary>
    public void CreatePool(EntityType entityType, GameObject prefObj, 
                            int entityCount, GameObject defParrent)
    {
        var pool = new GameObjectPool(entityType, prefObj, entityCount, defParrent);
        // Dictionary.Add throws if this type already has a pool, so each type can be created only
        // once.
        dict.Add(entityType, pool);
    }

    /// <summary>
    /// 오브젝트 꺼내기
    /// </summary>
    public GameObject GetObject(EntityType type)
    {
        if (dict.ContainsKey(type))
        {
            return dict[type].GetObject();
        }
        return null;
    }

    /// <summary>
    /// 오브젝르 반환하기.
    /// </summary>
    public void ReleaseObject(GameObject obj)
    {
        PoolEntityCtrl pec = obj.GetComponent<PoolEntityCtrl>();
        // An object without PoolEntityCtrl, or whose type has no pool, is ignored.
        if (pec != null && dict.ContainsKey(pec.EntityType))
        {
            dict[pec.EntityType].ReleaseObject(obj);
        }
    }

    public void LogTest(EntityType entityType)
    {
        if (dict.ContainsKey(entityType))
        {
            dict[entityType].LogTest();
        }
    }
}
