using UnityEngine;

public class Exit : MonoBehaviour {

	// set by a scene before it loads the next one
	public static bool stopAtLoading;
}
