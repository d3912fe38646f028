using UnityEngine;

/// <summary>
/// The four physics states shared by the player, objects and UI. UI_Manager's stateImages follow
/// this order.
/// </summary>
public enum PhysicsState
{
    SOL = 0,
    LIQ = 1,
    GAS = 2,
    PLA = 3
}
