using System;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

public class ObstScratchTests
{
	static void Level(int n, int seed = 1)
	{
		EngineHost.Reset();
		string dir = PlayerRun.NewDataFolder();
		Program.Start(dir, "platformTest");
		PlayerPrefs.SetString("OpenTeach", "true");
		GameDate.SetNextWaitToPassLevelIndex(n);
		GameDate.SetCurrentSceneIndex(GameDate.SceneName.Launch);
		UnityEngine.Random.seed = seed;
		EngineHost.LoadScene("main");
		Program.Frames(150);
	}

	static string Board()
	{
		var sb = new StringBuilder();
		var sm = SpriteManage.Instance;
		for (int i = 0; i < 8; i++)
		{
			for (int j = 0; j < 7; j++)
			{
				GameObject go = sm.appearBuffer.IsHave(i, j);
				string s = go == null ? "." : ((int)go.GetComponent<VTSprite>().Type).ToString() + go.GetComponent<VTSprite>().CurrentState.ToString().Substring(0, 2);
				sb.Append(sm.levelData[i, j]).Append('/').Append(s).Append('\t');
			}
			sb.AppendLine();
		}
		return sb.ToString();
	}

	static string Goals()
	{
		var f = typeof(Target).GetField("deletNum", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		var t = TargetManage.Instance;
		var sb = new StringBuilder();
		foreach (var x in new[] { t.target01, t.target02, t.target03, t.target04 })
			if (x.gameObject.activeSelf) sb.Append(x.vegetableType + "/" + x.barrierType + "/" + x.mudType + "/" + x.boxPieceID + "=" + f.GetValue(x) + (x.isComplete ? "!" : "") + "  ");
		return sb.ToString();
	}

	static void Do(StringBuilder log, string cmd)
	{
		Program.Run(cmd, TextWriter.Null);
		log.AppendLine("> " + cmd + "   goals: " + Goals() + " steps " + FailureManage.Instance.GetStepNum());
		log.AppendLine(Board());
	}

	[Fact]
	public void Explore2()
	{
		var log = new StringBuilder();
		Level(6); log.AppendLine(Goals());
		Do(log, "drag sprite_63 sprite_64 sprite_54");
		Do(log, "wait 3");
		Level(7); log.AppendLine(Goals());
		Do(log, "drag sprite_63 sprite_64 sprite_53");
		Do(log, "wait 3");
		Level(10); log.AppendLine(Goals());
		Do(log, "drag sprite_42 sprite_43 sprite_53");
		Do(log, "drag sprite_43 sprite_53 sprite_54");
		Do(log, "wait 3");
		log.AppendLine(string.Join("\n", EngineHost.Errors));
		File.WriteAllText("/tmp/obst/explore2.txt", log.ToString());
	}

	static string Ropes()
	{
		var r = RopeManage.Instance; var sb = new StringBuilder("ropes:");
		for (int i = 0; i < 8; i++) for (int j = 0; j < 7; j++) if (r.RopesMap[i, j] != null) sb.Append(" " + i + j + "=" + r.levelData[i, j] + "/" + r.RopesMap[i, j].GetComponent<singleRope>().clearNum);
		return sb.ToString();
	}

	[Fact]
	public void Explore3()
	{
		var log = new StringBuilder();
		for (int seed = 1; seed < 60; seed++)
		{
			Level(27, seed);
			var sm = SpriteManage.Instance;
			int a = sm.levelData[4, 4], b = sm.levelData[4, 5], c = sm.levelData[4, 6], d = sm.levelData[3,5], e = sm.levelData[5,5];
			if (a == b && (b == c || b == d || b == e)) log.AppendLine("seed " + seed + "\n" + Board());
		}
		Level(27); log.AppendLine(Goals() + Ropes());
		Do(log, "drag sprite_42 sprite_43 sprite_44");
		log.AppendLine(Ropes());
		Do(log, "wait 3");
		log.AppendLine(Ropes());
		log.AppendLine(string.Join("\n", EngineHost.Errors));
		File.WriteAllText("/tmp/obst/explore3.txt", log.ToString());
	}

	[Fact]
	public void Explore4()
	{
		var log = new StringBuilder();
		Level(33); log.AppendLine(Goals());
		Do(log, "drag sprite_23 sprite_24 sprite_33");
		Do(log, "wait 4");
		Do(log, "drag sprite_40 sprite_41 sprite_50");
		Do(log, "wait 4");
		log.AppendLine(string.Join("\n", EngineHost.Errors));
		Level(40); log.AppendLine(Goals());
		Do(log, "drag sprite_23 sprite_24 sprite_33");
		Do(log, "wait 4");
		Do(log, "drag sprite_40 sprite_41 sprite_50");
		Do(log, "wait 4");
		Do(log, "drag sprite_63 sprite_53 sprite_54");
		Do(log, "wait 8");
		log.AppendLine(string.Join("\n", EngineHost.Errors));
		File.WriteAllText("/tmp/obst/explore4.txt", log.ToString());
	}

	[Fact]
	public void Explore()
	{
		var log = new StringBuilder();
		foreach (int n in new[] { 6, 7, 9, 10, 13, 23, 27, 33, 40 })
		{
			Level(n);
			log.AppendLine("== level " + n + " errors: " + string.Join("\n", EngineHost.Errors));
			log.AppendLine(Board());
		}
		File.WriteAllText("/tmp/obst/explore.txt", log.ToString());
	}
}
