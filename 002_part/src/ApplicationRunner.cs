using UnityEngine;

/// <summary>
/// The program's start (BootScene): makes the session with its views, picks the language, loads
/// the dynamic content and shows the start menu.
/// </summary>
public class ApplicationRunner : MonoBehaviour
{
    public string languageOverride = string.Empty;
    public float dynamicContentTimeout = 5f;

    private ApplicationSession _session;
    private ViewStartMenu _startMenu;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        new LanguageSettings(languageOverride);

        _session = new ApplicationSession();
        _session.roomsDatabase = ScriptableObject.CreateInstance<RoomsDatabase>();
        _session.dynamicContentData = new DynamicContentData(_session);
        var views = new GameObject("ViewManager");
        views.transform.parent = transform;
        _session.viewManager = views.AddComponent<ViewManager>();

        _startMenu = _session.viewManager.GetView<ViewStartMenu>();
        _startMenu.session = _session;
        _startMenu.dynamicContentLoader = gameObject.AddComponent<DynamicContentLoader>();
        foreach (var button in _startMenu.storyButtons)
        {
            button.session = _session;
        }
    }

    private void Start()
    {
        _startMenu.dynamicContentLoader.Load(_session, dynamicContentTimeout);
        var chain = _startMenu.dynamicContentLoaderChain;
        chain.WaitUntil(() => _session.dynamicContentData.isLoaded);
        chain.AddAction(() => _startMenu.UpdateLockedStoryButtons(_session));
        chain.WaitUntil(_session.dynamicContentData.HasContent);
        chain.AddAction(() =>
        {
            _startMenu.SetDynamicContentData(_session.dynamicContentData);
            _startMenu.dynamicContentButton.TransitionIn();
        });

        _session.viewManager.AddToActiveViews<ViewStartMenu>();
    }
}
