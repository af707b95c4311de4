/*
 * A scroll area that measures how far the current drag has moved, so buttons on it can refuse
 * clicks after a drag. Press records the starting percent. Each scroll event adds the absolute
 * change since the last event, and Release sets the total back to zero. CanClickButton compares
 * the total with scrollTravelledPercentLimit.
 */
using UnityEngine;

public class NonClickableScrollableArea : StartMenuScrollableArea
{
	public float scrollTravelledPercent;
	public float scrollTravelledPercentLimit = 1f;
	private bool isScrolling;

	private ViewManager _viewManager;
	private ViewStartMenu _startMenuView;

	private float startPercent;
	private float lastScrolledPercentage;

	public bool CanClickButton()
	{
		return scrollTravelledPercent < scrollTravelledPercentLimit;
	}

	public void Start()
	{
		_viewManager = GameObject.FindObjectOfType<ViewManager>();
		_startMenuView = _viewManager.GetView<ViewStartMenu>();
		backgroundUIItem.OnDown += (() =>
		                            {
		    Press();
		});

		backgroundUIItem.OnRelease += (() =>
		{
			Release();
		});

		OnScroll += (pScrollableArea) => {
			UpdateTravelledPercent(pScrollableArea);
		};

		backgroundUIItem.OnDown += (() =>
		{
			UpdateHighestValueY();
		});
	}

	private void Press()
	{
		isScrolling = true;
		startPercent = percent;
		lastScrolledPercentage = percent;
	}

	private void Release()
	{
		isScrolling = false;
		scrollTravelledPercent = 0;
	}

	protected void UpdateHighestValueY()
	{
	}

	protected void UpdateTravelledPercent(StartMenuScrollableArea pScrollableArea)
	{
		if (isScrolling)
		{
			// Back-and-forth motion adds up: moving 0.2 → 0.5 → 0.3 totals 0.3 + 0.2 = 0.5,
			// although the net change is only 0.1.
			scrollTravelledPercent += Mathf.Abs(lastScrolledPercentage - percent);
			lastScrolledPercentage = percent;
		}
	}
}
