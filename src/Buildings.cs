/*
 * Keeps a row of building objects spaced along z at a fixed x, and recycles the front one to the
 * far end so the row never runs out. Start fills the row from startZ up to maxZ. After that,
 * another script calls DoUpdate or DoUpdate_ each frame. The list stays sorted by z, because a
 * recycled building is always placed beyond the last one and appended.
 */
using UnityEngine;
using System.Collections.Generic;

public class Buildings : MonoBehaviour {
	public GameObject building;
	public float speed = 2;

	public float minZ = -10;
	public float maxZ = 20;
	public float startX = -4.15f;
	public float startY = -11.7f;
	public float startZ = 3;
	public float distance = 2;
	public float distanceMax = 3;
	public float rotationX = 16.5f;
	public float dy = 1.8f;
	public Material material;
	/// <summary>
	/// Ordered front first. The recycle steps need at least two entries, because they remove index
	/// 0 and then read the new last one.
	/// </summary>
	List<Transform> buildings;

	public float zz = -5;

	// Use this for initialization
	void Start () {
		buildings = new List<Transform> ();

		float z = startZ;
		while (z < maxZ) {
			AddBuilding(z);
			// Each gap is distance plus a random share of the extra; with the defaults 2 and 3 it
			// falls between 2 and 3.
			z += distance + (distanceMax - distance) * Random.value;
		}
	}


	/**
	 * Thay doi mau
	 */
	public void SetColor(Color color) {
		material.color = color;
	}

	/**
	 * Ha len mot doan
	 */
	public void DoUpdate_(float dz) {
		foreach (Transform t in buildings) {
			// Subtracting Vector3.back adds dz to z.
			t.position -= Vector3.back * dz;
		}
		Transform t0 = buildings[0]; 
		if (t0.position.z < minZ) {
			buildings.RemoveAt(0);
			Vector3 pos = buildings[buildings.Count - 1].position;
			Vector3 tempPos = t0.position;
			tempPos.z = pos.z + distance + (distanceMax - distance) * Random.value;
			tempPos.y = startY + (Random.value - 0.5f) * 2 * dy;
			t0.position = tempPos;
			buildings.Add(t0);
		}

		Transform tLast = buildings[buildings.Count - 1]; 
		if (tLast.position.z < maxZ) {
			AddBuilding(tLast.position.z + distance);
		}

	}

	public void DoUpdate(float dz) {
		// forward building
		Transform t0 = buildings[0]; 
		// With zz at -5, recycling starts once the front building is more than 5 units below the
		// player's z.
		if (t0.position.z - PlayerScript.posZ < zz) {
			buildings.RemoveAt(0);
			Vector3 pos = buildings[buildings.Count - 1].position;
			Vector3 tempPos = t0.position;
			tempPos.z = pos.z + distance + (distanceMax - distance) * Random.value;
			tempPos.y = startY + (Random.value - 0.5f) * 2 * dy;
			t0.position = tempPos;
			buildings.Add(t0);
		}

	}

	/**
	 * Add Building Obj in front of camera, height random
	 */
	Transform AddBuilding(float z) {
		GameObject g = Object.Instantiate(building);
		g.GetComponent<Obstacle> ().Generate ();
		g.transform.parent = transform;
		// Height varies within startY plus or minus dy; the defaults give -13.5 to -9.9.
		Vector3 p = new Vector3(startX, startY + (Random.value - 0.5f) * 2 * dy, z);
		g.transform.rotation = Quaternion.Euler(new Vector3(rotationX, 0, 0));
		g.transform.position = p;
		buildings.Add(g.transform);
		return g.transform;
	}
}
