/*
 * Fills a tk2d text mesh with the localized phrase for globalizerKey and the current font, then
 * notifies listeners. A subclass also refreshes the start menu's locked story buttons.
 */
using UnityEngine;
using System;
using Hello;
using Hello.Validation;

public class GlobalizerText : ValidatableMonoBehaviour
{
	public string globalizerKey = string.Empty;
	public TextSize textSize;
	[HideInInspector] public Action onUpdateLanguage;

	protected tk2dTextMesh textMesh;

	protected override void OnValidateComponent(ValidationResultHandler pResultHandler)
	{
		// UpdateLanguageAndFont relies on textMesh having been assigned here beforehand.
		textMesh = this.GetElement<tk2dTextMesh>("*");
	}

	#region Unity methods
	protected virtual void Start()
	{
		UpdateLanguageAndFont();
	}
	#endregion

	public virtual void UpdateLanguageAndFont()
	{
		textMesh.text = Globalizer.GetLocalizedPhrase(globalizerKey);
		// TextSize.Normal selects the normal font. Every other TextSize value falls through to the
		// large font.
		textMesh.font = textSize == TextSize.Normal ? Globalizer.CurrentFontNormal.data : Globalizer.CurrentFontLarge.data;
		// Commit is called after both text and font are set, so the mesh is rebuilt once with both
		// changes.
		textMesh.Commit();

		// This callback runs only after the mesh is committed, so listeners see the updated text.
		if(onUpdateLanguage != null) {
			onUpdateLanguage();
		}
	}
}

public class GlobalizerTextStoryButton : GlobalizerText
{
	public override void UpdateLanguageAndFont()
	{
        // The base call runs first, so this button's own text is already updated before the
        // locked-state refresh below.
        base.UpdateLanguageAndFont();

		// This expects the component to sit under a parent transform that may hold a StoryButton.
		var storyButton = transform.parent.GetComponent<StoryButton>();
        if (storyButton != null && storyButton.session != null)
		{
			storyButton.session.viewManager.GetView<ViewStartMenu>().UpdateLockedStoryButtons(storyButton.session);
		}
	}
}
