/*
 * A start-menu story button with a lock state, an ID and character controllers. Validation
 * collects the YesNoController components under "Characters" and the background mesh.
 */
using Hello.Validation;
using UnityEngine;

public class StoryButton : ScrollableAreaButton
{
	public enum StoryButtonState
	{
		LOCKED,
		UNLOCKED
	}

	public StoryButtonState state = StoryButtonState.UNLOCKED;

	public YesNoController[] characters;
	public MeshRenderer buttonBackground;
	public Renderer[] otherRenderers;
	public ApplicationSession session;

	public int storyID { get; set; }

	protected override void OnValidateGUIElement(ValidationResultHandler pResultHandler)
	{
		Transform charactersTransform = transform.Find("Characters");

		// With no "Characters" child, characters keeps whatever value it already had.
		if (charactersTransform != null)
		{
			characters = charactersTransform.GetComponentsInChildren<YesNoController>();
		}

		buttonBackground = this.GetElement<MeshRenderer>("*/bg");
	}
}
