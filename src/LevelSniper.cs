using UnityEngine;

/// <summary>
/// Holds no state and does nothing each frame.
/// </summary>
public class LevelSniper : MonoBehaviour {

    void Start()
    {
    }
	void Update () {
	
	}
}
