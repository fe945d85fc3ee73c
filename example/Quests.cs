using UnityEngine;

/// <summary>
/// The quests of the first scene's EditorJobs (its inspector list; a quest's id is its index).
/// Each quest stands at the id that IdentifierQuest names for it, the others at ids it leaves
/// free; ids without a quest stay empty and are never given. Location 1's quests; a quest for each
/// game that an accepted quest offers (fishing, production, signal rockets, balloon, radio, puzzle,
/// obelisk); the quest that ends each location and opens the next one on the map (FinishLocation);
/// location 4's balloon, bought in the shop, and its evil copter.
/// Quest 0 is given and accepted at the start; each paid quest gives the next one.
/// </summary>
public static partial class Scene
{
	const EditorJobs.typeCondition Count = EditorJobs.typeCondition.CounterObject, Press = EditorJobs.typeCondition.InputButton,
		Built = EditorJobs.typeCondition.InstanceObject, Done = EditorJobs.typeCondition.PerformAction;
	// the ids that IdentifierQuest leaves free
	public const int Berries = 3, FishCatch = 9, Dough = 15, Signal = 19, BalloonFlight = 21, Boxes = 25, Goods = 26, Rocks = 32, Savings = 33;

	public static EditorJobs.myTasksGame[] Quests()
	{
		EditorJobs.myTasksGame[] q = new EditorJobs.myTasksGame[(int)IdentifierQuest.evilAttacs + 1];
		for (int i = 0; i < q.Length; i++) q[i] = new EditorJobs.myTasksGame();
		// location 1
		q[(int)IdentifierQuest.inspectMansWounded] = Quest("Help the wounded", "A villager is hurt: send someone to look after him.", Done, myGameIDs.indHelpMan, 1, 50);
		q[(int)IdentifierQuest.instalUpTents] = Quest("Put up tents", "Build two tents for the villagers.", Built, TypeHouse.Tent.ToString(), 2, 60);
		q[(int)IdentifierQuest.instalStorage] = Quest("Build a storage", "Goods need a roof: build a storage.", Built, TypeHouse.Storage.ToString(), 1, 60);
		q[Berries] = Quest("Gather berries", "Send villagers to gather three bushes.", Count, "Bush", 3, 40);
		q[(int)IdentifierQuest.replenishmentFood] = Quest("Stock up on food", "Eat berries from the storage.", Press, "Us_" + (int)GameResources.BlueBerry, 1, 40);
		q[(int)IdentifierQuest.researchMine] = Quest("Explore the mine", "Go down into the mine.", Press, myGameIDs.indEnterMine, 1, 80);
		q[FishCatch] = Quest("Go fishing", "Catch a fish at the lake.", Count, myGameIDs.indCountFishCatch, 1, 60);
		q[Dough] = Quest("Mix the dough", "Mix water and flour in the workshop.", Done, "MakeDough", 1, 60);
		q[Signal] = Quest("Send a signal", "Fire the signal rockets in the right order.", Done, "GunSignalTrue", 1, 80);
		q[BalloonFlight] = Quest("Fly the balloon", "Fly the balloon and find the lost plane.", Done, "FindAltair", 1, 100);
		q[(int)IdentifierQuest.RepairPierBroken] = Quest("Take the boat out", "The pier is mended: sail out for fish.", Done, "BoatQ", 1, 60);
		q[Boxes] = Quest("Sell the boxes", "Sell the boxes of the cargo container.", Done, "BoxUseAL", 1, 60);
		q[Goods] = Quest("Ship the goods", "Send the finished goods to the base by copter.", Done, "TransBox", 1, 60);
		q[(int)IdentifierQuest.attacsCritEnemy] = Quest("Chase off the snake", "Drive the snake away; then the way on is open.", Count, "Snake", 1, 150, 1);
		q[(int)IdentifierQuest.collectedCrash] = Quest("Collect the wreckage", "Pick up the parts of the crashed plane.", Count, "Crash", 3, 50);
		q[(int)IdentifierQuest.instalWaveDetectorCrash] = Quest("Set up the detector", "Build the wave detector from the wreckage.", Done, "DetectorSet", 1, 60);
		q[(int)IdentifierQuest.repairWaveDetector] = Quest("Repair the detector", "Mend the wave detector.", Done, "DetectorRepair", 1, 80);
		q[Savings] = Quest("Save money", "Keep 500 gold in the treasury.", Count, GameResources.Money.ToString(), 500, 20);
		// location 2
		q[(int)IdentifierQuest.minigameRepairRadio] = Quest("Repair the radio", "Tune the radio to the right wave.", Done, "RadioMG", 1, 100);
		q[(int)IdentifierQuest.researchMineLoc2] = Quest("Dig deep", "Dig ten levels down in the mine.", Count, myGameIDs.indDepthMine, 10, 200, 2);
		// location 3
		q[(int)IdentifierQuest.minigamePuzzleGame] = Quest("Solve the puzzle", "Turn the tiles back into the picture.", Done, "PuzzleMG", 1, 100);
		q[(int)IdentifierQuest.minigameObelisk] = Quest("Open the obelisk", "Find the three codes of the obelisk.", Done, "ObeliskMG", 1, 120);
		q[Rocks] = Quest("Break the rocks", "Break fifty blocks in the mine.", Count, myGameIDs.indBlockDestroyMine, 50, 250, 3);
		// location 4, the last: no location after it
		q[(int)IdentifierQuest.buyBaloonLoc4] = Quest("Buy a balloon", "Buy a balloon in the shop: its guns guard the village.", Done, "BuyBaloonLoc4", 1, 100);
		q[(int)IdentifierQuest.evilAttacs] = Quest("Drive off the copter", "Shoot down the copter that attacks the village.", Done, "EvilDelete", 1, 300);
		q[(int)IdentifierQuest.inspectMansWounded].myState = StateTask.Accept;		// given and accepted at a new game's start: the wounded man's icon shows
		q[(int)IdentifierQuest.inspectMansWounded].AcceptQuest = true;
		q[(int)IdentifierQuest.inspectMansWounded].StoreFinish = 0;					// the first story, then hint 0
		q[(int)IdentifierQuest.researchMine].TrainingAccept = 1;				// a hint that points at the mine
		q[(int)IdentifierQuest.evilAttacs].StoreFinish = 1;					// the last story: then the last comics
		q[(int)IdentifierQuest.RepairPierBroken].ListCondition = new[] { q[(int)IdentifierQuest.RepairPierBroken].ListCondition[0], new EditorJobs.myTaskCondition { strConditionTitle = "Mend the pier",
			myType = Press, idCondition = "PierBroken", countFormalAction = 1 } };	// the boat shows once its condition 1 is done
		q[Savings].QuestRepeat = true;			// RepeatQuest counts the gold; the third award grows with the location
		q[Savings].ListFinishAwards = new[] { q[Savings].ListFinishAwards[0], q[Savings].ListFinishAwards[1], Award(GameResources.Food, 10) };
		int[] chain = { (int)IdentifierQuest.inspectMansWounded, (int)IdentifierQuest.instalUpTents, (int)IdentifierQuest.instalStorage, Berries,
			(int)IdentifierQuest.replenishmentFood, (int)IdentifierQuest.researchMine, FishCatch, Dough, Signal, BalloonFlight, (int)IdentifierQuest.attacsCritEnemy,
			(int)IdentifierQuest.minigameRepairRadio, (int)IdentifierQuest.researchMineLoc2, (int)IdentifierQuest.minigamePuzzleGame,
			(int)IdentifierQuest.minigameObelisk, Rocks, (int)IdentifierQuest.buyBaloonLoc4, (int)IdentifierQuest.evilAttacs };
		for (int i = 0; i < chain.Length - 1; i++) q[chain[i]].NextQuest = new int[] { chain[i + 1] };
		q[(int)IdentifierQuest.instalStorage].NextQuest = new int[] { Berries, Savings };
		q[(int)IdentifierQuest.replenishmentFood].NextQuest = new int[] { (int)IdentifierQuest.researchMine, (int)IdentifierQuest.collectedCrash };	// the wreckage and its detector run beside the chain
		q[(int)IdentifierQuest.collectedCrash].NextQuest = new int[] { (int)IdentifierQuest.instalWaveDetectorCrash };
		q[(int)IdentifierQuest.instalWaveDetectorCrash].NextQuest = new int[] { (int)IdentifierQuest.repairWaveDetector };
		q[BalloonFlight].NextQuest = new int[] { (int)IdentifierQuest.RepairPierBroken, (int)IdentifierQuest.attacsCritEnemy };	// the boat (it shows at a location start once the pier is mended), the boxes
		q[(int)IdentifierQuest.RepairPierBroken].NextQuest = new int[] { Boxes };				// and the goods are side quests: the snake's quest follows the balloon's
		q[Boxes].NextQuest = new int[] { Goods };
		return q;
	}

	// a shop cell of a quest: it waits for the quest's accept; bought without a building, it does the quest's open condition
	static ControlCellShop ForQuest(ControlCellShop cell, IdentifierQuest id)
	{
		Set(cell, "myIdQuest", id);
		return cell;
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
