using System;
using System.IO;
using System.Linq;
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
				string st = go == null ? "" : go.GetComponent<VTSprite>().CurrentState.ToString(); string s = go == null ? "." : ((int)go.GetComponent<VTSprite>().Type).ToString() + st.Substring(0, 1) + st.Substring(st.Length - 1);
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

	static string Boxes()
	{
		var sb = new StringBuilder("boxes:");
		foreach (Transform t in BoxManage.Instance.transform)
			if (t.GetComponent<TreasureBox>() != null) { var rc = GridsManage.Instance.GetRowAnColByPos(t.position); sb.Append(" " + t.name + "@" + rc.row + rc.col + (t.gameObject.activeSelf ? "+" : "-") + t.localPosition); }
		var m = MudManage.Instance; sb.Append(" mud:");
		for (int i = 0; i < 8; i++) { sb.Append(' '); for (int j = 0; j < 7; j++) sb.Append(m.levelData[i, j]); }
		return sb.ToString();
	}

	[Fact]
	public void Explore5()
	{
		var log = new StringBuilder();
		Level(9); log.AppendLine(Goals() + Boxes());
		log.AppendLine(Board());
		log.AppendLine(string.Join("\n", EngineHost.Errors));
		Level(13); log.AppendLine(Goals());
		Do(log, "drag sprite_63 sprite_64 sprite_53");
		Do(log, "wait 10");
		Do(log, "drag sprite_63 sprite_64 sprite_53");
		Do(log, "wait 4");
		log.AppendLine(string.Join("\n", EngineHost.Errors));
		Level(23); log.AppendLine(Goals());
		Do(log, "drag sprite_61 sprite_62 sprite_52");
		Do(log, "wait 4");
		log.AppendLine(string.Join("\n", EngineHost.Errors));
		File.WriteAllText("/tmp/obst/explore5.txt", log.ToString());
	}

	[Fact]
	public void Explore6()
	{
		var log = new StringBuilder();
		Level(9); log.AppendLine(Goals() + Boxes());
		Do(log, "drag sprite_55 sprite_65 sprite_75");
		Do(log, "wait 4");
		log.AppendLine(Boxes());
		Do(log, "drag sprite_65 sprite_66 sprite_76");
		log.AppendLine(Boxes());
		Do(log, "wait 10");
		log.AppendLine(Boxes() + " bag " + JInnangManage.Instance.GetTotalYF());
		log.AppendLine(Program.Show());
		log.AppendLine(string.Join("\n", EngineHost.Errors));
		File.WriteAllText("/tmp/obst/explore6.txt", log.ToString());
	}

	/// <summary>A link of three like pieces, one of them beside (r, c); null when the board has none.</summary>
	static string LinkBeside(int r, int c)
	{
		var sm = SpriteManage.Instance;
		Func<int, int, VTSprite> at = (i, j) => i < 0 || i > 7 || j < 0 || j > 6 ? null : sm.appearBuffer.IsHave(i, j)?.GetComponent<VTSprite>();
		for (int d = 0; d < 4; d++)
		{
			int ar = r + (d == 0 ? -1 : d == 1 ? 1 : 0), ac = c + (d == 2 ? -1 : d == 3 ? 1 : 0);
			VTSprite a = at(ar, ac);
			if (a == null || a.CurrentState != VTSprite.VTState.Normal) continue;
			for (int b = 0; b < 9; b++)
				for (int e = 0; e < 9; e++)
				{
					VTSprite p = at(ar + b / 3 - 1, ac + b % 3 - 1);
					if (p == null || p == a || p.Type != a.Type || p.CurrentState != VTSprite.VTState.Normal) continue;
					VTSprite q = at(p.Row + e / 3 - 1, p.Col + e % 3 - 1);
					if (q == null || q == a || q == p || q.Type != a.Type || q.CurrentState != VTSprite.VTState.Normal) continue;
					return "drag " + a.name + " " + p.name + " " + q.name;
				}
		}
		return null;
	}

	static string Stones()
	{
		var st = StoneManage.Instance; var sb = new StringBuilder("stones:");
		for (int i = 0; i < 8; i++) for (int j = 0; j < 7; j++) if (st.stonesMap[i, j] != null) sb.Append(" " + i + j + (st.stonesMap[i, j].activeSelf ? "+" : "-") + st.stonesMap[i, j].GetComponent<singleStone>().clearNum + st.stonesMap[i, j].GetComponent<tk2dSprite>().SpriteName);
		return sb.ToString();
	}

	[Fact]
	public void Explore7()
	{
		var log = new StringBuilder();
		foreach (int lv in new[] { 15, 26 })
		{
			Level(lv); log.AppendLine(Goals() + Stones());
			for (int k = 0; k < 3; k++)
			{
				string l = LinkBeside(7, 2);
				if (l == null) { log.AppendLine("no link"); break; }
				Do(log, l);
				Do(log, "wait 4");
				log.AppendLine(Stones());
			}
			log.AppendLine(string.Join("\n", EngineHost.Errors));
		}
		Level(8); log.AppendLine(Goals() + Boxes());
		for (int k = 0; k < 2; k++) { string l = LinkBeside(5, 3); log.AppendLine(l); if (l == null) break; Do(log, l); Do(log, "wait 4"); log.AppendLine(Boxes()); }
		log.AppendLine(string.Join("\n", EngineHost.Errors));
		File.WriteAllText("/tmp/obst/explore7.txt", log.ToString());
	}

	[Fact]
	public void Explore8()
	{
		var log = new StringBuilder();
		Level(8); log.AppendLine(Goals() + Boxes());
		for (int k = 0; k < 3; k++) { string l = LinkBeside(7, 3); log.AppendLine(l); if (l == null) break; Do(log, l); Do(log, "wait 4"); log.AppendLine(Boxes()); }
		log.AppendLine(string.Join("\n", EngineHost.Errors));
		Level(29); log.AppendLine(Goals() + Ropes());
		foreach (var rc in new[] { new[] { 2, 3 }, new[] { 2, 3 }, new[] { 5, 2 }, new[] {5,2}, new[] {5,2}, new[] {6,3} })
		{ string l = LinkBeside(rc[0], rc[1]); log.AppendLine(l); if (l == null) continue; Do(log, l); Do(log, "wait 4"); log.AppendLine(Ropes()); }
		log.AppendLine(string.Join("\n", EngineHost.Errors));
		foreach (Transform t in RopeManage.Instance.transform) log.Append(" " + t.name + (t.gameObject.activeSelf ? "+" : "-") + t.GetComponent<tk2dSprite>()?.SpriteName);
		log.AppendLine();
		Level(55); log.AppendLine(Goals() + Ropes());
		foreach (var rc in new[] { new[] { 4, 0 }, new[] { 4, 1 } })
		{ string l = LinkBeside(rc[0], rc[1]); log.AppendLine(l); if (l == null) continue; Do(log, l); Do(log, "wait 4"); log.AppendLine(Ropes()); }
		log.AppendLine(string.Join("\n", EngineHost.Errors));
		File.WriteAllText("/tmp/obst/explore8.txt", log.ToString());
	}

	static string AnyLink()
	{
		for (int i = 7; i >= 0; i--) for (int j = 0; j < 7; j++) { string l = LinkBeside(i, j); if (l != null) return l; }
		return null;
	}

	static string Gas()
	{
		var h = HillManage.Instance; var sb = new StringBuilder("gasstones:");
		foreach (Transform t in h.transform) sb.Append(" " + t.name + (t.gameObject.activeSelf ? "+" : "-"));
		return sb.ToString();
	}

	[Fact]
	public void Explore9()
	{
		var log = new StringBuilder();
		Level(40); log.AppendLine(Goals());
		for (int k = 0; k < 12; k++) { string l = AnyLink(); if (l == null) break; Do(log, l); Do(log, "wait 6"); log.AppendLine(Gas()); }
		log.AppendLine(string.Join("\n", EngineHost.Errors));
		File.WriteAllText("/tmp/obst/explore9.txt", log.ToString());
	}

	[Fact]
	public void Explore10()
	{
		var log = new StringBuilder();
		Level(14); log.AppendLine(Goals());
		for (int k = 0; k < 8; k++) { string l = AnyLink(); if (l == null) break; Do(log, l); Do(log, "wait 4"); }
		log.AppendLine(string.Join("\n", EngineHost.Errors));
		Level(23); log.AppendLine(Goals());
		Do(log, "drag sprite_61 sprite_62 sprite_71");
		Do(log, "wait 4");
		log.AppendLine(Program.Show().Contains("Barrier_7_0") + " " + string.Join("\n", EngineHost.Errors));
		File.WriteAllText("/tmp/obst/explore10.txt", log.ToString());
	}

	[Fact]
	public void Explore11()
	{
		var log = new StringBuilder();
		Level(10); log.AppendLine(Goals());
		Do(log, "drag sprite_43 sprite_53 sprite_54");
		Do(log, "wait 4");
		Do(log, LinkBeside(1, 1));
		Do(log, "wait 4");
		Do(log, LinkBeside(1, 5));
		Do(log, "wait 20");
		log.AppendLine("success " + TargetManage.Instance.isSuccess);
		log.AppendLine(Program.Show());
		log.AppendLine(string.Join("\n", EngineHost.Errors));
		File.WriteAllText("/tmp/obst/explore11.txt", log.ToString());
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
public class ObstScratch2Tests
{
	[Fact]
	public void Dbg()
	{
		var log = new System.Text.StringBuilder();
		var m = typeof(ObstacleTests).GetMethod("Level", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
		var link = typeof(ObstacleTests).GetMethod("Link", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
		m.Invoke(null, new object[] { 15 });
		log.AppendLine(ObstScratchTestsAccess.Board());
		var st = StoneManage.Instance.stonesMap;
		log.AppendLine("stone72 " + st[7,2].activeSelf + " " + st[7,2].GetComponent<singleStone>().clearNum + " lvl " + StoneManage.Instance.levelData[7,2] + " hero " + HeroManage.Instance.HeroType);
		foreach (int rc in new[]{61,62,71}) { var v = SpriteManage.Instance.appearBuffer.IsHave(rc/10, rc%10).GetComponent<VTSprite>(); v.ChangeType(LevelMapType.Luobo); SpriteManage.Instance.levelData[rc/10, rc%10]=3; v.name="link"+rc; }
		Program.Run("drag link61 link62", TextWriter.Null);
		log.AppendLine("touch " + SpriteManage.Instance.touchList.Count + " " + string.Join(",", SpriteManage.Instance.touchList.Select(g => g.name)));
		Program.Run("drag link61 link62 link71", TextWriter.Null);
		log.AppendLine("touch " + SpriteManage.Instance.touchList.Count + " " + string.Join(",", SpriteManage.Instance.touchList.Select(g => g.name)) + " pos " + string.Join(",", SpriteManage.Instance.touchPosList));
		Program.Run("wait 5", TextWriter.Null);
		log.AppendLine("stone72 " + st[7,2].activeSelf + " " + st[7,2].GetComponent<singleStone>().clearNum + " 70 " + st[7,0].GetComponent<singleStone>().clearNum);
		log.AppendLine("steps " + FailureManage.Instance.GetStepNum());
		log.AppendLine(ObstScratchTestsAccess.Board());
		m.Invoke(null, new object[] { 29 });
		link.Invoke(null, new object[] { new[] { 24, 25, 26 } });
		log.AppendLine("steps " + FailureManage.Instance.GetStepNum());
		log.AppendLine(ObstScratchTestsAccess.Board());
		link.Invoke(null, new object[] { new[] { 24, 25, 26 } });
		log.AppendLine("steps " + FailureManage.Instance.GetStepNum());
		log.AppendLine(ObstScratchTestsAccess.Board());
		log.AppendLine(string.Join("\n", EngineHost.Errors));
		System.IO.File.WriteAllText("/tmp/obst/dbg.txt", log.ToString());
	}
}
public static class ObstScratchTestsAccess
{
	public static string Board() { return (string)typeof(ObstScratchTests).GetMethod("Board", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null); }
}
