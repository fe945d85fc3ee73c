/*
 * Animation codes for men and snakes; each left and right pair shares one magnitude with opposite
 * signs, such as LeftUp 1 and RightUp -1.
 */
using UnityEngine;

public enum animManType {LeftUp=1,RightUp=-1,RightDown=2,LeftDown=-2,Right=3,Left=-3,Down=-4,Up=-5, Stay=-6, 
	GetResources=-7, Sick=8, Upgrade=9, Research=10, Building=-12, ManAttaksUpLeft=13, ManAttaksUpRight=-13,ManAttaksDownLeft=-14, 
	ManAttaksDownRight=14, Chatter=15, Doctor=-16,  Mining=17,Axing=18,
	/// <summary>
	/// Snake codes start at 21; the Loc3 variants use 26 to 28.
	/// </summary>
	SnakeIdle=21,SnakeRightDown=22,SnakeLeftDown=-22,SnakeLeftUp=23,SnakeRightUp=-23,SnakeAttaksDownRigth=24,SnakeAttaksDownLeft=-24,SnakeAttaksUpLeft=25,SnakeAttaksUpRigth=-25,
	SnakeIdleLoc3=26,SnakeAttaksDownRigthLoc3=27,SnakeAttaksDownLeftLoc3=-27,SnakeAttaksUpLeftLoc3=28,SnakeAttaksUpRigthLoc3=-28}
