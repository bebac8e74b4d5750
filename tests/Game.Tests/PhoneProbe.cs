using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;
public class PhoneProbe
{
	[Fact]
	public void Probe()
	{
		EngineHost.Reset();
		string dir = PlayerRun.NewDataFolder();
		File.Copy("/tmp/phone/save0.json", Path.Combine(dir, "PlayerPrefs.json"));
		Program.Start(dir, "mainMenu");
		var sw = new StringWriter();
		foreach (var l in new[]{"frames 30","tap mainMenu ToNextBtnPress","frames 10"}) Program.Run(l, sw);
		var m = mainMenu.Instance;
		string s = "";
		foreach (var n in new[]{"hasInitSelf","isPlayerFlagMoving","currSceneIndex","currBigLvState"})
			s += n + "=" + typeof(mainMenu).GetField(n, BindingFlags.NonPublic|BindingFlags.Public|BindingFlags.Instance|BindingFlags.Static).GetValue(m) + "\n";
		s += "yf=" + randomYfBagGetMenu.isShowingRandomYfBagGetMenu + " tut4=" + typeof(mainMenu).GetMethod("IsWaitToShowTutorialForToTapBigLv4Btn", BindingFlags.NonPublic|BindingFlags.Instance).Invoke(m, null) + " tiyan=" + GameDate.GetHasBuyTiYanBagSign();
		foreach (var l in new[]{"tap mainMenu TiYanBagOpenBtnPress"}) Program.Run(l, sw);
		var t = GameObject.Find("buyTiYanBagMenu"); s += "\nmenu=" + (t==null?"null":t.activeSelf+"") + " state=" + typeof(mainMenu).GetField("currBigLvState", BindingFlags.NonPublic|BindingFlags.Instance).GetValue(m) + " pos=" + (t==null?"":t.transform.position.ToString());
		File.WriteAllText("/tmp/phone/probe.txt", sw.ToString() + s + "\nERR\n" + string.Join("\n", EngineHost.Errors));
	}
}
