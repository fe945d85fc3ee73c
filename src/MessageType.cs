using UnityEngine;

/// <summary>
/// Indexes of the fixed messages of MessageControl.Show(int).
/// </summary>
public class MessageType {
	public const int moreGold = 6;	// not enough gold
}
