/*
 * Contract for objects that render through a camera, set either by default or to a given one.
 */
using UnityEngine;

public interface IUseCamera
{
	void SetCamera();

	void SetCamera(Camera c);

	Camera RenderCamera { get; set; }
}
