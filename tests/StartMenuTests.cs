/*
 * Tests the start menu after booting BootScene: story buttons locked by downloaded unlock dates,
 * the dynamic content button and age check, language switching and its persistence, mute buttons,
 * scrolling, and the fallback to bundled settings. Tests that need content call Serve with JSON
 * from Settings before the boot, and the loader's result is checked through the player prefs
 * cache, button states and log lines. Some tests call EngineHost.Reset and boot again to show what
 * a later launch picks up from saved prefs.
 */
using System.Linq;
using RalneTor;
using UnityEngine;
using Xunit;

public class StartMenuTests : GameHost
{
    private string Settings(string pDates)
    {
        // Builds content with a single "english" node; pDates is a comma-separated list of unlock
        // dates, one per story in order.
        return "{ \"english\": { \"dynamic_content_url\": \"https://shop.example/\", \"dynamic_content_image\": \""
            + ImageUrl + "\", \"unlock_story_dates\": \"" + pDates + "\" } }";
    }

    private void BootWithContent()
    {
        // Only the fourth date lies in the future, so only story 4 should lock. The wait ends once
        // the content button has loaded and is showing.
        Serve(Settings("0,0,0,2999-01-01,0,0,0,0,0,0"));
        Application.LoadLevel("BootScene");
        RunUntil(() => StartMenu.dynamicContentButton.state == DynamicContentButton.State.SHOWING);
    }

    [Fact]
    public void BootShowsStoryButtonsLockedByTheDownloadedDatesAndTheContentButton()
    {
        BootWithContent();

        var menu = StartMenu;
        Assert.Equal(View.State.SHOWING, menu.state);
        // Ten buttons with ids 1 to 10, and the cache holds the served text unchanged.
        Assert.Equal(Enumerable.Range(1, 10), menu.storyButtons.Select(b => b.storyID));
        Assert.Equal(StoryButton.StoryButtonState.LOCKED, menu.storyButtons[3].state);
        Assert.All(menu.storyButtons.Where(b => b.storyID != 4), b => Assert.Equal(StoryButton.StoryButtonState.UNLOCKED, b.state));
        Assert.Equal("The Drum", menu.storyButtons[0].GetComponentInChildren<tk2dTextMesh>().text);
        Assert.Equal("english", PlayerPrefs.GetString(Globalizer.defaultLanguageKey));
        Assert.Equal(Settings("0,0,0,2999-01-01,0,0,0,0,0,0"), PlayerPrefs.GetString("dynamicContentCache"));
        Assert.Equal("https://shop.example/", menu.dynamicContentButton.buttonURL);
        Assert.True(menu.dynamicContentButton.gameObject.activeInHierarchy);
        Assert.DoesNotContain(log, l => l.StartsWith("Error"));
    }

    [Fact]
    public void LoaderFallsBackToTheBundledSettingsOfflineAndOnTimeout()
    {
        // With nothing served, the bundled default_settings text is cached, no timeout is logged,
        // and the content button stays inactive.
        Boot();
        var defaults = ((TextAsset)Resources.Load("default_settings", typeof(TextAsset))).text;
        Assert.Equal(defaults, PlayerPrefs.GetString("dynamicContentCache"));
        Assert.DoesNotContain(log, l => l.Contains("Timeout"));
        Assert.False(StartMenu.dynamicContentButton.gameObject.activeSelf);

        EngineHost.Reset();
        Serve(Settings("0"));
        // After the reset the settings URL points to a missing file, so the served content is
        // never read: after 5 s a timeout warning appears, the defaults are cached, and every
        // story is unlocked.
        EngineHost.RedirectUrl(SettingsUrl, "file:///nowhere/settings.json");
        Boot();
        Run(5f);
        Assert.Contains("Warning: Timeout when attempting to fetch dynamic content.", log);
        Assert.Equal(defaults, PlayerPrefs.GetString("dynamicContentCache"));
        Assert.All(StartMenu.storyButtons, b => Assert.Equal(StoryButton.StoryButtonState.UNLOCKED, b.state));
    }

    [Fact]
    public void LanguageButtonSwitchesTextsScrollAndNextLaunch()
    {
        Boot();
        var menu = StartMenu;
        var buttons = menu.GetComponentsInChildren<LanguageSelectButton>();
        // The buttons match SupportedLanguages.languages minus its first entry. The scroll is
        // moved to 0.5 so the switch can be seen resetting it to 0.
        Assert.Equal(SupportedLanguages.languages.Skip(1), buttons.Select(b => b.language));
        Assert.Equal(LanguageSelectButton.State.SELECTED, buttons.Single(b => b.language == "english").state);
        menu.scrollableArea.Value = 0.5f;

        Tap(buttons.Single(b => b.language == "danish"));

        Assert.Equal("danish", Globalizer.CurrentLanguage);
        Assert.Equal(LanguageSelectButton.State.SELECTED, buttons.Single(b => b.language == "danish").state);
        Assert.Equal(LanguageSelectButton.State.UNSELECTED, buttons.Single(b => b.language == "english").state);
        // The exact shown texts are pinned, including the raw key for story 3.
        Assert.Equal("Trommen", menu.storyButtons[0].GetComponentInChildren<tk2dTextMesh>().text);
        Assert.Equal("Bedtime", menu.storyButtons[1].GetComponentInChildren<tk2dTextMesh>().text);
        Assert.Equal("Story-3-Title", menu.storyButtons[2].GetComponentInChildren<tk2dTextMesh>().text);
        Assert.Equal(0f, menu.scrollableArea.Value);
        Assert.Equal("danish", menu.session.dynamicContentData.language);

        // A fresh boot must take danish from player prefs and log that it did.
        EngineHost.Reset();
        Boot();
        Assert.Equal("danish", Globalizer.CurrentLanguage);
        Assert.Contains("Log: Fetched language from player prefs: \"danish\"", log);
    }

