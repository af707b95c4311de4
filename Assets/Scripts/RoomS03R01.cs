/*
 * Runs a washing room where bubbles appear above a sponge on a timer and on sponge clicks. Holding
 * the pointer over Frank while popping a bubble advances his clean step from 0 up to 8. Bubbles
 * come from a pool whose setup, cleanup and create callbacks activate, park and parent the
 * instances. Update does nothing until RoomIsReady, then spawns timed bubbles and hit-tests the
 * held pointer, ignoring it while it is over the navigation or dialogue views. At step 8 the dirt
 * stops, the objectives complete once, and frank.Yes runs whenever Frank is not busy.
 */
using System;
using Hello.Validation;
using UnityEngine;

using Hello.Collections;

using Random = UnityEngine.Random;

public class RoomS03R01 : BaseRoom
{
	private Camera mainCamera;
	private Button spongeButton;

	private float releaseBubblesAt;

	private YesNoController frank;
	
	private Pool pool;

	protected override void OnValidateComponent(ValidationResultHandler pResultHandler)
	{
		base.OnValidateComponent(pResultHandler);
		
		frank = GetElement<YesNoController>("*/FrankGRP");
		moveCharacter = GetElement<MoveTargetS01R01>("*/FrankGRP");
		mainCamera = GetElement<Camera>("*/DefaultCamera");
		spongeButton = GetElement<Button>("*/SpongeGRP");
		
		bubbleTemplate = GetElement<BubblePopController>("*/SpongeBubbles");
		dirtParticles = GetElement<ParticleSystem>("*/DirtParticles");

		// float.MaxValue keeps the timer from firing until EnterRoom schedules the first bubble
		// for half a second after entry.
		releaseBubblesAt = float.MaxValue;
	}

	private BubblePopController bubbleTemplate;
	private ParticleSystem dirtParticles;
	private float lastCleanTime;
	private int frankCleanIndex;
	private int bubbleCount;
	private bool roomIsReady;
	private MoveTargetS01R01 moveCharacter;

	public override void EnterRoom()
	{
		_navigationView = session.viewManager.GetView<ViewRoomNavigation>();
		_dialogueView = session.viewManager.GetView<ViewRoomDialogue>();
		ResumeRoom();
		roomIsReady = false;
		
		spongeButton.onClick = ReleaseBubbles;
		moveCharacter.SnapToAbove();
		frank.StartCharacter();

		pool = new Pool();
		pool.AddPrefab(bubbleTemplate, "Bubble", SetupBubble, CleanupBubble, CreateBubble, 15);
		
		releaseBubblesAt = Time.time + 0.5f;
		
		SetFrankCleanStep(0);
		
		dirtParticles.Play();
		bubbleTemplate.gameObject.SetActive(false);
	}

	public override void RoomIsReady()
	{
		moveCharacter.ToStart(1);
		roomIsReady = true;
	}

	private void SetFrankCleanStep(int i)
	{
		frankCleanIndex = i;
		// Steps 0 to 8 walk a 3x3 grid of thirds. For example, step 4 gives (0.3333, -0.3333), the
		// middle cell.
		var offset = new Vector2(.3333f * (i % 3), -0.3333f * (i / 3));
		frank.SetSecondUvOffset(offset);
	}

	private void ReleaseBubbles(Button obj)
	{
		pool.GetOrCreate<BubblePopController>("Bubble").StartBubble(obj.transform.position + new Vector3(Random.Range(-2f, 2f), Random.Range(1.8f, 2f), 0));
	}

	private void CleanupBubble(BubblePopController obj)
	{
		obj.name = "Bubble [Free]";
		obj.StopCharacter();
		obj.collider2D.enabled = false;
		// A freed bubble loses its collider, so pointer hit tests skip it. It sits at local z -100
		// until SetupBubble returns it to 0.
		obj.transform.SetLocalPositionZ(-100);
	}

	private void SetupBubble(BubblePopController obj, PoolCollection<BubblePopController> pool)
	{
		// bubbleCount only grows, so each reuse of a bubble gets a distinct name.
		obj.name = "Bubble [In Use] " + bubbleCount++;
		obj.gameObject.SetActive(true);
		obj.transform.SetLocalPositionZ(0);
		obj.SetPoolCollection(pool);
		obj.StartCharacter();
	}

	private BubblePopController CreateBubble(BubblePopController prefab)
	{
		BubblePopController newBubble = (BubblePopController)Instantiate(prefab);
		newBubble.transform.parent = transform;
		return newBubble;
	}

	public override void LeaveRoom()
	{
		PauseRoom();
		frank.StopCharacter();
	}

	private void CleanFrank()
	{
		// Cleaning advances at most once per 0.2 seconds, so with the pointer held the eight steps
		// from 0 to 8 take at least 1.6 seconds.
		if (lastCleanTime + .2f > Time.time)
			return;

		lastCleanTime = Time.time;

		frank.Yes();
		
		if (frankCleanIndex < 8)
		{
			SetFrankCleanStep(frankCleanIndex + 1);
		}
		else if (frankCleanIndex >= 8)
		{
			dirtParticles.Stop();
			if (!isCompleted)
			{
				CompleteObjectives();
			}
		}
		
	}

	private ViewRoomNavigation _navigationView;

	private ViewRoomDialogue _dialogueView;

	protected override void Update()
	{
		base.Update();

		if (!roomIsReady)
		{
			return;
		}

		if (releaseBubblesAt < Time.time)
		{
			// The next bubbles come after 1 to 2 seconds.
			releaseBubblesAt = Time.time + Random.Range(1f, 2f);
			ReleaseBubbles(spongeButton);
		}

		if (Input.GetMouseButton(0))
		{
			Vector3 p = mainCamera.ScreenToWorldPoint(Input.mousePosition);

			Collider2D[] overlaps = Physics2D.OverlapPointAll(p);
			var navigationCollider = Physics2D.OverlapPoint(_navigationView.camera.ScreenToWorldPoint(Input.mousePosition));
			var dialogueCollider = Physics2D.OverlapPoint(_dialogueView.camera.ScreenToWorldPoint(Input.mousePosition));
			bool foundPopper = false, foundFrank = false;
			BubblePopController popper = null;

			foreach (Collider2D overlap in overlaps)
			{
				// Any navigation or dialogue collider under the pointer cancels every bubble and
				// Frank match for this frame.
				if (dialogueCollider == null && navigationCollider == null)
				{
					var bubble = overlap.gameObject.GetComponent<BubblePopController>();
					if (bubble != null)
					{
						// popper keeps the last bubble in the overlap list, whether or not its Pop
						// returned true.
						popper = bubble;
						if (bubble.Pop())
						{
							foundPopper = true;
						}
					}
					else if (overlap.gameObject == frank.gameObject)
					{
						foundFrank = true;
					}
				}
			}

			if (foundPopper && foundFrank)
			{
				CleanFrank();
				popper.PlayBubbles();
			}
			else if (foundFrank && Input.GetMouseButtonDown(0))
			{
				frank.Tap();
			}
		}

		if (isCompleted && !frank.isBusy && frankCleanIndex >= 8)
		{
			frank.Yes();
		}
	}
}
