/*
 * Declares the shared enums for gestures, tutorial tips, path orientation, wrap and end-point
 * modes, game state and label language. None sets explicit values, so reordering changes their
 * numbers.
 */
using UnityEngine;

public enum Gesture{
	none,up,down,left,right,click
}

public enum TutorialType
{
	slide,
	jump,
	turn,
	tilt,
	collectTreasure
}

public enum eOrientationMode {
	NODE, TANGENT
}

public enum eWrapMode
{
	ONCE, LOOP	
}

public enum eEndPointsMode
{
	AUTO,
	AUTOCLOSED,
	EXPLICIT
}

public enum GameState
{
	initing,normal,idle,dead,pause,levelEnd
}

public enum LabelLanguage
{
	english,chinese,korea,japanese,russia,spain
}
