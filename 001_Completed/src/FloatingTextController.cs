using UnityEngine;

public static class FloatingTextController {

	public static void Initialize(){
	}

	public static void CreateFloatingText(string text, Transform location, Color color){
	}

	public static void CreateFloatingTextCriticalHit(string text, Transform location, Color color){
	}
}
