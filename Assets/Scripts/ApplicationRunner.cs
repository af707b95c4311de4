/*
 * Awake wires the session, views and button callbacks once, and Start either opens the start menu
 * or enters a room handed over through RoomPortal. Room changes run on _flow, which Update
 * advances each frame. EnterRoom and LeaveRoom both clear it first, so a newer transition drops
 * any step still pending from an earlier one. _room holds the room entered last, and the
 * navigation callbacks read it.
 */
using RenvaTra.ChainReaction;
using UnityEngine;

/// <summary>
/// The program's start (BootScene): makes the session with its views, picks the language, loads
/// the dynamic content and shows the start menu, or enters the room scene opened directly. A tap
/// on an unlocked story runs its rooms one after the other and returns to the start menu.
/// </summary>
public class ApplicationRunner : MonoBehaviour
{
    public string languageOverride = string.Empty;
    public float dynamicContentTimeout = 5f;

    private ApplicationSession _session;
    private ViewManager _views;
    private ViewStartMenu _startMenu;
    private ViewRoomNavigation _navigation;
    private BaseRoom _room;
    private readonly ChainReaction _flow = new ChainReaction();

    private void Awake()
    {
        // The runner has to outlive Application.LoadLevel, since EnterRoom loads each room's scene
        // while this object keeps driving the flow.
        DontDestroyOnLoad(gameObject);
        new LanguageSettings(languageOverride);

        _session = new ApplicationSession();
        _session.roomsDatabase = ScriptableObject.CreateInstance<RoomsDatabase>();
        _session.dynamicContentData = new DynamicContentData(_session);
        var views = new GameObject("ViewManager");
        views.transform.parent = transform;
        _views = _session.viewManager = views.AddComponent<ViewManager>();

        _startMenu = _views.GetView<ViewStartMenu>();
        _startMenu.session = _session;
        _startMenu.dynamicContentLoader = gameObject.AddComponent<DynamicContentLoader>();
        foreach (var button in _startMenu.storyButtons)
        {
            button.session = _session;
            button.onClick = OnClickStory;
        }

        _views.GetView<ViewRoomDialogue>().UpdateFont();
        _navigation = _views.GetView<ViewRoomNavigation>();
        // The next button asks the current room's info for its successor; a null result sends
        // LeaveRoom down the path back to the start menu.
        _navigation.nextButton.onClick = pButton => LeaveRoom(_room.info.Next());
        _navigation.homeButton.onClick = pButton => LeaveRoom(null);
    }

    private void Start()
    {
        _startMenu.dynamicContentLoader.Load(_session, dynamicContentTimeout);
        var chain = _startMenu.dynamicContentLoaderChain;
        // These steps run on the start menu's own chain. Lock states refresh once loading has
        // finished, and the dynamic content button appears only after HasContent returns true.
        chain.WaitUntil(() => _session.dynamicContentData.isLoaded);
        chain.AddAction(() => _startMenu.UpdateLockedStoryButtons(_session));
        chain.WaitUntil(_session.dynamicContentData.HasContent);
        chain.AddAction(() =>
        {
            _startMenu.SetDynamicContentData(_session.dynamicContentData);
            _startMenu.dynamicContentButton.TransitionIn();
        });

        if (RoomPortal.roomInfo != null)
        {
            var info = RoomPortal.roomInfo;
            // Cleared before entering, so the handed-over room is used only once.
            RoomPortal.roomInfo = null;
            EnterRoom(info);
        }
        else
        {
            _views.AddToActiveViews<ViewStartMenu>();
        }
    }

    private void Update()
    {
        _flow.Update();
    }

    private void OnClickStory(Button pButton)
    {
        var button = (StoryButton)pButton;
        // A tap on a locked story does nothing; otherwise the story starts at room 1.
        if (_session.roomsDatabase.CheckStoryLocked(button.storyID))
        {
            return;
        }
        var info = new RoomInfo();
        info.Create(button.storyID, 1);
        _views.RemoveFromActiveViews<ViewStartMenu>();
        EnterRoom(info);
    }

    private void EnterRoom(RoomInfo pInfo)
    {
        Application.LoadLevel(pInfo.scene);
        // The room found in the loaded scene gets its info, the session and the completion
        // callback before Load starts.
        _room = (BaseRoom)FindObjectOfType(typeof(BaseRoom));
        _room.info = pInfo;
        _room.session = _session;
        _room.OnObjectivesComplete = OnObjectivesComplete;
        _room.Load();

        _flow.Clear();
        _flow.WaitUntil(() => _room.isLoaded);
        _flow.AddAction(() =>
        {
            _views.AddToActiveViews<ViewRoomNavigation>();
            // The next button stays hidden until OnObjectivesComplete marks the room as run and
            // shows it.
            _navigation.nextButton.gameObject.SetActive(false);
            _views.GetView<ViewRoomDialogue>().ShowDialogue(_room);
            _room.EnterRoom();
            _room.PrepareReadyRoom();
        });
    }

    private void OnObjectivesComplete()
    {
        _session.roomsDatabase.SetRoomHasRun(_room.info.storyID, _room.info.roomID, true);
        _navigation.nextButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// Leaves the room a second after it was told; then the next room, or the start menu.
    /// </summary>
    private void LeaveRoom(RoomInfo pNext)
    {
        // Captured because EnterRoom replaces _room inside the delayed step, and the closure must
        // still finish the room being left.
        var room = _room;
        _navigation.nextButton.gameObject.SetActive(false);
        room.AboutToLeaveRoom();

        _flow.Clear();
        _flow.AddDelay(1f);
        _flow.AddAction(() =>
        {
            room.LeaveRoom();
            room.LeftRoom();
            if (pNext != null)
            {
                EnterRoom(pNext);
                return;
            }
            // On the way home no new scene is loaded, so the old room's object is destroyed here.
            Destroy(room.gameObject);
            _views.RemoveFromActiveViews<ViewRoomDialogue>();
            _views.RemoveFromActiveViews<ViewRoomNavigation>();
            _views.AddToActiveViews<ViewStartMenu>();
        });
    }
}
