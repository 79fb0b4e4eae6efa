using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Attaching this script to a UI widget will make its position anchored to the specified Camera's world space edges.
/// </summary>

[ExecuteInEditMode]
public class UIAnchor : MonoBehaviour
{
	/// <summary>
	/// A null uiCamera is taken from the parent's camera, so an anchor with neither a set camera
	/// nor a parent fails here.
	/// </summary>
	public Camera  uiCamera;
	public bool    isChangeScreenMode;
	
	/// <summary>
	/// This starts as None, so the first Update always applies the chosen position.
	/// </summary>
	private Position m_appliedPosition = Position.None;
	
	/// <summary>
	/// Anchor position.
	/// </summary>
	public Position position = Position.Left;

	public enum Position
	{
		TopLeft,
		Top,
		TopRight,
		
		Left,
		Center,
		Right,
		
		BottomLeft,
		Bottom,
		BottomRight,

		None
	}
	
	/// <summary>
	/// world space anchor positions for the nine possible Positions
	/// </summary>
	public static Vector3[] anchors = new Vector3[9];

	/// <summary>
	/// world space dimensions of the screen
	/// </summary>
	private static float width = 0.0f;
	private static float height = 0.0f;
	
	static List<UIAnchor> uiAnchors = new List<UIAnchor> ();


	/// <summary>
	/// set up the anchorNode object
	/// </summary>
	void Awake ()
	{
		uiAnchors.Add (this);
		
		if(uiCamera == null) uiCamera = (transform.parent).camera;
	}

	/// <summary>
	/// destroy method.
	/// </summary>
	void OnDestroy ()
	{
		uiAnchors.Remove (this);
	}

	/// <summary>
	/// per-update method.
	/// </summary>
	void Update()
	{
	 	resetAnchor();
		if (m_appliedPosition != position) rePosition ();
	}
	
	/// <summary>
	/// reset the 9 points for anchor
	/// </summary>
	public void resetAnchor()
	{
		float w = Screen.width;
        float h = Screen.height;
		
		// Width and height are static, so the first anchor to see a new screen size recomputes the
		// nine points for everyone and moves every anchor.
		if (width != w || height != h)
		{
			width = w;
			height = h;
			float centerX = width * 0.5f;
			float centerY = height * 0.5f;
			// These are x, y pairs in screen pixels with the origin at the bottom left, in
			// Position order: TopLeft (index 0) is (0, h) and BottomRight (index 8) is (w, 0).
			float[] screenAnchors = new float[]
			{
				0.0f,	h,		centerX,	h,		w,	h,
				0.0f,	centerY,centerX,	centerY,w,	centerY,
				0.0f,	0.0f,	centerX,	0.0f,	w,	0.0f
			};
			for (int idx = 0; idx < 9; idx++)
			{
				Ray ray = uiCamera.ScreenPointToRay (new Vector3 (screenAnchors [idx * 2], screenAnchors [idx * 2 + 1]));
				// This point lies one unit along the camera's ray and is then flattened to z = 0.
				Vector3 world = ray.origin + ray.direction;
				world.z = 0.0f;
				anchors [idx] = world;
			}
			foreach(UIAnchor anchor in uiAnchors)
			{
				anchor.rePosition();
			}
		}
	}

	/// <summary>
	/// Re-position the anchor node.
	/// </summary>
	public void rePosition()
	{
		if (position != Position.None) (transform).localPosition = anchors [(int)position];
		m_appliedPosition = position;
	}
}