    [Fact]
    public void StoryThatTheNewLanguageLocksIsLockedAfterTheSwitch()
    {
        // English locks story 2 and Swedish does not; the boot starts in Swedish from the saved
        // pref.
        Serve("{ \"english\": { \"dynamic_content_url\": \"\", \"dynamic_content_image\": \"\", \"unlock_story_dates\": \"0,2999-01-01\" },"
            + " \"swedish\": { \"dynamic_content_url\": \"\", \"dynamic_content_image\": \"\", \"unlock_story_dates\": \"0,0\" } }");
        PlayerPrefs.SetString(Globalizer.defaultLanguageKey, "swedish");
        Application.LoadLevel("BootScene");
        RunUntil(() => StartMenu.session.dynamicContentData.isLoaded);
        Run(0.1f);
        var story2 = StartMenu.storyButtons[1];
        Assert.Equal(StoryButton.StoryButtonState.UNLOCKED, story2.state);

        // After switching to English the old state no longer holds: the tap opens no room and the
        // button shows locked.
        Tap(StartMenu.GetComponentsInChildren<LanguageSelectButton>().Single(b => b.language == "english"));
        Tap(story2);

        Assert.Null(Room);
        Assert.Equal(StoryButton.StoryButtonState.LOCKED, story2.state);
    }

    [Fact]
    public void LanguageAndMuteRowsTakeTheTapsOverScrolledStoryButtons()
    {
        Boot();
        var menu = StartMenu;
        // The scroll is set again before the second tap because a language switch resets it; with
        // the list scrolled, both taps must reach the language and mute rows, and no room opens.
        menu.scrollableArea.Value = 0.4f;
        Tap(menu.GetComponentsInChildren<LanguageSelectButton>().Single(b => b.language == "finnish"));
        menu.scrollableArea.Value = 0.4f;
        Tap(menu.GetComponentsInChildren<MuteButton>().Single(b => b.channelEnum == MuteButton.Channels.MUSIC));

        Assert.Null(Room);
        Assert.Equal("finnish", Globalizer.CurrentLanguage);
        Assert.True(Hello.Audio.Music.Mute);
    }

    [Fact]
    public void LanguageButtonIgnoresTheCurrentAndUnsupportedLanguages()
    {
        Boot();
        var buttons = StartMenu.GetComponentsInChildren<LanguageSelectButton>();
        Tap(buttons.Single(b => b.language == "english"));
        var russian = buttons.Single(b => b.language == "russian");
        // Renaming the button's language makes it unsupported; both taps are refused with
        // warnings, and the language stays english.
        russian.language = "klingon";
        Tap(russian);

        Assert.Equal("english", Globalizer.CurrentLanguage);
        Assert.Contains(log, l => l.StartsWith("Warning: Trying to switch to the currently set language"));
        Assert.Contains(log, l => l.StartsWith("Warning: Cannot switch to \"klingon\""));
    }

    [Fact]
    public void MuteButtonTogglesItsChannelAndIcons()
    {
        Boot();
        var music = StartMenu.GetComponentsInChildren<MuteButton>().Single(b => b.channelEnum == MuteButton.Channels.MUSIC);
        var muted = music.transform.Find("muted").GetComponent<Renderer>();
        var unmuted = music.transform.Find("unmuted").GetComponent<Renderer>();

        // Only the music channel toggles, and exactly one of the two icon renderers is enabled.
        Tap(music);
        Assert.True(Hello.Audio.Music.Mute);
        Assert.False(Hello.Audio.Effects.Mute);
        Assert.Equal((true, false), (muted.enabled, unmuted.enabled));

        Tap(music);
        Assert.False(Hello.Audio.Music.Mute);
        Assert.Equal((false, true), (muted.enabled, unmuted.enabled));

        // Music is muted without the button; the next tap unmutes it, so the button follows the
        // channel's actual state rather than its own last toggle.
        Hello.Audio.Music.Mute = true;
        Tap(music);
        Assert.False(Hello.Audio.Music.Mute);
        Assert.Equal((false, true), (muted.enabled, unmuted.enabled));
    }

