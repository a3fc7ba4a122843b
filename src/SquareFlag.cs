/*
 * Plain data for one board square: its kind, centre, column, direction and border bits, plus an
 * optional point marker whose begin and target match PointFlag's. UpdateIndex shifts all three
 * positions along z by the given length, and the bounds assume a unit square.
 */
using UnityEngine;


public class SquareFlag{

	public enum SquareType { NONE, ENEMY, LINE, COIN }
	/// <summary>
	/// The values are powers of two, so several borders fit in one field and are tested with bit
	/// masks.
	/// </summary>
	public enum Border { LEFT = 1, RIGHT = 2, FRONT = 4, BEHIND = 8 }
    public enum Direct { STRAIGHT, LEFT, RIGHT }

    Border borderFlag;

	public bool IsExtent { get; set; }
	public bool IsNoEnemyInRow { get; set; }
    public Direct direct { get; set; }
	public Vector3 Center { get; set; }

    public int Column { get; set; }
	public int SpringDistanceNext { get; set; }

    public SquareType type { get; set; }

    // check if square has border
    public bool HasBorder(Border b) {
        return (borderFlag & b) != 0;
    }

    public void SetBorder(Border b) {
        borderFlag |= b;
    }

    // set border := value for b 
    public void SetBorder(Border b, bool value) {
        // true sets the bit and false clears it; for example, LEFT|FRONT (5) with FRONT set to
        // false becomes LEFT (1).
        if (value)
            borderFlag |= b;
        else
            borderFlag &= ~b;
    }
		
	public Vector3 PointBegin { get; private set; }
	public Vector3 PointTarget { get; private set; }
	public PointFlag.PointType PointType { get; private set; }

	public void SetPoint(PointFlag.PointType pointType, Vector3 posBegin, Vector3 target) {
		this.PointType = pointType;
		this.PointBegin = posBegin;
		this.PointTarget = target;
		// The has flags only ever turn on, so a later SetPoint with another kind leaves the
		// earlier flags set.
		if (pointType == PointFlag.PointType.ARROW_LEFT || pointType == PointFlag.PointType.ARROW_RIGHT) {
			hasArrow = true;
		} else if (pointType == PointFlag.PointType.HOLE) {
			hasHole = true;
		}
		if (pointType == PointFlag.PointType.SPRING) {
			hasSpring = true;
		} else if (pointType == PointFlag.PointType.MASK) {
			hasMask = true;
		}
	}

	public bool hasArrow = false;
	public bool hasHole = false;
	public bool hasSpring = false;
	public bool hasMask = false;

	public void UpdateIndex(int length) {
		Vector3 delta = new Vector3(0, 0, length);
		Center += delta;
		PointBegin += delta;
		PointTarget += delta;
	}

    public float MinX { get { return Center.x - 0.5f; } }
    public float MinZ { get { return Center.z - 0.5f; } }

    public float MaxX { get { return Center.x + 0.5f; } }
    public float MaxZ { get { return Center.z + 0.5f; } }
}
