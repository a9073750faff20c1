/*
 * Checks that Fading darkens its image over the time BeginFade returns, and brightens it again
 * once a scene load finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FadingTests
{
	static Fading MakeFading(out Image image)
	{
		GameObject keeper = new GameObject("ScoreKeeper");
		// The object stays inactive while Fading is added, so fadeImage is set before the
		// component's Awake and OnEnable run on activation.
		keeper.SetActive(false);
		Fading fading = keeper.AddComponent<Fading>();
		image = new GameObject("FadeImage").AddComponent<Image>();
		image.color = Color.black;
		fading.fadeImage = image;
		keeper.SetActive(true);
		return fading;
	}

	[Fact]
	public void BeginFadeOutReturnsTheSecondsUntilTheImageIsCovered()
	{
		Engine.Reset();
		Fading fading = MakeFading(out Image image);
		// Two seconds let the starting fade clear the black image to alpha 0, so the fade-out
		// below starts from a known value.
		Engine.Run(2);
		Assert.Equal(0, image.color.a);

		float fadeTime = fading.BeginFade(1);
		Engine.Run(fadeTime - 0.1f);
		Assert.InRange(image.color.a, 0.5f, 0.99f);
		Engine.Run(0.1f);
		Assert.Equal(1, fading.alpha, 3);
		Assert.Equal(1, image.color.a, 3);
	}

	[Fact]
	public void FadesBackInAfterASceneLoad()
	{
		Engine.Reset();
		// An empty scene builder makes loading "Next" build nothing, so only the objects kept
		// through the load remain.
		Engine.SceneBuilder = name => { };
		Fading fading = MakeFading(out Image image);
		// Both the fader and its image must survive the load, or the fade-in has nothing to act
		// on.
		Object.DontDestroyOnLoad(fading.gameObject);
		Object.DontDestroyOnLoad(image.gameObject);
		float fadeTime = fading.BeginFade(1);
		Engine.Run(fadeTime);
		Assert.Equal(1, image.color.a, 3);

		Application.LoadLevel("Next");
		Engine.Frame();
		Engine.Run(fadeTime);
		Assert.Equal(0, image.color.a, 3);
	}
}
