/*
 * Static 2D circle collision helpers. Two Intersect overloads test a circle against a
 * four-cornered shape: its top edge lies at height ptr.y, its bottom edge at pbr.y, and its
 * slanted right and left sides run through corner points with a tangent and an outward normal
 * each. A third overload tests a circle against an AABB, and DrawGizmoAABB outlines one. The shape
 * overloads split space into above the top, below the bottom and the band between, pick the
 * nearest side or corner, then compare its distance with the radius. Every Intersect writes shared
 * static scratch fields, so a result lives only in its return and out values.
 */
using UnityEngine;

public static class GameUtil
{
	/// <summary>
	/// Box bounds for the AABB overload, recomputed from the box on each call before any comparison
	/// reads them.
	/// </summary>
	static float minX, maxX;
	static float minY, maxY;

	//collision layers names
	public enum GameLayer
	{
		/// <summary>
		/// The numbers are explicit, so reordering or adding members does not shift existing
		/// values.
		/// </summary>
		MAP = 8, 
		CANDY = 9, 
		WORM_BODY = 10, 
		WORM_HEAD = 11, 
		CANDY_SPEED = 12, 
		BLOCKING = 13
	}
	//z offsets
	public static float layerMiddle = 1500f;
	public static float bordersZ = 1000f;
	public static float coinsZ = 600f;
	public static float enemiesZ = 400f;
	public static float blockingsZ = 50f;
	public static float textZ = -25f;

	// Box intersection

	public enum IntersectDirection
	{
		/// <summary>
		/// NONE is what both shape overloads report on every false return; INSIDE marks a centre
		/// lying between both side lines inside the vertical band.
		/// </summary>
		NONE, INSIDE, 
		RIGHT, LEFT, TOP_RIGHT, TOP_LEFT, BOTTOM_RIGHT, BOTTOM_LEFT, TOP, BOTTOM
	}

	public static Vector3 OutOfThisWorld = new Vector3 (-100, 0, 0); //used for pool management
	/// <summary>
	/// Scratch values shared by all Intersect overloads and overwritten by each call; nothing in
	/// them is meant to be read between calls.
	/// </summary>
	static float dot1 = 0, dot2 = 0, dot3 = 0, dot4 = 0;
	static Vector3 vec1, vec2;
	static float proj = 0;
	static int vCount = 0;

