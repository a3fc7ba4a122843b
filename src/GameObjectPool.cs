/*
 * Keeps a reusable stock of inactive copies of one prefab, all tagged with the same EntityType.
 * The constructor pre-creates the requested number. GetObject hands one out, creating a new copy
 * only when the stock is empty. ReleaseObject deactivates an object and puts it back, so the pool
 * grows to the largest number ever in use at once and never shrinks.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameObjectPool {
	
	private GameObject prefObj;
	private EntityType entityType;
	/// <summary>
	/// Inactive copies ready to hand out; both ends are used, so the most recently released object
	/// is the next one returned.
	/// </summary>
	private LinkedList<GameObject> avaiables;
	/// <summary>
	/// Objects currently handed out; tracked only for counts and for removal on release.
	/// </summary>
	private LinkedList<GameObject> useds;
	private GameObject defParent;

	public GameObjectPool(EntityType entityType, GameObject prefObj, int avaiableCount, GameObject defParent) {
		this.defParent = defParent;
		avaiables = new LinkedList<GameObject>();
		useds = new LinkedList<GameObject>();
		this.prefObj = prefObj;
		this.entityType = entityType;
		for (int i = 0; i < avaiableCount; ++ i) {
			CreateAvaiableObject();
		}
	}

	/// <summary>
	/// Spawns at the origin with the prefab's rotation, starts inactive, and makes sure a
	/// PoolEntityCtrl carries this pool's EntityType. Parenting keeps world position because of the
	/// true argument.
	/// </summary>
	private void CreateAvaiableObject() {
		GameObject newObj = GameObject.Instantiate(prefObj, Vector3.zero, prefObj.transform.rotation);
		newObj.SetActive(false);
		PoolEntityCtrl entityCtrl = newObj.GetComponent<PoolEntityCtrl>();
		if (entityCtrl == null) {
			entityCtrl = newObj.AddComponent<PoolEntityCtrl>();
		}
		entityCtrl.EntityType = entityType;
		if (defParent != null) {
			newObj.transform.SetParent(defParent.transform, true);
		}
		avaiables.AddLast(newObj);
	}

	/// <summary>
	/// Takes from the tail of the available list (last in, first out). An empty pool gets one fresh
	/// object first, so this always returns an object.
	/// </summary>
	public GameObject GetObject() {
		if (avaiables.Count == 0) {
			CreateAvaiableObject();
		}
		GameObject obj = avaiables.Last.Value;
		obj.SetActive(true);
		avaiables.RemoveLast();
		useds.AddLast(obj);
		return obj;
	}

	/// <summary>
	/// Appends to the available list without checking where the object came from, then deactivates
	/// it.
	/// </summary>
	public void ReleaseObject(GameObject obj) {
		useds.Remove(obj);
		avaiables.AddLast(obj);
		obj.SetActive(false);
	}

	public void LogTest() {
		if (entityType == EntityType.PointFlag) {
			Debug.Log("" + entityType +" Avaiables: " + avaiables.Count + " , Useds: " + useds.Count);
		}

	}

}
