/// <summary>
/// A view transition step; the dynamic content button makes none.
/// </summary>
public class ViewTransitionChainEvent
{
}