	/// <summary>
	/// pt = real point
	/// pb = bezier point
	/// </summary>
	public static bool Intersect (Vector2 ptr, Vector2 pbr, Vector2 ptl, Vector2 pbl, Vector2 nr, Vector2 tr, Vector2 nl, Vector2 tl, Vector2 center, float radius, out IntersectDirection intDir)
	{
		// Corner roles follow from the code: ptr.y is the top edge height, pbr.y the bottom
		// height, tr/tl run from bottom corner to top corner along each side (dot with the
		// bottom-corner offset positive, with the top-corner offset negative means the centre
		// projects between them), and nr/nl are side normals pointing away from the shape.
		intDir = IntersectDirection.NONE;

		++vCount;

		// Centre above the top edge: right of ptr checks the right side and its corners, left of
		// ptl the left side, otherwise only the top edge distance matters.
		if (center.y > ptr.y)
		{
			if (center.x > ptr.x)
			{
				//BOTTOM RIGHT
				//vec1
				vec1.x = center.x - pbr.x;
				vec1.y = center.y - pbr.y;
				dot1 = tr.x * vec1.x + tr.y * vec1.y; //if dot1 > 0 then is inside for TR

				//vec2
				vec2.x = center.x - ptr.x;
				vec2.y = center.y - ptr.y;
				dot2 = tr.x * vec2.x + tr.y * vec2.y; //if dot2 < 0 then is inside for TR

				// The centre projects onto the side's span, so the signed distance from the side
				// line along nr decides the hit; touching (distance equal to radius) counts.
				if (dot1 > 0 && dot2 < 0) //inside
				{
					proj = nr.x * vec2.x + nr.y * vec2.y;
					if (proj - radius <= 0) //inside
					{
						intDir = IntersectDirection.RIGHT;
						return true;
					}
					else
						return false;
				}
				else if (dot1 < 0 && dot2 < 0)
				{
					// Projection falls before the bottom corner, so the test is the squared
					// distance to pbr against radius squared, which avoids a square root.
					proj = vec1.x * vec1.x + vec1.y * vec1.y;
					if (proj <= radius * radius) //inside
					{
						intDir = IntersectDirection.BOTTOM_RIGHT;
						return true;
					}
					else
						return false;
				}
				else if (dot1 > 0 && dot2 > 0)
				{
					// Projection falls past the top corner, so the circle is tested against ptr
					// itself.
					proj = vec2.x * vec2.x + vec2.y * vec2.y;
					if (proj <= radius * radius) //inside
					{
						intDir = IntersectDirection.TOP_RIGHT;
						return true;
					}
					else
						return false;
				}
				else
					return false;
			}
			else if (center.x < ptl.x)
			{
				//BOTTOM LEFT
				//vec1
				vec1.x = center.x - pbl.x;
				// Mirror of the right-hand case using the left corners, tl and nl; dot
				// combinations not caught below (either dot exactly zero) return false.
				vec1.y = center.y - pbl.y;
				dot1 = tl.x * vec1.x + tl.y * vec1.y; //if dot1 > 0 then is inside for TR

				//vec2
				vec2.x = center.x - ptl.x;
				vec2.y = center.y - ptl.y;
				dot2 = tl.x * vec2.x + tl.y * vec2.y; //if dot2 < 0 then is inside for TR

				if (dot1 > 0 && dot2 < 0) //inside
				{
					proj = nl.x * vec2.x + nl.y * vec2.y;
					if (proj - radius <= 0) //inside
					{
						intDir = IntersectDirection.LEFT;
						return true;
					}
					else
						return false;
				}
				else if (dot1 < 0 && dot2 < 0)
				{
					proj = vec1.x * vec1.x + vec1.y * vec1.y;
					if (proj <= radius * radius) //inside
					{
						intDir = IntersectDirection.BOTTOM_LEFT;
						return true;
					}
					else
						return false;
				}
				else if (dot1 > 0 && dot2 > 0)
				{
					proj = vec2.x * vec2.x + vec2.y * vec2.y;
					if (proj <= radius * radius) //inside
					{
						intDir = IntersectDirection.TOP_LEFT;
						return true;
					}
					else
						return false;
				}
				else
					return false;
			}
			else
			{
				//TOP
				proj = center.y - ptr.y;
				// Plain vertical gap to the top edge; e.g. top at 1, centre y 1.4, radius 0.5
				// gives 0.4 - 0.5 <= 0, a TOP hit.
				if (proj - radius <= 0) //inside
				{
					intDir = IntersectDirection.TOP;
					return true;
				}
				else
					return false;
			}
		}
		else if (center.y < pbr.y)
		{
			//everything below BOTTOM RIGHT
			if (center.x > pbr.x)
			{
				//BOTTOM RIGHT
				//vec1
				vec1.x = center.x - pbr.x;
				// Below the bottom edge the side tests key off the bottom corners' x instead of
				// the top ones, since those are the nearer ends of each side.
				vec1.y = center.y - pbr.y;
				dot1 = tr.x * vec1.x + tr.y * vec1.y; //if dot1 > 0 then is inside for TR

				//vec2
				vec2.x = center.x - ptr.x;
				vec2.y = center.y - ptr.y;
				dot2 = tr.x * vec2.x + tr.y * vec2.y; //if dot2 < 0 then is inside for TR

				if (dot1 > 0 && dot2 < 0) //inside
				{
					proj = nr.x * vec2.x + nr.y * vec2.y;
					if (proj - radius <= 0) //inside
					{
						intDir = IntersectDirection.RIGHT;
						return true;
					}
					else
						return false;
				}
				else if (dot1 < 0 && dot2 < 0)
				{
					proj = vec1.x * vec1.x + vec1.y * vec1.y;
					if (proj <= radius * radius) //inside
					{
						intDir = IntersectDirection.BOTTOM_RIGHT;
						return true;
					}
					else
						return false;
				}
				else if (dot1 > 0 && dot2 > 0)
				{
					proj = vec2.x * vec2.x + vec2.y * vec2.y;
					if (proj <= radius * radius) //inside
					{
						intDir = IntersectDirection.TOP_RIGHT;
						return true;
					}
					else
						return false;
				}
				else
					return false;
			}
			//BOTTOM LEFT
			else if (center.x < pbl.x)
			{
				//BOTTOM LEFT
				//vec1
				vec1.x = center.x - pbl.x;
				vec1.y = center.y - pbl.y;
				dot1 = tl.x * vec1.x + tl.y * vec1.y; //if dot1 > 0 then is inside for TR

				//vec2
				vec2.x = center.x - ptl.x;
				vec2.y = center.y - ptl.y;
				dot2 = tl.x * vec2.x + tl.y * vec2.y; //if dot2 < 0 then is inside for TR

				if (dot1 > 0 && dot2 < 0) //inside
				{
					proj = nl.x * vec2.x + nl.y * vec2.y;
					if (proj - radius <= 0) //inside
					{
						intDir = IntersectDirection.LEFT;
						return true;
					}
					else
						return false;
				}
				else if (dot1 < 0 && dot2 < 0)
				{
					proj = vec1.x * vec1.x + vec1.y * vec1.y;
					if (proj <= radius * radius) //inside
					{
						intDir = IntersectDirection.BOTTOM_LEFT;
						return true;
					}
					else
						return false;
				}
				else if (dot1 > 0 && dot2 > 0)
				{
					proj = vec2.x * vec2.x + vec2.y * vec2.y;
					if (proj <= radius * radius) //inside
					{
						intDir = IntersectDirection.TOP_LEFT;
						return true;
					}
					else
						return false;
				}
				else
					return false;
			}
			else
			{
				//BOTTOM
				proj = pbr.y - center.y;
				// Vertical gap from the bottom edge down to the centre, handled like the TOP case.
				if (proj - radius <= 0) //inside
				{
					intDir = IntersectDirection.BOTTOM;
					return true;
				}
				else
					return false;
			}
		}
		else
		{
			//RIGHT
			vec1.x = center.x - pbr.x;
			// Centre lies within the vertical band; the sign of the offset from pbr along nr tells
			// whether it is outside the right side line.
			vec1.y = center.y - pbr.y;
			dot1 = nr.x * vec1.x + nr.y * vec1.y;


			// Example: right side x=2 from (2,-1) to (2,1), tr (0,1), nr (1,0), centre (2.5,0),
			// radius 1: dot1 1 > 0, dot2 -1 < 0, proj 0.5, so RIGHT.
			if (dot1 > 0)
			{
				dot1 = tr.x * vec1.x + tr.y * vec1.y; //if dot1 > 0 then is inside for TR
				//vec2
				vec2.x = center.x - ptr.x;
				vec2.y = center.y - ptr.y;
				dot2 = tr.x * vec2.x + tr.y * vec2.y; //if dot2 < 0 then is inside for TR
				
				if (dot1 > 0 && dot2 < 0) //inside
				{
					proj = nr.x * vec2.x + nr.y * vec2.y;
					if (proj - radius <= 0) //inside
					{
						intDir = IntersectDirection.RIGHT;
						return true;
					}
					else
						return false;
				}
				else if (dot1 < 0 && dot2 < 0)
				{
					proj = vec1.x * vec1.x + vec1.y * vec1.y;
					if (proj <= radius * radius) //inside
					{
						intDir = IntersectDirection.BOTTOM_RIGHT;
						return true;
					}
					else
						return false;
				}
				else if (dot1 > 0 && dot2 > 0)
				{
					proj = vec2.x * vec2.x + vec2.y * vec2.y;
					if (proj <= radius * radius) //inside
					{
						intDir = IntersectDirection.TOP_RIGHT;
						return true;
					}
					else
						return false;
				}
				else
					return false;
			}
			else //LEFT
			{
				// Not beyond the right side, so the same test is run against the left side line
				// through pbl.
				vec1.x = center.x - pbl.x;
				vec1.y = center.y - pbl.y;
				dot1 = nl.x * vec1.x + nl.y * vec1.y;
				if (dot1 > 0)
				{
					dot1 = tl.x * vec1.x + tl.y * vec1.y; //if dot1 > 0 then is inside for TR
					//vec2
					vec2.x = center.x - ptl.x;
					vec2.y = center.y - ptl.y;
					dot2 = tl.x * vec2.x + tl.y * vec2.y; //if dot2 < 0 then is inside for TR
					
					// A centre in the span but farther than the radius falls through to the final
					// return false below.
					if (dot1 > 0 && dot2 < 0) //inside
					{
						proj = nl.x * vec2.x + nl.y * vec2.y;
						if (proj - radius <= 0) //inside
						{
							intDir = IntersectDirection.LEFT;
							return true;
						}
					}
					else if (dot1 < 0 && dot2 < 0)
					{
						proj = vec1.x * vec1.x + vec1.y * vec1.y;
						if (proj <= radius * radius) //inside
						{
							intDir = IntersectDirection.BOTTOM_LEFT;
							return true;
						}
						else
							return false;
					}
					else if (dot1 > 0 && dot2 > 0)
					{
						proj = vec2.x * vec2.x + vec2.y * vec2.y;
						if (proj <= radius * radius) //inside
						{
							intDir = IntersectDirection.TOP_LEFT;
							return true;
						}
						else
							return false;
					}
					return false;
				}
				else{
					// Between both side lines inside the band, the centre is inside the shape,
					// which counts as a hit with no side chosen.
					intDir = IntersectDirection.INSIDE;
					return true;
				}
			}
		}
	}

