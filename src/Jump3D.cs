/*
 * Turns the 2D jump into a 3D jump. Start normalizes a direction and resets the arc. Each Step
 * lays the 2D horizontal move along that direction and uses the 2D vertical move as world y.
 */
using UnityEngine;

public class Jump3D {

	private Jump2D jump2D;
	private Vector3 direction;

	public Jump3D ()
	{
		jump2D = new Jump2D();
	}

	public Vector3 Step( float dt )
	{
		Vector2 distance = jump2D.Step(dt);
		Vector3 d3 = distance.x * direction;
		// This replaces any y part of the direction, so height comes only from the arc.
		d3.y = distance.y;
		return d3;
	}

	public void Start( Vector3 direction )
	{
		this.direction = direction.normalized;
		jump2D.Start();
	}

	public void SetJumpSize( float width, float height )
	{
		jump2D.SetJumpSize(width, height);
	}

	public void SetSpeed( float speed )
	{
		jump2D.SetSpeed(speed);
	}

	public bool IsDone()
	{
		return jump2D.IsDone();
	}

	public bool IsJumpDown()
	{
		return jump2D.IsJumpDown();
	}

	public float GetWidth()
	{
		return jump2D.GetWidth();
	}

	public float GetHeight()
	{
		return jump2D.GetHeight();
	}

	public float GetDWidth()
	{
		// Horizontal distance still left before the arc ends.
		return jump2D.GetWidth()-jump2D.getJumpPoint().x;
	}
	
	public Vector2 GetJumpPoint()
	{
		return jump2D.getJumpPoint();
	}

	public float GetSpeed()
	{
		return jump2D.GetSpeed();
	}
}
