using UnityEngine;

public class GameModeSelect : MonoBehaviour {

	public int skillLockNumber;
}
