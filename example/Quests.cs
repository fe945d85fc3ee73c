using UnityEngine;

/// <summary>
/// The quests of the first scene's EditorJobs (its inspector list; a quest's id is its index).
/// Ids 0..5 are location 1's quests as IdentifierQuest names them; then a quest for each game that
/// an accepted quest offers (fishing, production, signal rockets, balloon, radio, puzzle, obelisk)
/// and the quest that ends each location and opens the next one on the map (FinishLocation).
/// Quest 0 is given and accepted at the start; each paid quest gives the next one.
/// </summary>
public static partial class Scene
{
	const EditorJobs.typeCondition Count = EditorJobs.typeCondition.CounterObject, Press = EditorJobs.typeCondition.InputButton,
		Built = EditorJobs.typeCondition.InstanceObject, Done = EditorJobs.typeCondition.PerformAction;

	public static EditorJobs.myTasksGame[] Quests()
	{
		EditorJobs.myTasksGame[] q = {
			// location 1
			Quest("Help the wounded", "A villager is hurt: send someone to look after him.", Done, myGameIDs.indHelpMan, 1, 50),
			Quest("Put up tents", "Build two tents for the villagers.", Built, TypeHouse.Tent.ToString(), 2, 60),
			Quest("Build a storage", "Goods need a roof: build a storage.", Built, TypeHouse.Storage.ToString(), 1, 60),
			Quest("Gather berries", "Send villagers to gather three bushes.", Count, "Bush", 3, 40),
			Quest("Stock up on food", "Eat berries from the storage.", Press, "Us_" + (int)GameResources.BlueBerry, 1, 40),
			Quest("Explore the mine", "Go down into the mine.", Press, myGameIDs.indEnterMine, 1, 80),
			Quest("Go fishing", "Catch a fish at the lake.", Count, myGameIDs.indCountFishCatch, 1, 60),
			Quest("Mix the dough", "Mix water and flour in the workshop.", Done, "MakeDough", 1, 60),
			Quest("Send a signal", "Fire the signal rockets in the right order.", Done, "GunSignalTrue", 1, 80),
			Quest("Fly the balloon", "Fly the balloon and find the lost plane.", Done, "FindAltair", 1, 100),
			Quest("Take the boat out", "The pier is mended: sail out for fish.", Done, "BoatQ", 1, 60),
			Quest("Sell the boxes", "Sell the boxes of the cargo container.", Done, "BoxUseAL", 1, 60),
			Quest("Ship the goods", "Send the finished goods to the base by copter.", Done, "TransBox", 1, 60),
			Quest("Chase off the snake", "Drive the snake away; then the way on is open.", Count, "Snake", 1, 150, 1),
			// location 2
			Quest("Repair the radio", "Tune the radio to the right wave.", Done, "RadioMG", 1, 100),
			Quest("Dig deep", "Dig ten levels down in the mine.", Count, myGameIDs.indDepthMine, 10, 200, 2),
			// location 3
			Quest("Solve the puzzle", "Turn the tiles back into the picture.", Done, "PuzzleMG", 1, 100),
			Quest("Open the obelisk", "Find the three codes of the obelisk.", Done, "ObeliskMG", 1, 120),
			Quest("Break the rocks", "Break fifty blocks in the mine.", Count, myGameIDs.indBlockDestroyMine, 50, 250, 3),
			// location 4, the last: no location after it
			Quest("Drive off the copter", "Shoot down the copter that attacks the village.", Done, "EvilDelete", 1, 300)
		};
		q[0].myState = StateTask.Accept;		// given and accepted at a new game's start: the wounded man's icon shows
		q[0].AcceptQuest = true;
		q[10].ListCondition = new[] { q[10].ListCondition[0], new EditorJobs.myTaskCondition { strConditionTitle = "Mend the pier",
			myType = Press, idCondition = "PierBroken", countFormalAction = 1 } };	// the boat shows once its condition 1 is done
		for (int i = 0; i < q.Length - 1; i++) q[i].NextQuest = new int[] { i + 1 };
		q[9].NextQuest = new int[] { 10, 13 };	// the boat (it shows at a location start once the pier is mended), the boxes and
		q[12].NextQuest = new int[0];			// the goods are side quests: the snake's quest follows the balloon's
		return q;
	}

	/// <summary>
	/// A quest of one condition that pays money and a fifth of it as practice.
	/// </summary>
	static EditorJobs.myTasksGame Quest(string title, string description, EditorJobs.typeCondition type, string id, int count, int money, int finishLocation = 0)
	{
		EditorJobs.myTaskCondition c = new EditorJobs.myTaskCondition { strConditionTitle = title, myType = type, idCondition = id, countFormalAction = count, CounterNum = count > 1 };
		return new EditorJobs.myTasksGame { strTitle = title, strDescription = description, FinishLocation = finishLocation,
			ListCondition = new EditorJobs.myTaskCondition[] { c },
			ListFinishAwards = new RequiredDescription[] { Award(GameResources.Money, money), Award(GameResources.Practice, money / 5) } };
	}

	static RequiredDescription Award(GameResources res, int count)
	{
		return new RequiredDescription { formalName = res.ToString(), countRes = count, myTypeRes = res };
	}
}
