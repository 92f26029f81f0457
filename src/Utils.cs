/*
 * Static helpers for gizmo drawing, type reflection dumps, time formatting, aspect lookup and
 * circle intersection. The circle drawers share the static scratch vectors from and to and the
 * counter i, so one call must finish before another starts.
 */
using UnityEngine;
using System;
using System.Reflection;

public static class Utils
{
	static int i;
	static float aspect;
	
	static int divs = 30;
	static float angle = Mathf.PI*2/divs;
	static Vector3 from = new Vector3();
	static Vector3 to = new Vector3();
	
	public static float TargetResolution_Width = 640.0f;
	public static float TargetResolution_Height = 960.0f;


	
	/// <summary>
	/// Every branch sets 1.0, so the result is always 1 whatever the screen height.
	/// </summary>
	public static float GetAspect()
	{
		if(Application.isEditor)
		{
			if(Screen.height == TargetResolution_Height)
			{
				aspect = 1.0f;
			}
			else
			{
				aspect = 1.0f;
			}
		}
		else
		{
			aspect = 1.0f;
		}
		
		return aspect;
	}
	
	public static void DrawFloorCircleGizmo(Vector3 position, float radius, Color color)
	{
        // The scratch vectors are shared with the XY helpers: the unused axis is cleared first.
        from.y = to.y = 0;
        // The loop joins consecutive points with divs - 1 segments on a 30-step ring in the XZ
        // plane, and the line after the loop closes the ring from angle 0 to the last point.
        // Debug.DrawLine lines show in the scene view only for the frame in which they are drawn.
        for (i = 0; i < divs-1; i++)
        {
            from.x = Mathf.Cos(angle * i) * radius;
            from.z = Mathf.Sin(angle * i) * radius;
            to.x = Mathf.Cos(angle * (i+1)) * radius;
            to.z = Mathf.Sin(angle * (i+1)) * radius;
           Debug.DrawLine(position + from, position + to, color);
        }
        from.x = Mathf.Cos(0) * radius;
        from.z = Mathf.Sin(0) * radius;
        Debug.DrawLine(position + from, position + to, color);
	}
	
	public static void DrawXYCircleGizmo(Vector3 position, float radius, Color color)
	{
        from.z = to.z = 0;
        // Gizmos drawing only shows when called from OnDrawGizmos or OnDrawGizmosSelected, as
        // BlockingLocator does.
        Gizmos.color = color;
        for (i = 0; i < divs-1; i++)
        {
            from.x = Mathf.Cos(angle * i) * radius;
            from.y = Mathf.Sin(angle * i) * radius;
            to.x = Mathf.Cos(angle * (i+1)) * radius;
            to.y = Mathf.Sin(angle * (i+1)) * radius;
            Gizmos.DrawLine(position + from, position + to);
        }
        from.x = Mathf.Cos(0) * radius;
        from.y = Mathf.Sin(0) * radius;
        Gizmos.DrawLine(position + from, position + to);
	}
	
	public static void DrawXYCircleGizmo(Vector3 position, float radius, int divisions, Color color)
	{
		// The local angle shadows the static one, so this overload spaces points evenly for its
		// own divisions count. It also draws spokes from the centre to each point.
		float angle = Mathf.PI*2/divisions; 
        from.z = to.z = 0;
        Gizmos.color = color;
        for (i = 0; i < divisions-1; i++)
        {
            from.x = Mathf.Cos(angle * i) * radius;
            from.y = Mathf.Sin(angle * i) * radius;
            to.x = Mathf.Cos(angle * (i+1)) * radius;
            to.y = Mathf.Sin(angle * (i+1)) * radius;
            Gizmos.DrawLine(position + from, position + to);
			Gizmos.DrawLine(position, position + from);
        }
        from.x = Mathf.Cos(0) * radius;
        from.y = Mathf.Sin(0) * radius;
        Gizmos.DrawLine(position + from, position + to);
		Gizmos.DrawLine(position, position + to);
	}
	
