using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class SkillTests
{
	readonly ITestOutputHelper log;
	public SkillTests(ITestOutputHelper log) { this.log = log; }

	static void Level(LevelMapType plant, int lv, LevelMapType hero = LevelMapType.Fanqie)
	{
		EngineHost.Reset();
		Program.Start(PlayerRun.NewDataFolder(), "platformTest");
		PlayerPrefs.SetString("OpenTeach", "true");
		GameDate.SetIsOnePcUnlock(plant);
		GameDate.SetOnePcLv((int)plant, lv);
		GameDate.SetUsePcTypeInGame((int)hero);
		GameDate.SetCurrentSceneIndex(GameDate.SceneName.Launch);
		EngineHost.LoadScene("main");
		Program.Frames(150);
	}

	static string Board()
	{
		var sb = new StringBuilder();
		SpriteManage s = SpriteManage.Instance;
		for (int r = 0; r < s.rowNum; r++)
		{
			for (int c = 0; c < s.colNum; c++)
			{
				GameObject o = s.appearBuffer.IsHave(r, c);
				sb.Append(o == null ? "." : o.GetComponent<VTSprite>().Type.ToString().Substring(0, 2)).Append(' ');
			}
			sb.Append('\n');
		}
		return sb.ToString();
	}

	[Theory]
	[InlineData(LevelMapType.Fanqie, 1)]
	[InlineData(LevelMapType.Tudou, 10)]
	[InlineData(LevelMapType.Luobo, 10)]
	[InlineData(LevelMapType.Yangcong, 5)]
	[InlineData(LevelMapType.Mogu, 5)]
	[InlineData(LevelMapType.Wandou, 10)]
	[InlineData(LevelMapType.Qiezi, 1)]
	[InlineData(LevelMapType.Lajiao, 1)]
	public void ExploreLink(LevelMapType plant, int lv)
	{
		Level(plant, lv);
		LinkSkillFlagManage.forTeachLink5 = true;
		LinkSkillFlagManage m = LinkSkillFlagManage.Instance;
		m.CreateFloattingFlag(plant, Vector3.zero);
		m.MoveFlagsToFloatPos();
		Program.Frames(90);
		LinkSkillFlag flag = m.GetDoneFlag(new Vector2(5, 3));
		log.WriteLine(Board());
		Program.Run("drag sprite_71 sprite_62 sprite_53", System.IO.TextWriter.Null);
		int n = 0;
		while (flag.LastAttachTarget != null && n < 300) { Program.Frames(1); n++; }
		log.WriteLine("frames " + n + " " + flag.State);
		log.WriteLine(Board());
		Program.Frames(1);
		log.WriteLine(Board());
		Program.Frames(60);
		log.WriteLine(Board());
		log.WriteLine(string.Join("\n", EngineHost.Errors));
	}

	[Theory]
	[InlineData(LevelMapType.Fanqie)]
	[InlineData(LevelMapType.Tudou)]
	[InlineData(LevelMapType.Luobo)]
	[InlineData(LevelMapType.Yangcong)]
	[InlineData(LevelMapType.Mogu)]
	[InlineData(LevelMapType.Wandou)]
	[InlineData(LevelMapType.Qiezi)]
	[InlineData(LevelMapType.Lajiao)]
	public void ExploreHero(LevelMapType plant)
	{
		Level(plant, 1, plant);
		log.WriteLine(Board());
		int done = 0;
		HeroManage.Instance.PlayHeroSkillBySteps(() => done++, new List<Vector2> { new Vector2(3, 3) });
		for (int i = 0; i < 12; i++) { Program.Frames(10); log.WriteLine(i + "\n" + Board()); }
		Program.Frames(150);
		log.WriteLine("done " + done);
		log.WriteLine(string.Join("\n", EngineHost.Errors));
	}
}
