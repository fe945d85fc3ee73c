/*
 * Events numbered from EnterDD at 0 to EndWater at 16, stored as int.
 */
using UnityEngine;



public enum VolumeDD: int {EnterDD=0, ClickToBox, ChangePlacesBoxes, Match3, Match4,Match5, GetBonus, ShootLight, BoomDinamite, BoomRocket, RocketFly, WorkDrill,WorkDisk,MineDeeper, HaveIron, HaveGold, EndWater}
