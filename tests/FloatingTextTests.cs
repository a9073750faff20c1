/*
 * Checks that popups made through FloatingTextController's static methods show the given text and
 * colour at the target's position, and that critical hits make a larger popup.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Neither test calls Initialize: popups must work before any enemy has made the template.
public class FloatingTextTests
{
	/// <summary>
	/// Instantiated popups carry Unity's "(Clone)" suffix, so the lookup finds the one just
	/// created.
	/// </summary>
	static GameObject Popup() { return GameObject.Find("PopupText(Clone)"); }

	[Fact]
	public void PopupShowsItsTextAndColourAtTheLocation()
	{
		Engine.Reset();
		GameObject coin = new GameObject("Coin");
		coin.transform.position = new Vector3(3, 4, 0);
		FloatingTextController.CreateFloatingText("+5", coin.transform, Color.yellow);

		GameObject popup = Popup();
		Assert.Equal(new Vector3(3, 4, 0), popup.transform.position);
		Text text = popup.GetComponent<Text>();
		Assert.Equal("+5", text.text);
		Assert.Equal(Color.yellow, text.color);
		Assert.Equal(Vector3.one, popup.transform.localScale);
	}

	[Fact]
	public void CriticalPopupIsLarger()
	{
		Engine.Reset();
		GameObject enemy = new GameObject("Enemy");
		FloatingTextController.CreateFloatingTextCriticalHit("42", enemy.transform, new Color32(255, 140, 0, 255));

		GameObject popup = Popup();
		Assert.Equal("42", popup.GetComponent<Text>().text);
		// Only the size is compared: any x scale above 1 counts as larger than the normal popup's
		// unit scale.
		Assert.True(popup.transform.localScale.x > 1);
	}
}