	/// <summary>
	/// pt = real point
	/// pb = bezier point
	/// </summary>
	public static bool Intersect (Vector2 ptr, Vector2 pbr, Vector2 ptl, Vector2 pbl, Vector2 nr, Vector2 tr, Vector2 nl, Vector2 tl, Vector2 center, float radius, out IntersectDirection intDir, out Vector3 normal, out float penetration, bool checkInsideTop, bool checkInsideBottom)
	{
		// Out values start at zero so every false return reports a zero normal and no penetration,
		// and the TOP and BOTTOM cases can set only normal.y.
		normal.x = 0;
		normal.y = 0;
		normal.z = 0;
		penetration = 0;

		intDir = IntersectDirection.NONE;

		++vCount;
		
		if (center.y > ptr.y)
		{
			if (center.x > ptr.x)
			{
				//BOTTOM RIGHT
				//vec1
				vec1.x = center.x - pbr.x;
				vec1.y = center.y - pbr.y;
				dot1 = tr.x * vec1.x + tr.y * vec1.y; //if dot1 > 0 then is inside for TR
				
				//vec2
				vec2.x = center.x - ptr.x;
				vec2.y = center.y - ptr.y;
				dot2 = tr.x * vec2.x + tr.y * vec2.y; //if dot2 < 0 then is inside for TR
				
				if (dot1 > 0 && dot2 < 0) //inside
				{
					proj = nr.x * vec2.x + nr.y * vec2.y;
					if (proj - radius <= 0) //inside
					{
						// Depth is how far the circle reaches past the side line; in the RIGHT
						// example, radius 1 minus distance 0.5 gives 0.5 along nr.
						penetration = radius - proj;
						normal = nr;
						intDir = IntersectDirection.RIGHT;
						return true;
					}
					else
						return false;
				}
				else if (dot1 < 0 && dot2 < 0)
				{
					proj = vec1.x * vec1.x + vec1.y * vec1.y;
					if (proj <= radius * radius) //inside
					{
						// At a corner the push direction is from the corner to the centre.
						// Example: corner (2,-1), centre (3,-2), radius 1.5: squared distance 2 <=
						// 2.25, normal about (0.707,-0.707), penetration 1.5 - 1.414, about 0.086.
						normal = vec1.normalized;
						penetration = radius - Mathf.Sqrt (proj);
						intDir = IntersectDirection.BOTTOM_RIGHT;
						return true;
					}
					else
						return false;
				}
				else if (dot1 > 0 && dot2 > 0)
				{
					proj = vec2.x * vec2.x + vec2.y * vec2.y;
					if (proj <= radius * radius) //inside
					{
						normal = vec2.normalized;
						penetration = radius - Mathf.Sqrt (proj);
						intDir = IntersectDirection.TOP_RIGHT;
						return true;
					}
					else
						return false;
				}
				else
					return false;
			}
			else if (center.x < ptl.x)
			{
				//BOTTOM LEFT
				//vec1
				vec1.x = center.x - pbl.x;
				vec1.y = center.y - pbl.y;
				dot1 = tl.x * vec1.x + tl.y * vec1.y; //if dot1 > 0 then is inside for TR
				
				//vec2
				vec2.x = center.x - ptl.x;
				vec2.y = center.y - ptl.y;
				dot2 = tl.x * vec2.x + tl.y * vec2.y; //if dot2 < 0 then is inside for TR
				
				if (dot1 > 0 && dot2 < 0) //inside
				{
					proj = nl.x * vec2.x + nl.y * vec2.y;
					if (proj - radius <= 0) //inside
					{
						penetration = radius - proj;
						normal = nl;
						intDir = IntersectDirection.LEFT;
						return true;
					}
					else
						return false;
				}
				else if (dot1 < 0 && dot2 < 0)
				{
					proj = vec1.x * vec1.x + vec1.y * vec1.y;
					if (proj <= radius * radius) //inside
					{
						normal = vec1.normalized;
						penetration = radius - Mathf.Sqrt (proj);
						intDir = IntersectDirection.BOTTOM_LEFT;
						return true;
					}
					else
						return false;
				}
				else if (dot1 > 0 && dot2 > 0)
				{
					proj = vec2.x * vec2.x + vec2.y * vec2.y;
					if (proj <= radius * radius) //inside
					{
						normal = vec2.normalized;
						penetration = radius - Mathf.Sqrt (proj);
						intDir = IntersectDirection.TOP_LEFT;
						return true;
					}
					else
						return false;
				}
				else
					return false;
			}
			else
			{
				//TOP
				proj = center.y - ptr.y;
				if (proj - radius <= 0) //inside
				{
					penetration = radius - proj;
					// The top edge is horizontal at ptr.y, so its normal is straight up; x and z
					// stay at the zero set above.
					normal.y = 1;
					intDir = IntersectDirection.TOP;
					return true;
				}
				else
					return false;
			}
		}
		else if (center.y < pbr.y)
		{
			//everything below BOTTOM RIGHT
			if (center.x > pbr.x)
			{
				//BOTTOM RIGHT
				//vec1
				vec1.x = center.x - pbr.x;
				vec1.y = center.y - pbr.y;
				dot1 = tr.x * vec1.x + tr.y * vec1.y; //if dot1 > 0 then is inside for TR
				
				//vec2
				vec2.x = center.x - ptr.x;
				vec2.y = center.y - ptr.y;
				dot2 = tr.x * vec2.x + tr.y * vec2.y; //if dot2 < 0 then is inside for TR
				
				if (dot1 > 0 && dot2 < 0) //inside
				{
					proj = nr.x * vec2.x + nr.y * vec2.y;
					if (proj - radius <= 0) //inside
					{
						penetration = radius - proj;
						normal = nr;
						intDir = IntersectDirection.RIGHT;
						return true;
					}
					else
						return false;
				}
				else if (dot1 < 0 && dot2 < 0)
				{
					proj = vec1.x * vec1.x + vec1.y * vec1.y;
					if (proj <= radius * radius) //inside
					{
						normal = vec1.normalized;
						penetration = radius - Mathf.Sqrt (proj);
						intDir = IntersectDirection.BOTTOM_RIGHT;
						return true;
					}
					else
						return false;
				}
				else if (dot1 > 0 && dot2 > 0)
				{
					proj = vec2.x * vec2.x + vec2.y * vec2.y;
					if (proj <= radius * radius) //inside
					{
						normal = vec2.normalized;
						penetration = radius - Mathf.Sqrt (proj);
						intDir = IntersectDirection.TOP_RIGHT;
						return true;
					}
					else
						return false;
				}
				else
					return false;
			}
			//BOTTOM LEFT
			else if (center.x < pbl.x)
			{
				//BOTTOM LEFT
				//vec1
				vec1.x = center.x - pbl.x;
				vec1.y = center.y - pbl.y;
				dot1 = tl.x * vec1.x + tl.y * vec1.y; //if dot1 > 0 then is inside for TR
				
				//vec2
				vec2.x = center.x - ptl.x;
				vec2.y = center.y - ptl.y;
				dot2 = tl.x * vec2.x + tl.y * vec2.y; //if dot2 < 0 then is inside for TR
				
				if (dot1 > 0 && dot2 < 0) //inside
				{
					proj = nl.x * vec2.x + nl.y * vec2.y;
					if (proj - radius <= 0) //inside
					{
						penetration = radius - proj;
						normal = nl;
						intDir = IntersectDirection.LEFT;
						return true;
					}
					else
						return false;
				}
				else if (dot1 < 0 && dot2 < 0)
				{
					proj = vec1.x * vec1.x + vec1.y * vec1.y;
					if (proj <= radius * radius) //inside
					{
						normal = vec1.normalized;
						penetration = radius - Mathf.Sqrt (proj);
						intDir = IntersectDirection.BOTTOM_LEFT;
						return true;
					}
					else
						return false;
				}
				else if (dot1 > 0 && dot2 > 0)
				{
					proj = vec2.x * vec2.x + vec2.y * vec2.y;
					if (proj <= radius * radius) //inside
					{
						normal = vec2.normalized;
						penetration = radius - Mathf.Sqrt (proj);
						intDir = IntersectDirection.TOP_LEFT;
						return true;
					}
					else
						return false;
				}
				else
					return false;
			}
			else
			{
				//BOTTOM
				proj = pbr.y - center.y;
				if (proj - radius <= 0) //inside
				{
					penetration = radius - proj;
					// Bottom edge normal points straight down; depth is radius minus the gap below
					// pbr.y.
					normal.y = -1;
					intDir = IntersectDirection.BOTTOM;
					return true;
				}
				else
					return false;
			}
		}
		else
		{
			//RIGHT
			vec1.x = center.x - pbr.x;
			vec1.y = center.y - pbr.y;
			dot1 = nr.x * vec1.x + nr.y * vec1.y;
			
			
			if (dot1 > 0)
			{
				dot1 = tr.x * vec1.x + tr.y * vec1.y; //if dot1 > 0 then is inside for TR
				//vec2
				vec2.x = center.x - ptr.x;
				vec2.y = center.y - ptr.y;
				dot2 = tr.x * vec2.x + tr.y * vec2.y; //if dot2 < 0 then is inside for TR
				
				if (dot1 > 0 && dot2 < 0) //inside
				{
					proj = nr.x * vec2.x + nr.y * vec2.y;
					if (proj - radius <= 0) //inside
					{
						penetration = radius - proj;
						normal = nr;
						intDir = IntersectDirection.RIGHT;
						return true;
					}
					else
						return false;
				}
				else if (dot1 < 0 && dot2 < 0)
				{
					proj = vec1.x * vec1.x + vec1.y * vec1.y;
					if (proj <= radius * radius) //inside
					{
						normal = vec1.normalized;
						penetration = radius - Mathf.Sqrt (proj);
						intDir = IntersectDirection.BOTTOM_RIGHT;
						return true;
					}
					else
						return false;
				}
				else if (dot1 > 0 && dot2 > 0)
				{
					proj = vec2.x * vec2.x + vec2.y * vec2.y;
					if (proj <= radius * radius) //inside
					{
						normal = vec2.normalized;
						penetration = radius - Mathf.Sqrt (proj);
						intDir = IntersectDirection.TOP_RIGHT;
						return true;
					}
					else
						return false;
				}
				else
					return false;
			}
			else //LEFT
			{
				vec1.x = center.x - pbl.x;
				vec1.y = center.y - pbl.y;
				dot1 = nl.x * vec1.x + nl.y * vec1.y;
				if (dot1 > 0)
				{
					dot1 = tl.x * vec1.x + tl.y * vec1.y; //if dot1 > 0 then is inside for TR
					//vec2
					vec2.x = center.x - ptl.x;
					vec2.y = center.y - ptl.y;
					dot2 = tl.x * vec2.x + tl.y * vec2.y; //if dot2 < 0 then is inside for TR
					
					if (dot1 > 0 && dot2 < 0) //inside
					{
						proj = nl.x * vec2.x + nl.y * vec2.y;
						if (proj - radius <= 0) //inside
						{
							penetration = radius - proj;
							normal = nl;
							intDir = IntersectDirection.LEFT;
							return true;
						}
					}
					else if (dot1 < 0 && dot2 < 0)
					{
						proj = vec1.x * vec1.x + vec1.y * vec1.y;
						if (proj <= radius * radius) //inside
						{
							normal = vec1.normalized;
							penetration = radius - Mathf.Sqrt (proj);
							intDir = IntersectDirection.BOTTOM_LEFT;
							return true;
						}
						else
							return false;
					}
					else if (dot1 > 0 && dot2 > 0)
					{
						proj = vec2.x * vec2.x + vec2.y * vec2.y;
						if (proj <= radius * radius) //inside
						{
							normal = vec2.normalized;
							penetration = radius - Mathf.Sqrt (proj);
							intDir = IntersectDirection.TOP_LEFT;
							return true;
						}
						else
							return false;
					}
					return false;
				}
				else{
					// For a centre inside the shape, each candidate distance from the centre to an
					// edge is measured inward, the strictly smallest wins, and the circle is
					// pushed out through that edge by that distance plus the radius.
					intDir = IntersectDirection.INSIDE;
					if (checkInsideTop && checkInsideBottom)
					{
						// Offset from the centre to pbr projected on nr: the centre's distance
						// inside the right side line, positive when inside.
						vec1.x = pbr.x - center.x;
						vec1.y = pbr.y - center.y;
						dot1 = nr.x * vec1.x + nr.y * vec1.y;
						vec2.x = pbl.x - center.x;
						vec2.y = pbl.y - center.y;
						dot2 = nl.x * vec2.x + nl.y * vec2.y;
						// Distances from the centre up to the top edge and down to the bottom
						// edge.
						dot3 = ptr.y - center.y;
						dot4 = center.y - pbr.y;
						// Comparisons are strict, so when two distances tie for smallest no branch
						// runs and the result stays INSIDE with a zero normal and zero
						// penetration.
						if (dot1 < dot2 && dot1 < dot3 && dot1 < dot4)
						{
							normal = nr;
							// Example: box x -2..2, y -1..1, centre (1.5,0.2), radius 0.5:
							// distances 0.5, 3.5, 0.8, 1.2, so RIGHT with penetration 1.0.
							penetration = dot1 + radius;
							intDir = IntersectDirection.RIGHT;
						}
						else if (dot2 < dot1 && dot2 < dot3 && dot2 < dot4)
						{
							normal = nl;
							penetration = dot2 + radius;
							intDir = IntersectDirection.LEFT;
						}
						else if (dot3 < dot1 && dot3 < dot2 && dot3 < dot4)
						{
							normal.y = 1;
							penetration = dot3 + radius;
							intDir = IntersectDirection.TOP;
						}
						else if (dot4 < dot1 && dot4 < dot2 && dot4 < dot3)
						{
							normal.y = -1;
							penetration = dot4 + radius;
							intDir = IntersectDirection.BOTTOM;
						}
					}
					else if (checkInsideTop && !checkInsideBottom)
					{
						vec1.x = pbr.x - center.x;
						vec1.y = pbr.y - center.y;
						dot1 = nr.x * vec1.x + nr.y * vec1.y;
						vec2.x = pbl.x - center.x;
						vec2.y = pbl.y - center.y;
						dot2 = nl.x * vec2.x + nl.y * vec2.y;
						dot3 = ptr.y - center.y;
						if (dot1 < dot2 && dot1 < dot3)
						{
							normal = nr;
							penetration = dot1 + radius;
							intDir = IntersectDirection.RIGHT;
						}
						else if (dot2 < dot1 && dot2 < dot3)
						{
							normal = nl;
							penetration = dot2 + radius;
							intDir = IntersectDirection.LEFT;
						}
						else if (dot3 < dot1 && dot3 < dot2)
						{
							normal.y = 1;
							penetration = dot3 + radius;
							intDir = IntersectDirection.TOP;
						}
					}
					else if (!checkInsideTop && checkInsideBottom)
					{
						// Top edge is left out, so the push can only go right, left or down.
						vec1.x = pbr.x - center.x;
						vec1.y = pbr.y - center.y;
						dot1 = nr.x * vec1.x + nr.y * vec1.y;
						vec2.x = pbl.x - center.x;
						vec2.y = pbl.y - center.y;
						dot2 = nl.x * vec2.x + nl.y * vec2.y;
						dot4 = center.y - pbr.y;
						if (dot1 < dot2 && dot1 < dot4)
						{
							normal = nr;
							penetration = dot1 + radius;
							intDir = IntersectDirection.RIGHT;
						}
						else if (dot2 < dot1 && dot2 < dot4)
						{
							normal = nl;
							penetration = dot2 + radius;
							intDir = IntersectDirection.LEFT;
						}
						else if (dot4 < dot1 && dot4 < dot2)
						{
							normal.y = -1;
							penetration = dot4 + radius;
							intDir = IntersectDirection.BOTTOM;
						}
					}
					else //only left and right
					{
						// Neither flag set: only the two side lines compete, and equal distances
						// leave the zeroed outputs.
						vec1.x = pbr.x - center.x;
						vec1.y = pbr.y - center.y;
						dot1 = nr.x * vec1.x + nr.y * vec1.y;
						vec2.x = pbl.x - center.x;
						vec2.y = pbl.y - center.y;
						dot2 = nl.x * vec2.x + nl.y * vec2.y;
						// Centred exactly between both sides gives equal distances, so neither
						// branch runs.
						if (dot1 < dot2)
						{
							normal = nr;
							penetration = dot1 + radius;
							intDir = IntersectDirection.RIGHT;
						}
						else if (dot2 < dot1)
						{
							normal = nl;
							penetration = dot2 + radius;
							intDir = IntersectDirection.LEFT;
						}
					}
					// Every centre reaching this branch reports a hit, even when no push direction
					// was chosen.
					return true;
				}
			}
		}
	}
	
