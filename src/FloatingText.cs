/*
 * Shows colored popup text and destroys itself once its animator's current clip finishes.
 */
using UnityEngine;
using UnityEngine.UI;

public class FloatingText : MonoBehaviour
{
	public Animator animator;
	private Text damageText;
	
	void OnEnable(){

		AnimatorClipInfo[] clipInfo = animator.GetCurrentAnimatorClipInfo(0);
		// Destruction is scheduled when the object is enabled, using the length of the first clip
		// on layer 0.
		Destroy(gameObject, clipInfo[0].clip.length);
		damageText = animator.GetComponent<Text>();
	}

	/// <summary>
	/// Call after enabling, since OnEnable fetches the Text component.
	/// </summary>
	public void SetText(string text, Color textColor){
		damageText.color = textColor;
		damageText.text = text;
	}
}
