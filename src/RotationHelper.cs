using UnityEngine;
using DG.Tweening;

/// <summary>
/// Demo scene helper script for the animation rotation part.
/// </summary>
public class RotationHelper : MonoBehaviour {

	public float duration;
	public int rotation;

	void Start ()
	{
        Vector3 rotTest = new Vector3(rotation, 0, 0);
		// Adds rotation degrees on local X every duration seconds at constant speed, looping
		// forever.
		transform.DORotate(rotTest, duration, RotateMode.LocalAxisAdd).SetEase(Ease.Linear).SetLoops(-1);
	}
}