	public static bool Intersect(Vector3 center, float radius, AABB bb)
	{
		
		// Box bounds from its centre and half sizes; only x and y of the box and of the circle
		// centre are used.
		minX = bb.center.x - bb.halfSizeX;
		maxX = bb.center.x + bb.halfSizeX;
		minY = bb.center.y - bb.halfSizeY;
		maxY = bb.center.y + bb.halfSizeY;
		
		// Space around the box splits into nine regions: the three below, the three above, then
		// left, right and inside within the box's height.
		if (center.y < minY) // check bottom border
		{   // If min x > center.x
			if (center.x < minX){ // Check if is intersecting this point
				vec1.x = center.x - minX; vec1.y = center.y - minY; // Vector from this corner to the circle center
				// Corner regions compare squared distance to the corner; vec1.z is never written,
				// so it adds nothing. Comparisons here are strict, so a circle just touching the
				// box returns false.
				if (vec1.sqrMagnitude < radius*radius)
				{ 
					return true;
				} 
				
			} else if (center.x > maxX) { 
				vec1.x = center.x - maxX; vec1.y = center.y - minY; 
				if (vec1.sqrMagnitude < radius*radius)
				{ 
					return true;
				}
			} else {
				// Directly below the box only the vertical gap matters; e.g. minY 0, centre y
				// -0.3, radius 0.5 hits.
				if (minY - center.y < radius)
					return true;
			}
		} else if (center.y > maxY) { // if min Y > center.centerY
			// TOP RIGHT LEFT
			if (center.x < minX){ 
				vec1.x = center.x - minX; vec1.y = center.y - maxY; 
				if (vec1.sqrMagnitude < radius*radius)
				{ 
					return true;
				}
			} else if (center.x > maxX) { 
				vec1.x = center.x - maxX; vec1.y = center.y - maxY; 
				if (vec1.sqrMagnitude < radius*radius)
				{ 
					return true;
				}
			} else {
				if (center.y - maxY < radius)
					return true;
			}
		} else { // if the square is BETWEEN BOTTON AND TOP
			
			
			if (center.x < minX) { // left
				
				if (minX - center.x < radius){
					return true;
					
				}
				
				
			} else if (center.x > maxX) { // right
				
				if (center.x - maxX < radius){
					return true;
					
				}
				
			} else { // if is inside the box
				// A centre inside the box hits regardless of radius.
				return true;
				
			}
		}
		// Reached by every region whose distance test failed.
		return false;
	}
	
