// Stand-in for Everyplay (a video recording and sharing service, not rebuilt): each call logs a line.
using UnityEngine;

public static class Everyplay
{
	public static void Show() { Debug.Log("Everyplay: show"); }
	public static void StartRecording() { Debug.Log("Everyplay: recording started"); }
	public static void ShowSharingModal() { Debug.Log("Everyplay: sharing"); }
}
