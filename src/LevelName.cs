/*
 * Numbers eight levels consecutively from zero, Level1 as 0.
 */
using UnityEngine;

public enum LevelName{
	Level1 = 0,
	Level2 = 1,
	Level3 = 2,
	Level4 = 3,
	Level5 = 4,
	Level6 = 5,
	Level7 = 6,
	Level8 = 7
}
