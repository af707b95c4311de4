/*
 * A touch gate that needs exactly three fingers (or, in the editor, both mouse buttons) held for
 * timeUntilAction seconds. While the fingers are held it shows a countdown on a text mesh. When
 * the time is up it hides the age-verification view and calls onVerified, which opens the URL
 * stored on that view. Lifting any finger, or pressing more than three, hides the view and resets
 * the hold. OnValidateGUIElement must have run before Update, because Update uses the text meshes
 * and the view manager that it looks up.
 */
using System;
using Hello.Validation;
using UnityEngine;

public class AgeVerificationButton : Button
{
	private const int FINGERS_PRESSED = 3;

	public float timeUntilAction;
	public Action onVerified;

	public bool isExactAmountOfFingersPressed;

	public bool useDebug = false;
	private ViewManager _viewManager;
	private ViewAgeVerification _viewAgeVerification;

	private tk2dTextMesh timerText;
	private tk2dTextMesh debugText;
	private float pressedTime;

	private bool isVerified = false;
	private void Start()
	{
		// The URL is read when the delegate fires, not in Start, so whatever URL the view holds at
		// verification time is used.
		onVerified = delegate {
			if (_viewAgeVerification.URL != null)
			{
				Application.OpenURL(_viewAgeVerification.URL);
			}
		};
	}

	public void ResetAgeVerification()
	{
		isVerified = false;
		isExactAmountOfFingersPressed = false;
		pressedTime = 0f;
	}

	protected override void OnValidateGUIElement(ValidationResultHandler pResultHandler)
	{
		timerText = this.GetElement<tk2dTextMesh>("*/Timer");
		debugText = this.GetElement<tk2dTextMesh>("*/Debug");

		_viewManager = GameObject.FindObjectOfType<ViewManager>();
		_viewAgeVerification = _viewManager.GetView<ViewAgeVerification>();
	}

	protected void Update()
	{
		
		// Once verified, Update does nothing until something calls ResetAgeVerification again.
		if (isVerified)
		{
			return;
		}

		if (Input.touchCount > 0)
		{
			// Hide/Cancel if finger is lifted
			foreach (var touch in Input.touches)
			{
				if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
				{
					Hide();
					return;
				}
			}
		}

		// Mouse debugging
		bool mouseFingersPressed = Application.isEditor && Input.GetMouseButton(0) && Input.GetMouseButton(1);
		if (Input.touchCount == FINGERS_PRESSED || mouseFingersPressed)
		{
			// pressedTime is stamped only on the first frame of the hold, so the countdown
			// measures the whole hold, not the latest frame.
			if (!isExactAmountOfFingersPressed)
			{
				pressedTime = Time.time;
				isExactAmountOfFingersPressed = true;
			}
		}
		else if ((Input.touchCount > FINGERS_PRESSED) || (Application.isEditor && (Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1))))
		{
			Hide();
			return;
		}
		else if (isExactAmountOfFingersPressed)
		{
			pressedTime = 0f;
			isExactAmountOfFingersPressed = false;
		}

		if (useDebug)
		{
			debugText.text = string.Format("isPressed: {0}\nTouches: {1} of {2}", isExactAmountOfFingersPressed, Input.touchCount, FINGERS_PRESSED);
		}

		float curTime = isExactAmountOfFingersPressed ? Time.time - pressedTime : 0f;
		// Adding 0.5 before truncating rounds to the nearest second: with timeUntilAction 3 and
		// 1.2 s held, 3 - 1.2 + 0.5 = 2.3 shows 2.
		int secondsLeft = (int)(timeUntilAction - curTime + 0.5f);
		if (secondsLeft < 0) secondsLeft = 0;
		timerText.text = string.Format("{0}", secondsLeft);

		if (isExactAmountOfFingersPressed && curTime >= timeUntilAction && onVerified != null)
		{
			// Hide calls ResetAgeVerification, which clears isVerified, so the flag is set after
			// Hide and onVerified; in the other order it would be cleared again.
			Hide();
			onVerified();
			isVerified = true;
		}
	}

	private void Hide()
	{
		_viewManager.RemoveFromActiveViews<ViewAgeVerification>();
		ResetAgeVerification();
	}
}
