using UnityEngine;
using System;
using System.Linq;

public static class Utils
{
#region  time
	public static long SystemGetTimeStampTicks()
	{
		// Local time, so differences taken across clock or daylight-saving changes jump.
		return DateTime.Now.Ticks; // 1 ticks = 100 nanoseconds
	}

	public static long SystemGetTimeTicksForOneDay()
	{
		return TimeSpan.TicksPerDay;
	}

	public static int SystemGetTimeSecondsForOneDay()
	{
		// 864,000,000,000 ticks / 10,000,000 per second = 86,400.
		return (int)(TimeSpan.TicksPerDay / TimeSpan.TicksPerSecond);
	}

	public static float SystemGetTimeHoursFromTicks(long ticks)
	{
		// Divides in double before narrowing. Example: 54,000,000,000 ticks gives 1.5 hours.
		return (float)((double)ticks / TimeSpan.TicksPerHour);
	}

	public static float SystemGetTimeTicksToSeconds(long ticks)
	{
		// Example: 15,000,000 ticks gives 1.5 seconds.
		return (float)((double)ticks / TimeSpan.TicksPerSecond);
	}
#endregion

#region area
	public static Vector2 WorldPosToUIPos(Vector3 worldPos)
	{
		Vector3 screenPos = Camera.main.WorldToScreenPoint(worldPos);
		// Screen y grows upward but GUI y grows downward. Example: at height 1080, screen y 100
		// becomes 980.
		return new Vector2(screenPos.x, Screen.height - screenPos.y);
	}

	public static Vector3 ScreenPosToWorldPos(Vector2 screenPos)
	{
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		// raycast based world coordinates
		Plane plane = new Plane(Vector3.back, Vector3.zero);
		float distance = 0;
		// Projects onto the z = 0 plane. A ray parallel to it or pointing away returns
		// Vector3.zero, which looks the same as a real hit at the origin.
		if(plane.Raycast(ray, out distance))
			return ray.GetPoint(distance);
		return Vector3.zero;
	}
	
	public static bool IsPointInLineBox(Vector2 point, Vector2 lineStart, Vector2 lineEnd)
	{
		// The 0.01 margin keeps horizontal or vertical segments, whose box has zero width, from
		// rejecting points that rounding moved slightly off.
		float minX = Mathf.Min(lineStart.x, lineEnd.x) - 0.01f;
		float maxX = Mathf.Max(lineStart.x, lineEnd.x) + 0.01f;
		float minY = Mathf.Min(lineStart.y, lineEnd.y) - 0.01f;
		float maxY = Mathf.Max(lineStart.y, lineEnd.y) + 0.01f;
		return (point.x >= minX && point.x <= maxX) && (point.y >= minY && point.y <= maxY);
	}

	public static bool DoLinesIntersect(Vector2 line1Start, Vector2 line1End, Vector2 line2Start, Vector2 line2End, out Vector2 intersection)
	{
		// Each segment becomes the infinite line A x + B y = C.
		float A1 = line1End.y - line1Start.y;
		float B1 = line1Start.x - line1End.x;
		float C1 = A1 * line1Start.x + B1 * line1Start.y;
		
		float A2 = line2End.y - line2Start.y;
		float B2 = line2Start.x - line2End.x;
		float C2 = A2 * line2Start.x + B2 * line2Start.y;
		
		// Zero means parallel or collinear lines, so overlapping collinear segments also return
		// false.
		float det = A1 * B2 - A2 * B1;
		if(det == 0)
		{
			// 直线平行
			intersection = Vector2.zero;
			return false;
		}
		else
		{
			// 求交点
			Vector2 pos;
			// Example: (0,0)-(2,2) and (0,2)-(2,0) give det -8 and point (1,1).
			pos.x = (B2 * C1 - B1 * C2) / det;
			pos.y = (A1 * C2 - A2 * C1) / det;
			// The solved point lies on both infinite lines. It only counts if it also falls within
			// both segments' boxes.
			if(IsPointInLineBox(pos, line1Start, line1End) && IsPointInLineBox(pos, line2Start, line2End))
			{
				intersection = pos; 
				return true;
			}
			else
			{
				intersection = Vector2.zero; 
				return false;
			}
		}
	}

