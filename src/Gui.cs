using UnityEngine;

/// <summary>
/// Timer looks this object up in the scene; nothing calls a member of it.
/// </summary>
public class Gui : MonoBehaviour {
}
