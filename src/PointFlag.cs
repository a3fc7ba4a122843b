/*
 * A board marker that Prepare gives a kind, a matching shared material, a begin point at its own
 * position and a target point. Both points sit at y 0.5, except a mask's target, which keeps its
 * given y. The player reads these once per marker, using IsCollided and CheckedCollide so each
 * marker acts only once.
 */
using UnityEngine;

public class PointFlag : MonoBehaviour {

	public enum PointType { NONE, ARROW_LEFT, ARROW_RIGHT, HOLE, SPRING, MASK }

	public Material holeMat;
	public Material arrowMat;
	public Material springMat;
	public Material maskMat;
	private Vector3 beginPoint;
	private Vector3 targetPoint;
	private bool isCollided =  false;
	private PointType type;

	public bool IsCollided() { return isCollided; }

	public void CheckedCollide() { isCollided = true; }

	public PointType GetPointType()
	{
		return this.type;
	}

	public Vector3 GetBeginPoint() {
		return beginPoint;
	}

	public Vector3 GetTargetPoint() {
		return targetPoint;
	}

	public void Prepare(PointType type, Vector3 posTarget) {
		isCollided = false;
		// Rotation and scale are reset first so the arrow turns and the mask's widening below do
		// not stay on a reused object.
		transform.rotation = Quaternion.identity;
		transform.localScale = Vector3.one;
		beginPoint = transform.position;
		beginPoint.y = 0.5f;
		targetPoint = posTarget; 
		if (type != PointType.MASK) {
			targetPoint.y = 0.5f;
		}

		this.type = type;
		switch (type) {
		case PointType.ARROW_LEFT: 
			GetComponent<Renderer>().sharedMaterial = arrowMat;

			// Left arrows are turned half a turn about the vertical axis, while right arrows keep
			// the reset rotation.
			transform.RotateAround(transform.position, Vector3.up, -180);
			break;
		case PointType.ARROW_RIGHT: 
			GetComponent<Renderer>().sharedMaterial = arrowMat;

			transform.RotateAround(transform.position, Vector3.up, 0);
			break;
		case PointType.HOLE: 
			GetComponent<Renderer>().sharedMaterial = holeMat;
			break;
		case PointType.SPRING: 
			GetComponent<Renderer>().sharedMaterial = springMat;
			break;
		case PointType.MASK:
			// The mask material is shared, so forcing its alpha to 1 here changes it for every
			// object that uses it.
			Color color = maskMat.color;
			color.a = 1;
			maskMat.color = color;
			GetComponent<Renderer>().sharedMaterial = maskMat;

			float maskWidth = 4.08f;
			Vector3 pos = transform.position;
			Vector3 scale = new Vector3(maskWidth, 0.8f, 1.05f);
			// The mask is 4.08 wide and its centre sits half that width from the left wall, so its
			// left edge lines up with the wall; the target's x follows the centre.
			pos.x = Global.wallLeft + maskWidth * 0.5f;
			targetPoint = new Vector3(pos.x, targetPoint.y, targetPoint.z);
			transform.position = pos;
			transform.localScale = scale;
			break;
		}
	}
}
