/*
 * Moves a point along a parabolic jump arc in 2D. SetJumpSize fits the arc through (0,0),
 * (width/2,height) and (width,0), SetSpeed sets the horizontal speed, and Start resets the point
 * to the origin. Each Step then moves x forward and returns how far the point moved since the last
 * step.
 */
using UnityEngine;

public class Jump2D {

	private float width;
	private float height;

	private float a;
	private float b;
	private float c;

	private float speed;

	private Vector2 jumpPoint;


	public Jump2D()
	{
		jumpPoint = Vector2.zero;
	}

	public Vector2 Step( float dt )
	{
		Vector2 oldPoint = jumpPoint;
		jumpPoint.x += speed * dt;
		jumpPoint.y = a * jumpPoint.x * jumpPoint.x + b * jumpPoint.x + c;

		return jumpPoint - oldPoint;
	}

	public void Start()
	{
		jumpPoint = Vector2.zero;
	}

	public void SetJumpSize( float width, float height )
	{
		this.width = width;
		this.height = height;

		// Example: width 2 and height 1 give a = -1 and b = 2, so y = -x² + 2x, which peaks at y =
		// 1 when x = 1.
		a = -4 * height / (width * width);
		b = 4 * height / width;
		c = 0;
	}

	public void SetSpeed( float speed )
	{
		this.speed = speed;
	}

	public bool IsDone()
	{
		return jumpPoint.x >= width;
	}

	public bool IsJumpDown()
	{
		return jumpPoint.x > width / 2;
	}

	public float GetWidth()
	{
		return width;
	}

	public float GetHeight()
	{
		return height;
	}

	public float GetSpeed()
	{
		return speed;
	}
	
	public Vector2 getJumpPoint()
	{
		return jumpPoint;
	}

}
