// Scene "GOP_UpdateData": the editor tool that reads the design workbooks through ODBC and writes the
// invaders' stats and every stage's waves into the prefabs it is given.
using System.Linq;
using UnityEngine;

namespace DFHost
{
	static partial class Scenes
	{
		static void ImportScene()
		{
			MainCamera();
			GOP_UpdateData import = Add<GOP_UpdateData>("GOP_UpdateData");
			import.StageInfoList = new GameObject[45];
			import.InvadorList = Enumerable.Range(1, 8).Select(i => Asset(() => Invader("Invader" + i, 100, 1, 10))).ToArray();
			import.WaveData = Enumerable.Range(1, 45).Select(stage => Asset(() =>
			{
				DF_MonsterManager waves = Add<DF_MonsterManager>("WaveManager" + stage);
				waves.MyPathManager = Enumerable.Range(1, 2).Select(p =>
				{
					DF_WavePath path = Child<DF_WavePath>(waves.gameObject, "WavePath" + p);
					path.MyPathNum = p;
					path.MyWaveList = Enumerable.Range(1, 5).Select(w => Child<DF_WaveSetInfo>(path.gameObject, "Wave" + w).gameObject).ToArray();
					return path.gameObject;
				}).ToArray();
				return waves.gameObject;
			})).ToArray();
		}
	}
}
