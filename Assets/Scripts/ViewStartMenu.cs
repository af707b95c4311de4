/*
 * Builds the start menu's objects while validating, finding or making each one by path. It lays
 * out a story button per story, two to a row, inside the scroll content, with the dynamic content
 * button beside them. A button for each language after the first and the two mute buttons share
 * one row above. Show greys out locked stories using the session field, and Update advances the
 * dynamic content loader chain each frame.
 */
using Hello.Validation;
using RenvaTra.ChainReaction;
using UnityEngine;

/// <summary>
/// The start menu: a story button for each story in a scroll area with the dynamic content button,
/// a button for each supported language and the mute buttons, in rows in front of the scroll area.
/// </summary>
public class ViewStartMenu : View
{
    /// <summary>
    /// The path ends in a slash, so a name appended to it lands directly under Content.
    /// </summary>
    private const string CONTENT = "ScrollArea/Background/Content/";

    public ApplicationSession session;
    public StartMenuScrollableArea scrollableArea;
    public float startScrollPercentage;
    public DynamicContentLoader dynamicContentLoader;
    public DynamicContentButton dynamicContentButton;
    public ChainReaction dynamicContentLoaderChain = new ChainReaction();
    public StoryButton[] storyButtons = new StoryButton[RoomsDatabase.STORIES];

    protected override void OnValidateComponent(ValidationResultHandler pResultHandler)
    {
        base.OnValidateComponent(pResultHandler);

        // The scroll area comes before the buttons inside it: they look it up when enabled.
        var area = GetElement<NonClickableScrollableArea>("ScrollArea");
        area.scrollTravelledPercentLimit = 0.05f;
        area.backgroundUIItem = GetElement<tk2dUIItem>("ScrollArea/Background");
        area.backgroundUIItem.registerPressFromChildren = true;
        area.backgroundUIItem.GetComponent<BoxCollider2D>().size = new Vector2(20f, 12f);
        area.backgroundUIItem.transform.localPosition = new Vector3(0f, 0f, 1f);
        area.contentContainer = GetElement<Transform>("ScrollArea/Background/Content");
        // Background sits at local z 1 and Content, its child, at -1, so the content lies at the
        // area's own depth, one unit below the background's z.
        area.contentContainer.localPosition = new Vector3(0f, 0f, -1f);
        scrollableArea = area;

        for (int i = 0; i < RoomsDatabase.STORIES; i++)
        {
            // The story number is padded to two digits: i = 0 gives ".../Content/Story01" and i =
            // 9 gives "Story10".
            var path = string.Format(CONTENT + "Story{0:00}", i + 1);
            GetElement<GlobalizerTextStoryButton>(path + "/Title").globalizerKey = string.Format("Story-{0}-Title", i + 1);
            storyButtons[i] = GetElement<StoryButton>(path);
            storyButtons[i].storyID = i + 1;
            // The buttons form two columns with rows 2 units apart: x is -2 for even i and 2 for
            // odd i, so i = 3 lands at (2, 2, 0).
            storyButtons[i].transform.localPosition = new Vector3(4f * (i % 2) - 2f, 4f - 2f * (i / 2), 0f);
        }

        dynamicContentButton = GetElement<DynamicContentButton>(CONTENT + "DynamicContent");
        dynamicContentButton.transform.localPosition = new Vector3(6f, 4f, 0f);

        // The loop starts at 1, so languages[0] gets no button; i = 1 stands at x -8 and each
        // following language 2 units further right.
        for (int i = 1; i < SupportedLanguages.languages.Length; i++)
        {
            var language = SupportedLanguages.languages[i];
            var button = GetElement<LanguageSelectButton>("Languages/" + language);
            button.language = language;
            button.onClick = OnClickLanguage;
            button.transform.localPosition = new Vector3(2f * i - 10f, 8f, -1f);
        }

        AddMuteButton("Music", MuteButton.Channels.MUSIC, 7f);
        AddMuteButton("Effects", MuteButton.Channels.EFFECTS, 9f);
    }

    private void AddMuteButton(string pName, MuteButton.Channels pChannel, float pX)
    {
        // The icons stand before the button, which finds them while it validates.
        GetElement<MeshRenderer>("Mute/" + pName + "/muted").enabled = false;
        // This is called only so the unmuted icon exists; its renderer is left as it is.
        GetElement<MeshRenderer>("Mute/" + pName + "/unmuted");
        var button = GetElement<MuteButton>("Mute/" + pName);
        button.channelEnum = pChannel;
        button.transform.localPosition = new Vector3(pX, 8f, -1f);
    }

    /// <summary>
    /// The tapped language's button becomes selected and the one that was selected unselected.
    /// </summary>
    private void OnClickLanguage(Button pButton)
    {
        foreach (var button in GetComponentsInChildren<LanguageSelectButton>())
        {
            // Buttons are compared by reference, and only active language buttons are visited, so
            // an inactive one keeps its state.
            button.SetState(button == pButton ? LanguageSelectButton.State.SELECTED : LanguageSelectButton.State.UNSELECTED);
        }
    }

    private void Update()
    {
        dynamicContentLoaderChain.Update();
    }

    public override void Show()
    {
        base.Show();
        // This reads the session field, so the field must be assigned before the view is shown.
        UpdateLockedStoryButtons(session);
    }

    public void SetDynamicContentData(DynamicContentData pData)
    {
        dynamicContentButton.buttonURL = pData.GetURL();
        // Reading material gives this renderer its own material instance, so the texture changes
        // this button only.
        dynamicContentButton.GetComponent<MeshRenderer>().material.mainTexture = pData.GetTexture();
    }

    public void UpdateLockedStoryButtons(ApplicationSession pSession)
    {
        foreach (var button in storyButtons)
        {
            bool locked = pSession.roomsDatabase.CheckStoryLocked(button.storyID);
            button.state = locked ? StoryButton.StoryButtonState.LOCKED : StoryButton.StoryButtonState.UNLOCKED;
            // Locked stories are tinted mid grey, 0.5 on each colour channel, and unlocked ones
            // white.
            button.buttonBackground.material.SetColor("_Color", locked ? new Color(0.5f, 0.5f, 0.5f, 1f) : Color.white);
        }
    }
}
