/*
 * A button that cancels its own press when the scene's NonClickableScrollableArea reports too much
 * drag since the press began.
 */
using UnityEngine;

public class ScrollableAreaButton : Button
{
	private NonClickableScrollableArea scrollableArea;
	private bool isDown;

	protected override void OnEnable()
	{
		base.OnEnable();
		scrollableArea = GameObject.FindObjectOfType<NonClickableScrollableArea>();
	}

	void Update()
	{
		if (isDown && !CanClick())
		{
			// Exit is sent every frame while the button is held and the drag is past its limit.
			GetComponent<tk2dUIItem>().Exit();
			return;
		}
	}

	protected override void OnDown()
	{
		base.OnDown();
		isDown = true;
	}

	protected override void OnUp()
	{
		base.OnUp();
		isDown = false;
	}

	protected override void OnClick()
	{
		base.OnClick();
	}

	protected bool CanClick()
	{
		// With no scrollable area in the scene, the button is never clickable.
		return (scrollableArea != null) && (scrollableArea.CanClickButton());
	}
}
