/*
 * Dresses Wally. On entry, every ClothPosition under the room is set to call the character's
 * PutOnCloth. The same ClothPosition array is shared with the character and with every ClothItem,
 * and each ClothItem also gets a reference to the character. Update calls CompleteObjectives once
 * the character reports dressedEnough, and clicking Wally plays his Tap reaction.
 */
using Hello;
using UnityEngine;

public class RoomS08R03 : BaseRoom
{

	public AudioSetting putOnItemSound;
	private tk2dUIItem characterButton;
	private MoveTargetS01R01 moveCharacter;
	private WallyDressController character;

	protected override void OnValidateComponent(Hello.Validation.ValidationResultHandler pResultHandler)
	{
		base.OnValidateComponent(pResultHandler);

		moveCharacter = this.GetElement<MoveTargetS01R01>("*/WallyGRP");
		this.characterButton = this.GetElement<tk2dUIItem>("*/WallyGRP");
		this.character = this.GetElement<WallyDressController>("*/WallyGRP");
	}

	public override void EnterRoom()
	{
		this.characterButton.OnClick += this.OnClickedCharacter;

		this.moveCharacter.SnapToAbove();
		this.character.StartCharacter();

		// Gathered on every entry; without an includeInactive argument, GetComponentsInChildren
		// returns only active components.
		ClothPosition[] clothPositions = GetComponentsInChildren<ClothPosition>();
		foreach (ClothPosition item in clothPositions)
		{
			// Assigned with =, so repeated entries replace the callback rather than adding
			// another.
			item.onPutOnCloth = (pItem) =>
			{
				this.character.PutOnCloth();
			};
		}
		character.clothPositions = clothPositions;

		ClothItem[] clothItems = GetComponentsInChildren<ClothItem>();
		foreach (ClothItem item in clothItems)
		{
			item.character = character;
			item.clothPositions = clothPositions;
		}

		ResumeRoom();
	}

	public override void RoomIsReady()
	{
		this.moveCharacter.ToStart(1f);
	}

	protected override void Update()
	{
		base.Update();
		// Polled every frame; the isCompleted guard skips the call once the room is marked
		// complete.
		if (!isCompleted && character.dressedEnough)
		{
			CompleteObjectives();
		}
	}

	public override void LeaveRoom()
	{
		this.PauseRoom();
		this.characterButton.OnClick -= this.OnClickedCharacter;
	}

	private void OnClickedCharacter()
	{
		this.character.Tap();
	}

}
