/*
 * Loads the import scene and checks what it read from the workbooks: the invader prefabs' stats
 * and abilities, and each stage's wave sets, reached through manager, path and wave objects. Every
 * expected value comes from the workbook data, so these asserts change when it does.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ImportTests : GameTest
{
	/// <summary>
	/// Takes stage, path and wave counted from one and indexes the zero-based lists, so
	/// Wave(import, 16, 1, 2) reads WaveData[15], path 0, wave 1.
	/// </summary>
	static DF_WaveSetInfo Wave(GOP_UpdateData import, int stage, int path, int wave)
	{
		return import.WaveData[stage - 1].GetComponent<DF_MonsterManager>().MyPathManager[path - 1]
			.GetComponent<DF_WavePath>().MyWaveList[wave - 1].GetComponent<DF_WaveSetInfo>();
	}

	[Fact]
	public void TheWorkbooksFillTheInvadersAndEveryWorldsWaves()
	{
		Start("GOP_UpdateData");
		GOP_UpdateData import = Get<GOP_UpdateData>("GOP_UpdateData");
		Assert.Contains("Dbq=" + Application.dataPath + "/Data/Wave_Data.xls;", Log.ToString());

		DF_Monster second = import.InvadorList[1].GetComponent<DF_Monster>();
		Assert.Equal(120, second.m_iHealth);
		Assert.Equal(20, second.m_iPrice);
		Assert.Equal(1.0f, second.m_fSpeed);
		Assert.Equal(10, second.m_fItemDropProb);
		Assert.True(second.m_bCrouching && !second.m_bSpeedy);
		Assert.Equal(3, import.InvadorList[2].GetComponent<DF_Monster>().m_iResurrectionCount);
		Assert.Equal(5, import.InvadorList[4].GetComponent<DF_Monster>().m_iWarpCount);
		Assert.Equal(3, import.InvadorList[5].GetComponent<DF_Monster>().SplitCount);
		DF_Monster last = import.InvadorList[6].GetComponent<DF_Monster>();
		Assert.True(last.m_bCrouching && last.m_bSpeedy && !last.m_bWarp);

		Assert.Equal(2, import.WaveData[0].GetComponent<DF_MonsterManager>().m_iTotalWaveCount);
		DF_WaveSetInfo first = Wave(import, 1, 1, 1);
		// The first wave's codes end in -1 after four entries, which matches its TotalCount of 4.
		Assert.Equal(new[] { 1, 1, 1, 2, -1 }, first.InvaderList.Take(5).ToArray());
		Assert.Equal(4, first.TotalCount);
		Assert.Equal(1.5f, first.MyCreatTime);
		Assert.Equal(new[] { 2, 2 }, Wave(import, 1, 2, 1).InvaderList.Take(2).ToArray());
		Assert.Equal(1.1f, Wave(import, 1, 1, 2).IncreaseHp, 3);
		Assert.Equal(new[] { 4, 5, 4, 5 }, Wave(import, 16, 1, 2).InvaderList.Take(4).ToArray());
		Assert.Equal(new[] { 6, 7, 6 }, Wave(import, 32, 1, 1).InvaderList.Take(3).ToArray());
		// Stage 5 has no waves at all.
		Assert.Equal(0, import.WaveData[4].GetComponent<DF_MonsterManager>().m_iTotalWaveCount);
	}
}