	public static void DrawGizmoAABB(AABB aabb, Color color)
	{
		
		// Gizmos lines only show when drawn from a gizmo callback such as OnDrawGizmos; the colour
		// set here stays for later Gizmos calls.
		Gizmos.color = color;
		// Draws right, bottom, left, then top edges at z 0, going round from the top-right corner.
		Gizmos.DrawLine (new Vector3(aabb.center.x + aabb.halfSizeX, aabb.center.y + aabb.halfSizeY, 0), new Vector3(aabb.center.x + aabb.halfSizeX, aabb.center.y - aabb.halfSizeY,0));
		Gizmos.DrawLine (new Vector3(aabb.center.x + aabb.halfSizeX, aabb.center.y - aabb.halfSizeY,0), new Vector3(aabb.center.x - aabb.halfSizeX, aabb.center.y - aabb.halfSizeY,0));
		Gizmos.DrawLine (new Vector3(aabb.center.x - aabb.halfSizeX, aabb.center.y - aabb.halfSizeY,0), new Vector3(aabb.center.x - aabb.halfSizeX, aabb.center.y + aabb.halfSizeY,0));
		Gizmos.DrawLine (new Vector3(aabb.center.x - aabb.halfSizeX, aabb.center.y + aabb.halfSizeY,0), new Vector3(aabb.center.x + aabb.halfSizeX, aabb.center.y + aabb.halfSizeY,0));
	}
}