	/// <summary>
	/// Ignores z and skips the square root. Compare the result against range squared.
	/// </summary>
	public static float GetXYDistSquared(Vector3 v1, Vector3 v2)
	{
		Vector2 v = new Vector2(v2.x - v1.x, v2.y - v1.y);
		return v.sqrMagnitude;
	}
#endregion

#region game
	/// <summary>
	/// Order of precedence: Health takes damage; otherwise an ObjectController is killed outright
	/// whatever the damage. Otherwise the object is destroyed, unless it has a DeathSequence, in
	/// which case nothing happens.
	/// </summary>
	public static void ApplyDamageToTarget( GameObject target, float damage )
	{
		if( target )
		{
			Health targetHealth = target.GetComponent<Health>();

			if( targetHealth )
			{
				targetHealth.ChangeHealth( -damage );
			}
			else
			{
				ObjectController oController = target.GetComponent<ObjectController>();
				if( oController != null )
				{
					// Kill the unit using special case aftermath!
					oController.Kill();
				}
				else
				{
					if( target.GetComponent<DeathSequence>() == null )
					{
						// Destroy the unit immediately
						GameObject.Destroy( target );
					}
				}
			}
		}
	}


	//
	// Apply damage to all objects inside an area
	//
	public static void ApplyDamageToTargetsInArea( Vector3 pos, float range, float damage, int layerMask, bool applyForce = true )
	{
		// A bit more for the rigidbody
		float forceRange = range * GlobalDefines.PHYSICS_EXPLOSION_RANGE_MULTI;

		Collider[] results;

		// Find all the objects within range that we want to apply damage to
		results = Physics.OverlapSphere( pos, range, layerMask );

		// One entry per collider, so an object with several colliders in range is damaged once per
		// collider.
		foreach( Collider col in results )
		{
			ApplyDamageToTarget( col.gameObject, damage );
		}

		// Also make sure to apply explosion force to everything
		if( applyForce )
		{
			// Do a wider search for rigidbodies to knock around
			results = Physics.OverlapSphere( pos, forceRange, layerMask );

			Rigidbody rb;

			// Uses the same layer mask at twice the damage radius. A body with several colliders
			// gets several impulses.
			foreach( Collider col in results )
			{
				rb = col.GetComponent<Rigidbody>();
				
				if( rb )
				{
					// Make it fly (force is magic number for now...)
					rb.AddExplosionForce( GlobalDefines.PHYSICS_EXPLOSION_FORCE, pos, forceRange, 0f, ForceMode.Impulse );
				}
			}
		}
	}


	//
	// Apply EMP to a single target
	//
	public static void ApplyEMPToTarget( GameObject target, float empTime )
	{
		if( target )
		{
			ObjectController oController = target.GetComponent<ObjectController>();
			
			if( oController != null )
			{
				oController.EMP( empTime );
			}
		}
	}


	//
	// Apply EMP to objects inside an area
	//
	public static void ApplyEMPToTargetsInArea( Vector3 pos, float range, float empTime, int layerMask )
	{
		Collider[] results;
		results = Physics.OverlapSphere( pos, range, layerMask );
		
		foreach( Collider col in results )
		{
			ApplyEMPToTarget( col.gameObject, empTime );
		}
	}


	//
	// Apply EMP physics force to objects inside an area
	//
	public static void ApplyEMPPhysicsForceToTargetsInArea( Vector3 pos, float range, float force, int layerMask )
	{
		Collider[] results;
		results = Physics.OverlapSphere( pos, range, layerMask );

		Rigidbody rb = null;
		
		foreach( Collider col in results )
		{
			rb = col.GetComponent<Rigidbody>();
			if( rb )
			{
				// Uses the default force mode, unlike the impulse used for damage blasts.
				rb.AddExplosionForce( force, pos, range );
			}
		}
	}


	//
	// Iterate through an array of multicomponents to get one with a GroupID match
	//
	public static MultiComponent GetMultiComponentWithGroupID( MultiComponent[] components, int groupID )
	{
		foreach( MultiComponent comp in components )
		{
			// Returns the first match, or null when none match or the array is empty.
			if( comp.m_GroupID == groupID )
			{
				return comp;
			}
		}

		return null;
	}


