/*
 * A button for one supported language that doubles as a selected/unselected indicator. On click it
 * sets Globalizer's language, then refreshes every GlobalizerText, LanguageSpecificContent and
 * ScrollableTextArea, and updates the dialogue font. It also reloads the dynamic content for the
 * new language from the cache and resets the start-menu scroll. SetState plays the down sequence
 * on select and the up sequence on unselect, and only when the state actually changes.
 */
using System;
using Hello.Validation;
using CalmefenSequences;
using UnityEngine;

public class LanguageSelectButton : Button
{
	public enum State
	{
		UNSELECTED,
		SELECTED
	}

	public State state;

	[SerializeField]
	private CalmefenSequencePlayer manualDownSequencePlayer;

	[SerializeField]
	private CalmefenSequencePlayer manualUpSequencePlayer;

	private ViewManager _viewManager;
	private ViewRoomDialogue _dialogue;
	private ViewStartMenu _startMenu;

	[SupportedLanguage]
	public string language = string.Empty;

	protected override void OnValidateGUIElement(ValidationResultHandler pResultHandler)
	{
		manualDownSequencePlayer = this.GetElement<CalmefenSequencePlayer>("/# Sequences #/ManualDown");
		manualUpSequencePlayer = this.GetElement<CalmefenSequencePlayer>("/# Sequences #/ManualUp");
	}

	void Start()
	{
		// A button whose language is already current starts selected and plays its down sequence.
		if (language.Equals(Globalizer.CurrentLanguage))
		{
			SetState(State.SELECTED);
		}
		// The view references are resolved here, and OnClick relies on them, so clicks before
		// Start would fail.
		_viewManager = GameObject.FindObjectOfType<ViewManager>();
		_dialogue = _viewManager.GetView<ViewRoomDialogue>();
		_startMenu = _viewManager.GetView<ViewStartMenu>();
	}

	public void SetState(State pNewState)
	{
		if (state == pNewState)
		{
			return;
		}

		if (state == State.UNSELECTED && pNewState == State.SELECTED)
		{
			manualDownSequencePlayer.Play();
		}
		else if (state == State.SELECTED && pNewState == State.UNSELECTED)
		{
			manualUpSequencePlayer.Play();
		}
		state = pNewState;
	}

	protected override void OnClick()
	{
		base.OnClick();
		UpdateLanguage();
		// The scroll reset happens after the language update, once the text lengths have been
		// recomputed.
		_startMenu.scrollableArea.Value = _startMenu.startScrollPercentage;
	}

	private void UpdateLanguage()
	{
		if (SupportedLanguages.IsSupported(language))
		{
			// Re-selecting the current language returns early, so dynamic content is not cleared
			// and reloaded for nothing.
			if (language.Equals(Globalizer.CurrentLanguage))
			{
				Debug.LogWarning("Trying to switch to the currently set language: " + Globalizer.CurrentLanguage);
				return;
			}
			Globalizer.CurrentLanguage = language;
			Globalizer.LoadLanguage(language);

			// Update GlobalizerText
			var localizedTexts = Resources.FindObjectsOfTypeAll(typeof(GlobalizerText)) as GlobalizerText[];
			foreach (GlobalizerText localizedText in localizedTexts)
			{
				localizedText.UpdateLanguageAndFont();
			}

			// Update LanguageSpecificContent
			var localizedContents = Resources.FindObjectsOfTypeAll(typeof(LanguageSpecificContent)) as LanguageSpecificContent[];
			foreach (var localizedContent in localizedContents)
			{
				localizedContent.UpdateToLanguage();
			}

			_dialogue.UpdateFont();
			UpdateDynamicContent();

			// Update ScrollableTextAreas
			var scrollableTexts = Resources.FindObjectsOfTypeAll(typeof(ScrollableTextArea)) as ScrollableTextArea[];

			foreach (var scrollableText in scrollableTexts)
			{
				scrollableText.UpdateContentLength();
			}
		}
		else
		{
			Debug.LogWarning(string.Format("Cannot switch to \"{0}\" because it is not a supported language. Current language is \"{1}\"", language, Globalizer.CurrentLanguage));
		}
	}

	private void UpdateDynamicContent()
	{
		// Clear old content
		_startMenu.session.dynamicContentData.ClearContent();

		// Load new dynamic content data from new language
		_startMenu.dynamicContentLoader.LoadFromCache();

		// Hide button
		_startMenu.dynamicContentButton.Hide();

		// Wait until new dynamic content is done loading, and then update the dynamic content button
		_startMenu.dynamicContentLoaderChain.Clear();
		// The story buttons show the new language's locks once they are applied.
		_startMenu.dynamicContentLoaderChain.WaitUntil(() => { return _startMenu.session.dynamicContentData.isLoaded; } );
		// Story locks are applied as soon as the dates are parsed, before the image has
		// downloaded.
		_startMenu.dynamicContentLoaderChain.AddAction(() => { _startMenu.UpdateLockedStoryButtons(_startMenu.session); } );
		// The button comes back only once a texture exists; if the image never loads, the button
		// stays hidden.
		_startMenu.dynamicContentLoaderChain.WaitUntil(() => { return _startMenu.session.dynamicContentData.HasContent(); } );
		_startMenu.dynamicContentLoaderChain.AddAction(() => {
                                                           _startMenu.SetDynamicContentData(_startMenu.session.dynamicContentData);
   														   _startMenu.dynamicContentButton.TransitionIn();
		});
	}
}
