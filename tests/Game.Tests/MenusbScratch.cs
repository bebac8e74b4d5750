using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenusbScratch
{
	[Fact]
	public void Explore29()
	{
		foreach (bool withDebug in new[] { false, true })
		{
			EngineHost.Reset();
			string dir = PlayerRun.NewDataFolder();
			Program.Start(dir, "platformTest");
			Action level = EngineHost.Scenes["main"];
			if (withDebug)
				EngineHost.Scenes["main"] = () => { level(); var d = new GameObject("DebugManage").AddComponent<DebugManage>(); d.stepNum = 7; d.toolNum = 3; d.downType = LevelMapType.Fanqie; };
			EngineHost.LoadScene("main");
			Program.Frames(10);
			File.WriteAllText("/tmp/menusb/j29_" + withDebug + ".txt", "steps " + FailureManage.Instance.GetStepNum() + "\n" + Program.Show() + "\nERR\n" + string.Join("\n", EngineHost.Errors));
			EngineHost.Scenes["main"] = level;
		}
	}
}