	//
	// Set a multicomponent enabled to a single state
	//
	public static void MultiComponentSetEnabled( MultiComponent[] components, bool bEnabled )
	{
		foreach( MultiComponent comp in components )
		{
			if( comp != null )
			{
				comp.enabled = bEnabled;
			}
		}
	}


	//
	// Handle visibility of a game object (work around bug where some particle systems refused to turn off)
	//
	public static void FXObjectSetActive( GameObject obj, bool bActive )
	{
		if( obj )
		{
			ParticleSystem ps = obj.GetComponent<ParticleSystem>();

			if( ps )
			{
				// If it's a particle system, toggle the emission module rather than the gameobject active state
				var em = ps.emission;
				// The object stays active and particles already emitted finish their lifetime.
				em.enabled = bActive;
			}
			else
			{
				obj.SetActive( bActive );
			}
		}
	}

#endregion


#region ui
	static Texture2D	_staticRectTexture = null;
	static GUIStyle		_staticRectStyle;


	//
	// Draw a block of color as UI
	//
	public static void UIDrawBox( Rect rect, Color color )
	{
		// Create the texture and style if needed
		if( _staticRectTexture == null )
		{
			// One shared 1x1 white texture, tinted by GUI.color. Unity's null check also catches a
			// destroyed texture, so it is rebuilt after that.
			_staticRectTexture = new Texture2D( 1, 1 );
			_staticRectTexture.SetPixel( 0, 0, Color.white );
			_staticRectTexture.Apply();
		}
		if( _staticRectStyle == null )
		{
			_staticRectStyle = new GUIStyle();
			_staticRectStyle.normal.background = _staticRectTexture;
		}

		// Send it to the GUI and let Unity draw it
		GUI.color = color;
		// GUI.color stays set to this colour afterwards, so later GUI calls inherit it. This must
		// run inside OnGUI.
		GUI.Box( rect, GUIContent.none, _staticRectStyle );
	}


	//
	// Draw an indicator bar
	//
	public static void UIDrawBar( Vector2 pos, Vector2 size, Color bgColor, Color fgColor, float fillCoef )
	{
		// Clamp
		if( fillCoef < 0.0f ) fillCoef = 0.0f;
		if( fillCoef > 1.0f ) fillCoef = 1.0f;

		// Draw the foreground bar up to the fill coefficient
		if( fillCoef > 0.0f )
		{
			// pos is the bar's centre. Example: pos (100,50), size (200,20) and fill 0.25 give a
			// fill from x 0 width 50, and background from x 50 width 150.
			Rect fillRect = new Rect( pos.x - (size.x / 2.0f), pos.y - (size.y / 2.0f), size.x * fillCoef, size.y );
			UIDrawBox( fillRect, fgColor );
		}

		if( fillCoef < 1.0f )
		{
			// Draw the background bar for the part that's left over
			Rect bgRect = new Rect( pos.x - (size.x / 2.0f) + (size.x * fillCoef), pos.y - (size.y / 2.0f), size.x * (1.0f - fillCoef), size.y );
			UIDrawBox( bgRect, bgColor );
		}
	}


	//
	// Draw an overlay across the full screen
	//
	public static void UIDrawFullScreenOverlay( Color color )
	{
		Rect rect = new Rect( 0, 0, Screen.width, Screen.height );
		UIDrawBox( rect, color );
	}


	//
	// Set text on a control
	//
	public static void UISetTextControl( Transform rootTrans, string name, string text )
	{
		// Find matches a direct child name or a slash-separated path, not deeper descendants by
		// bare name.
		Transform childTrans = rootTrans.Find( name );

		if( childTrans )
		{
			UnityEngine.UI.Text textComp = childTrans.GetComponent<UnityEngine.UI.Text>();

			if( textComp )
			{
				textComp.text = text;
				return;
			}
		}

		Debug.Log( "UISetTextControl failed setting " + name );
	}

#endregion


#region profiling

	//
	// Begin/end deep profiling sample
	//
	public static void ProfilerStartSample( string name )
	{
		if( GlobalDefines.DEBUG_DEEP_PROFILING )
		{
		}
	}

	public static void ProfilerEndSample()
	{
		if( GlobalDefines.DEBUG_DEEP_PROFILING )
		{
		}
	}

#endregion
}
