// Stand-in for the LeanTween tweening library. No frames are drawn here, so a tween lands at once.
using UnityEngine;
using UnityEngine.UI;

public static class LeanTween
{
	/// <summary>Sets the alpha of the Image colour on that object, clamped to 0..1.</summary>
	public static void alpha(RectTransform rectTrans, float to, float time)
	{
		rectTrans.GetComponent<Image>().color.a = Mathf.Clamp01(to);
	}
}
