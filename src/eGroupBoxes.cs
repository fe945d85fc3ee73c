using UnityEngine;

/// <summary>
/// Active box kinds are 0-5, earth 10-11 and bonuses 20 and up. Gaps such as 25-26 are left unused.
/// </summary>
public enum eGroupBoxes {
	BoxZero=-1,
	BoxActive0=0,
	BoxActive1=1,
	BoxActive2=2,
	BoxActive3=3,
	BoxActive4=4,
	BoxActive5=5,
	BoxEarth10=10, 
	BoxEarth11=11,
	BoxBonus20_Dynamite=20,
	BoxBonus21_Bore=21,
	BoxBonus22_Rocket=22,
	BoxBonus23_Water=23,
	BoxBonus24_LightingPick=24,
	BoxBonus27_Shovel=27
}
