// Stand-in for the ad service (AdMob), which is not rebuilt here: each call writes one line naming it and does
// nothing else.
using System;
using System.Runtime.CompilerServices;

public class AdmobScript
{
	public static AdmobScript Instance { get; } = new AdmobScript();

	static void Call([CallerMemberName] string name = null) => Console.WriteLine("ad: " + name);

	public void Hidebanner() => Call();
	public void AdmobBannerTopCenter() => Call();
	public void AdmobBannerBigBanner() => Call();
	public void showSelectionAdd() => Call();
	public void showMainMenuAdd() => Call();
	public void showSuccessAdd() => Call();
	public void showFailAdd() => Call();
	public void showPauseAdd() => Call();
	public void showMidScene1Add() => Call();
	public void showMidScene2Add() => Call();
}
