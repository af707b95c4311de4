using UnityEngine;

/// <summary>
/// Tina singing and moving; taps push her once her TapGiveVelocity is handed the view manager.
/// </summary>
[RequireComponent(typeof(TapGiveVelocity))]
public class TinaFrontMovesController : BaseCharacterController
{
}
