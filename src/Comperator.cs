using UnityEngine;

/// <summary>
/// Has no members, so an instance holds no state.
/// </summary>
class Comperator {
}
