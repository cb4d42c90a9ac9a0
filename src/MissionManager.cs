using UnityEngine;

/// <summary>
/// The root of one mission's objects; gameplaymanager switches it on when that mission starts.
/// </summary>
public class MissionManager : MonoBehaviour {

}
