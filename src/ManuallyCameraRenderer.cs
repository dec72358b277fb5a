/*
 * Disables the camera's automatic rendering and renders it explicitly once per frame.
 */
using UnityEngine;
using Object = UnityEngine.Object;

public class ManuallyCameraRenderer : MonoBehaviour
{
	[SerializeField]
	private Camera _camera;

	private void OnEnable()
	{
		_camera.enabled = false;
	}

	private void Update()
	{
		_camera.Render();
	}
}
