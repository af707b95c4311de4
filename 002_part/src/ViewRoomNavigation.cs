/// <summary>
/// The navigation shown over a room.
/// </summary>
public class ViewRoomNavigation : View
{
}
