using UnityEngine;
using UnityEngine.UI;

// Pops up the numbers of hits, heals and pickups where they happen.
public static class FloatingTextController {

	private static FloatingText popupText;	// inactive template that popups are copied from
	private static float criticalSize = 1.5f;

	// Makes the template once; again only if it has been destroyed.
	public static void Initialize(){
		if (popupText != null)
			return;
		GameObject popup = new GameObject("PopupText");
		popup.SetActive(false);
		popup.AddComponent<Text>();
		popupText = popup.AddComponent<FloatingText>();
		popupText.animator = popup.AddComponent<Animator>();
		Object.DontDestroyOnLoad(popup);
	}

	public static void CreateFloatingText(string text, Transform location, Color color){
		Popup(text, location, color, 1f);
	}

	public static void CreateFloatingTextCriticalHit(string text, Transform location, Color color){
		Popup(text, location, color, criticalSize);
	}

	static void Popup(string text, Transform location, Color color, float size){
		Initialize();
		GameObject popup = Object.Instantiate(popupText.gameObject, location.position, Quaternion.identity);
		popup.transform.localScale = Vector3.one * size;
		// OnEnable finds the Text, so the text is set after the copy comes alive.
		popup.SetActive(true);
		popup.GetComponent<FloatingText>().SetText(text, color);
	}
}
