/*
 * ZoomSlow on a PixelCamera drops an orthographic size of 10 to 9 at once, then eases it back,
 * reaching 10 again by 0.25 s.
 */
using UnityEngine;
using Xunit;

public class CameraTests
{
	[Fact]
	public void ZoomSlowDipsTheSizeByATenthAndEasesBack()
	{
		Engine.Reset();
		GameObject mainCamera = new GameObject("Main Camera") { tag = "MainCamera" };
		Camera cam = mainCamera.AddComponent<Camera>();
		cam.orthographicSize = 10;
		mainCamera.AddComponent<PixelCamera>();
		Engine.Frame();

		mainCamera.SendMessage("ZoomSlow", SendMessageOptions.DontRequireReceiver);
		Assert.Equal(9, cam.orthographicSize, 3);
		Engine.Run(0.1f);
		Assert.InRange(cam.orthographicSize, 9.1f, 9.9f);
		Engine.Run(0.15f);
		Assert.Equal(10, cam.orthographicSize, 3);
	}
}
