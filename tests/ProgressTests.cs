/*
 * Checks the progress rules without the shell: scDataManager's level clears and stage unlocks over
 * scGlobal's arrays, SavedData's best score and its reload from the save folder, and Graph's
 * shortest paths on a hand-built board of cells.
 */
using System.Collections.Generic;
using Data;
using Game.Chaser;
using TELLAVEL.Global;
using TELLAVEL.Manager;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class ProgressTests : Fresh
	{
		[Fact]
		public void LevelClearKeepsOnlyBetterStarsAndScores ()
		{
			scDataManager.LoadPlayData ();
			// Levels 1 to 25 make up stage 0 in the unlock test, so level 27 sits in stage 1, slot
			// 1.
			scDataManager.LevelClear (27, 500, 2);
			// A worse replay keeps 2 stars and 500 points.
			scDataManager.LevelClear (27, 300, 1);
			Assert.Equal (2, (int)scGlobal.iLevelData[1][1]);
			Assert.Equal (500, (int)scGlobal.iLevelScore[1][1]);
			// Three stars with a lower score raise the stars and the stage and whole totals to 3,
			// while the score stays 500.
			scDataManager.LevelClear (27, 200, 3);
			Assert.Equal (3, (int)scGlobal.iStageStar[1]);
			Assert.Equal (3, (int)scGlobal.iWholeStar);
			Assert.Equal (500, (int)scGlobal.iLevelScore[1][1]);

			scDataManager.LoadPlayData ();
			Assert.Equal (3, (int)scGlobal.iLevelData[1][1]);
		}

		[Fact]
		public void CheckUnlockOpensAStageOnlyOnStarsAndAFinishedStage ()
		{
			scDataManager.LoadPlayData ();
			// 24 levels at 1 star plus one at 3 stars gives 27.
			for (int i = 1; i <= 24; i++) scDataManager.LevelClear (i, 100, 1);
			scGlobal.iCurLevel[0] = 25;
			scDataManager.LevelClear (25, 100, 3);
			scDataManager.CheckUnlock ();
			Assert.Equal (27, (int)scGlobal.iWholeStar);
			Assert.False (scGlobal.STAGE_UNLOCK[1]);		// 27 stars, 30 needed

			// Raising two 1-star levels to 3 adds 4, for 31.
			scDataManager.LevelClear (1, 100, 3);
			scDataManager.LevelClear (2, 100, 3);
			scGlobal.iCurLevel[0] = 24;
			scDataManager.CheckUnlock ();
			Assert.False (scGlobal.STAGE_UNLOCK[1]);		// 31 stars, the stage not finished

			scGlobal.iCurLevel[0] = 25;
			scDataManager.CheckUnlock ();
			Assert.True (scGlobal.STAGE_UNLOCK[1]);
			Assert.Equal (1, (int)scGlobal.iCurStage);
		}

		[Fact]
		public void SavedDataBestScoreOnlyRisesAndSurvivesAReload ()
		{
			SavedData data = new SavedData ();
			data.onGameOver (new GameResult ("r001", 40, 1f, true));
			// A lower second score leaves the best at 40, but both plays are counted.
			data.onGameOver (new GameResult ("r001", 10, 1f, false));
			Assert.Equal (40, data.bestScore);
			Assert.Equal (2, data.playFinishCount);

			// A new instance reads the save written above: same best and client id.
			SavedData again = new SavedData ();
			Assert.Equal (40, again.bestScore);
			Assert.Equal (data.clientID, again.clientID);
		}

		[Fact]
		public void GraphFindsTheShortestPathAndNoneWhenUnreachable ()
		{
			ChaserCellData[] c = new ChaserCellData[5];
			for (int i = 0; i < c.Length; i++) c[i] = new GameObject ("c" + i).AddComponent<ChaserCellData> ();
			Graph g = new Graph ();
			g.add_vertex (c[0], new Dictionary<ChaserCellData, int> { { c[1], 1 }, { c[2], 5 } });
			g.add_vertex (c[1], new Dictionary<ChaserCellData, int> { { c[0], 1 }, { c[2], 1 } });
			g.add_vertex (c[2], new Dictionary<ChaserCellData, int> { { c[0], 5 }, { c[1], 1 } });
			g.add_vertex (c[3], new Dictionary<ChaserCellData, int> ());
			List<ChaserCellData> path = g.shortest_path (c[0], c[2]);
			// 0→1→2 costs 2, less than the direct 5, so the path goes by c1; it lists the target
			// first and leaves out the start.
			Assert.Equal (new[] { c[2], c[1] }, path);
			Assert.Empty (g.shortest_path (c[0], c[3]));		// walled off: the chaser stays where it is
			Assert.Null (g.shortest_path (c[0], c[4]));			// not on the board
		}
	}
}
