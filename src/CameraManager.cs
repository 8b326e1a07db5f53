/*
 * Treats the camera's field of view as a zoom level that eases toward its target each frame, and
 * keeps GlobalVariables.fScrollFactor in step with that zoom. It also places the camera above the
 * middle of a map and replaces any earlier registered instance in Start.
 */
using UnityEngine;

public class CameraManager : Persistant
{
	private float m_fCurrentZoom;
	public bool NeedUpdate { get; set; }
	public int MaxZoom { get; set; }
	public int MinZoom { get; set; }
	public int StartZoom { get; set; }
	public float CurrentZoom
	{
		get { return m_fCurrentZoom; }
		set
		{
			// Mathf.Clamp takes MaxZoom as the lower bound and MinZoom as the upper one. With
			// MinZoom 60, MaxZoom 20 and zoom 40, the half-range is integer -20, so
			// (40-60)/-20*700 = 700 and the factor is 800-700 = 100; at zoom 60 the factor is 700.
			m_fCurrentZoom = Mathf.Clamp(value, MaxZoom, MinZoom);
			GlobalVariables.fScrollFactor
				= 800 - Mathf.Clamp((((CurrentZoom - MinZoom) / ((MaxZoom - MinZoom) / 2)) * 700), 100, 700);
			NeedUpdate = true;
		}
	}
	public void Start()
	{
		if (GlobalVariables.cameraManager != null) Destroy(GlobalVariables.cameraManager.gameObject);
		GlobalVariables.cameraManager = this;
		MinZoom = GlobalVariables.iMinZoom;
		MaxZoom = GlobalVariables.iMaxZoom;
		// Starts at MinZoom; the chained assignment also sets NeedUpdate through the CurrentZoom
		// setter.
		camera.fieldOfView = CurrentZoom = StartZoom = MinZoom;
	}

	/// <summary>
	/// Update the camera's zoom.
	/// </summary>
	public void Update()
	{
		if (NeedUpdate)
		{
			float l_fNextZoom = CurrentZoom;
			// Closes a fraction of the remaining gap each frame, so the approach slows near the
			// target until Approximately ends it.
			camera.fieldOfView = Mathf.Lerp(camera.fieldOfView, l_fNextZoom, Time.deltaTime * 3);
			if (Mathf.Approximately(camera.fieldOfView, l_fNextZoom))
			{
				NeedUpdate = false;
			}
		}
	}

	public void resetPosition()
	{
		CurrentZoom = StartZoom;
		centerOnMap(LevelManager.CurrentLevel.LevelMap.Width, LevelManager.CurrentLevel.LevelMap.Length);
	}

	public void centerOnMap(int _width, int _length)
	{
		// The height is twice the larger half-extent, so width 11 and length 7 put the camera at
		// (5, 10, 3); the editor variant uses four times the half-extent.
		float l_fCenterX = (_width - 1) / 2f;
		float l_fCenterZ = (_length - 1) / 2f;
		float l_fMaxHeight = l_fCenterX * 2;

		if (l_fCenterZ > l_fCenterX)
		{
			l_fMaxHeight = l_fCenterZ * 2;
		}
		transform.position = new Vector3(l_fCenterX, l_fMaxHeight, l_fCenterZ);
	}

	public void centerOnEditorMap(int _width, int _length)
	{
		float l_fCenterX = (_width - 1) / 2f;
		float l_fCenterZ = (_length - 1) / 2f;
		float l_fMaxHeight = l_fCenterX * 4;
		
		if (l_fCenterZ > l_fCenterX)
		{
			l_fMaxHeight = l_fCenterZ * 4;
		}
		transform.position = new Vector3(l_fCenterX, l_fMaxHeight, l_fCenterZ);
	}
}
