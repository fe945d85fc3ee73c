/*
 * Building kinds numbered by position; None sits at 4, not at the end.
 */
using UnityEngine;

public enum TypeHouse {Tent, Storage, Kitchen, Production, None, Mangal, Baloon, Detector, RustedDetector, Mine, GoldMine, RustedhCar, GoldPlant, Well, Barbequ,Lab,MineLoc2,IceCrack,IceRock,IronPr,QuestObject,MineLoc3,MicroPr,Gates}