	static float areaAngle = 0;
	static Vector3 sideVector = new Vector3();
	static Vector3 auxSideVector = new Vector3();
	static int areaDivs = 10;
	/// <summary>
	/// Draws a fan in the XZ plane. Forward is turned by minus half the angle for the first edge,
	/// then areaDivs arcs of angle/10 each sweep to the other edge. With an angle of 90, the edges
	/// sit at -45 and +45 degrees and each arc spans 9. The y of forward is ignored, and its length
	/// scales the radius.
	/// </summary>
	public static void DrawCircleAreaGizmo(Vector3 forward, Vector3 position, float radius, float angle, Color color)
	{
		// divido en dos .-.
		areaAngle = angle/2;
		
		// forward
		sideVector.x = forward.x;
		sideVector.z = forward.z;
		
		//rota
		Quaternion rotation = Quaternion.AngleAxis(-areaAngle, Vector3.up);
		sideVector = rotation * sideVector;
		
		Debug.DrawLine(position, position + sideVector * radius, color);
		
		areaAngle = angle/areaDivs;
		for(i=0; i<areaDivs; i++)
		{
			auxSideVector.x = sideVector.x;
			auxSideVector.z = sideVector.z;
			
			//rota
			rotation = Quaternion.AngleAxis(areaAngle, Vector3.up);
			auxSideVector = rotation * auxSideVector;
			
			Debug.DrawLine(position + sideVector * radius, position + auxSideVector * radius, color);
			
			sideVector.x = auxSideVector.x;
			sideVector.z = auxSideVector.z;
		}
		
		Debug.DrawLine(position, position + sideVector * radius, color);
	}
	
	
	public static void PrintTypeInfo(string typeName)
	{
		// First obtain the Type object.
		Type t = Type.GetType(typeName);
		Debug.Log("Listing all the members (public and non public) of the {0} type "+t);
		 
		//Even though we don't have an actual object, static members can be called.
		FieldInfo[] fieldInfo = t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
		Debug.Log("// Static Fields");
		PrintMembers(fieldInfo);
		 
		//Retrieving properties
		PropertyInfo[] prop = t.GetProperties(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
		Debug.Log("// Static Properties");
		PrintMembers(prop);
		 
		//Retrieving events ...     
		EventInfo[] events = t.GetEvents(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
		Debug.Log("// Static Events");
		PrintMembers(events);
		 
		//Retrieving methods
		MethodInfo[] methods = t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
		Debug.Log("// Static Methods");
		PrintMembers(methods);
		 
		//Next, retrieve the instance members.
		//Retrieving constructors
		ConstructorInfo[] ctors = t.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		Debug.Log("// Constructors");
		PrintMembers(ctors);
		 
		//Retrieve the instance field info from the Type object.
		fieldInfo = t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		Debug.Log("// Instance Fields");
		PrintMembers(fieldInfo);
		 
		//Retrieving instance properties ...
		prop = t.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic);
		Debug.Log("// Instance Properties");
		PrintMembers(prop);
		 
		//Retrieving instance events
		events = t.GetEvents(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		Debug.Log("// Instance Events");
		PrintMembers(events);
		 
		//Retrieving instance methods ...
		methods = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		Debug.Log("// Instance Methods");
		PrintMembers(methods);
		 
		Debug.Log("\r\nTHE END.");
	}
	 
	public static void PrintMembers(MemberInfo[] ms)
	{
		// Each member is logged as its own entry, followed by an empty line.
		foreach (MemberInfo mi in ms)
			Debug.Log("{0}{1}     "+mi);
		
		Debug.Log(String.Empty);
	}
	
	public static string getFormattedTime(double time)
	{
		string formattedTime = string.Empty;
		
		// Whole hours and then whole minutes are taken off in turn, and the seconds are truncated:
		// 3725.9 gives 1 h, 2 min and 5 s, formatted as 01:02:05. Hours are left out when zero, so
		// 65 gives 01:05. Hours above 9 are written without padding, so 43200 gives 12:00:00.
		int hs = (int)(time / 3600);
		time -= hs*3600;
		int min = (int)(time / 60);
		time -= min*60;
		int seg = (int)time;

		//2:02
		if(hs > 9)
		{
			formattedTime += hs + ":";
		}
		else
		{
			if(hs > 0)
			{
				formattedTime += string.Format("0{0}:", hs);
			}
		}
		
		if(min > 9)
		{
			formattedTime += min+":";
		}
		else
		{
			formattedTime += string.Format("0{0}:", min);			
		}
		
		if(seg > 9)
		{
			formattedTime += seg;
		}
		else
		{
			formattedTime += string.Format("0{0}", seg);			
		}
		
		return formattedTime;
	}
	
	/// <summary>
	/// Intersects two circles; returns false when the centres are too far apart, one circle lies
	/// inside the other or both share their centre, leaving all outputs at -1.
	/// </summary>
	public static bool CircleIntersection(float x0, float y0, float r0,
		float x1, float y1, float r1,
		out float xi1, out float yi1,
		out float xi2, out float yi2)
	{
		/* dx and dy are the horizontal and vertical distances between
	 * the circle centers.
	 */
		xi1 = yi1 = xi2 = yi2 = -1;

		float a, numerator;

		float dx = x1 - x0;
		float dy = y1 - y0;

		float d = Mathf.Sqrt(dx * dx + dy * dy);

		if(d > (r0 + r1)) {
			/* No solution. circles do not intersect. */
            return false;
		}

		// Concentric circles (d = 0) have no single pair of points, and would divide by zero below.
		if(d < Mathf.Abs(r0 - r1) || d == 0) {
			/* No solution. one circle is contained in the other */
            return false;
		}

		// a is the distance from the first centre along the centre line to the chord, h is half
		// the chord length, and (x2, y2) is the chord's midpoint; the two points sit h either side
		// of it along the perpendicular. For (0,0) r 5 and (8,0) r 5: d is 8, a is 4 and h is 3,
		// giving (4,3) and (4,-3). Tangent circles give h 0 and two equal points.
		numerator = r0*r0 - r1*r1 + d*d;
		a = numerator / (2*d);

		float h, rx, ry;

		float x2 = (x0 + dx * (a/d));
		float y2 = (y0 + dy * (a/d));

		h = Mathf.Sqrt((r0*r0) - (a * a));
		rx = -dy * (h/d);
		ry   = dx * (h/d);

		xi1 = x2 + rx;
		xi2 = x2 - rx;
		yi1 = y2 + ry;
		yi2 = y2 - ry;
		
		return true;
	}
}
