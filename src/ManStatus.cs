/*
 * Worker states count up from Zero at 0, with two explicit jumps.
 */
using UnityEngine;


public enum ManStatus {Zero=0, FreeWaitFriend, FreeGoToFriend, FreeFriendSpeak, FreeWalk, FreeToTent, FreeStay, GetBerry, GetMushroom, GetWater, Build, 
/// <summary>
/// The jumps leave 11 and 16 unused; GoToStorage is 17.
/// </summary>
Doctor=12, GetForest, GetNuts, GetGrass, GoToStorage=17, 
UpGradeBuild, ReSearch, Repair, Attack, Sick, 
GetResourcesStone, GetResourcesGrass, GetResources, GetQuestObject, FreeInTent, 
CutTree,BigIce,GetResourcesAic}
