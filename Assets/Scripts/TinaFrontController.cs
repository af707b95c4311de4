/// <summary>
/// Tina being given her things.
/// </summary>
public class TinaFrontController : BaseCharacterController
{
}