    [Fact]
    public void AgeCheckOpensTheLinkAfterThreeFingersForThreeSeconds()
    {
        BootWithContent();
        var ageCheck = Views.GetView<ViewAgeVerification>();

        Tap(StartMenu.dynamicContentButton);
        Assert.Equal(View.State.SHOWING, ageCheck.state);
        Assert.Equal("https://shop.example/", ageCheck.URL);
        // Three held fingers must open the link between 2.9 and 3.1 s and then hide the view.
        EngineHost.SetTouches(Finger(1, TouchPhase.Stationary), Finger(2, TouchPhase.Stationary), Finger(3, TouchPhase.Stationary));
        Run(2.9f);
        Assert.DoesNotContain(log, l => l.StartsWith("OpenURL"));
        Run(0.2f);

        Assert.Contains("OpenURL: https://shop.example/", log);
        Assert.Equal(View.State.HIDING, ageCheck.state);
    }

    [Fact]
    public void AgeCheckClosesWhenAFingerLiftsOrAFourthComes()
    {
        BootWithContent();
        var ageCheck = Views.GetView<ViewAgeVerification>();

        Tap(StartMenu.dynamicContentButton);
        // A lifted finger hides the view within 0.1 s; with touches cleared and reopened, a fourth
        // finger also hides it, and no link opens even after 4 s.
        EngineHost.SetTouches(Finger(1, TouchPhase.Stationary), Finger(2, TouchPhase.Stationary), Finger(3, TouchPhase.Ended));
        Run(0.1f);
        Assert.Equal(View.State.HIDING, ageCheck.state);

        EngineHost.SetTouches();
        Tap(StartMenu.dynamicContentButton);
        EngineHost.SetTouches(Finger(1, TouchPhase.Stationary), Finger(2, TouchPhase.Stationary), Finger(3, TouchPhase.Stationary), Finger(4, TouchPhase.Began));
        Run(4f);
        Assert.Equal(View.State.HIDING, ageCheck.state);
        Assert.DoesNotContain(log, l => l.StartsWith("OpenURL"));
    }

    [Fact]
    public void DraggingTheScrollAreaScrollsWithoutClickingTheButtonUnderThePress()
    {
        BootWithContent();
        // The press starts on the content button, but a 3-unit upward drag must scroll past 0.2
        // and leave the age check hidden.
        var from = ScreenPoint(StartMenu.dynamicContentButton);

        Drag(from, from + new Vector3(0f, 3f, 0f));

        Assert.True(StartMenu.scrollableArea.Value > 0.2f);
        Assert.Equal(View.State.HIDING, Views.GetView<ViewAgeVerification>().state);
    }

    [Fact]
    public void DynamicContentDatesLockOnlyStoriesAhead()
    {
        Boot();
        var session = StartMenu.session;
        // SetContent returns an enumerator that is drained here by hand. "English" still finds the
        // "english" node. Of the four dates, only the future yyyy-mm-dd one locks its story; the
        // day-first one leaves story 4 unlocked.
        var data = new DynamicContentData(session);
        var content = JSONNode.CreateFromString("{ \"english\": { \"dynamic_content_url\": \"\", \"dynamic_content_image\": \"\", \"unlock_story_dates\": \"0,2000-01-31,2999-01-01,31/01/2999\" } }");

        var steps = data.SetContent("English", content);
        while (steps.MoveNext())
        {
        }

        Assert.True(data.isLoaded);
        Assert.Equal(new[] { false, false, true, false }, Enumerable.Range(1, 4).Select(session.roomsDatabase.CheckStoryLocked));

        var other = new DynamicContentData(session);
        // With no node for the language, loading still ends with isLoaded set and a warning
        // logged.
        steps = other.SetContent("swedish", content);
        while (steps.MoveNext())
        {
        }
        Assert.True(other.isLoaded);
        Assert.Contains("Warning: Dynamic content JSON file does not contain node for language: swedish", log);
    }

    [Fact]
    public void LanguageSettingsPicksArgumentThenSavedThenSystemThenEnglish()
    {
        // An explicit language wins; Unknown gives danish again, the language chosen by the
        // construction before it.
        Assert.Equal("danish", new LanguageSettings("danish").CurrentLanguage);
        Assert.Equal("danish", new LanguageSettings(SupportedLanguages.Unknown).CurrentLanguage);

        // A saved unsupported language falls through to the system language, and with the system
        // also Unknown the result is english; the system language is restored afterwards.
        PlayerPrefs.SetString(Globalizer.defaultLanguageKey, "klingon");
        var system = Application.systemLanguage;
        Application.systemLanguage = SystemLanguage.Finnish;
        Assert.Equal("finnish", new LanguageSettings(null).CurrentLanguage);
        Application.systemLanguage = SystemLanguage.Unknown;
        PlayerPrefs.SetString(Globalizer.defaultLanguageKey, "klingon");
        Assert.Equal("english", new LanguageSettings(string.Empty).CurrentLanguage);
        Application.systemLanguage = system;
        Assert.Equal("english", Globalizer.CurrentLanguage);
    }
}
