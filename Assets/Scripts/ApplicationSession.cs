/// <summary>
/// What a run of the game shares: room flags, the views and the dynamic content.
/// </summary>
public class ApplicationSession
{
    public RoomsDatabase roomsDatabase;
    public ViewManager viewManager;
    public DynamicContentData dynamicContentData;
}
