using UnityEngine;

// Start Moved Right/Left Direction of Enemy.
public enum StartDirection{
	/// <summary>
	/// Enemy's starting horizontal direction; MoveLeft is the default value 0.
	/// </summary>
	MoveLeft,
	MoveRight
}
