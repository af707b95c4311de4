/*
 * Runs a feeding room where foods dragged from the dinner table onto the character are eaten or
 * refused by taste. Eating every Yummy food completes the objectives. EnterRoom hooks the click,
 * drop and drop-on-nothing callbacks and resets the eaten-food record, and LeaveRoom unhooks them.
 * Each accepted drop marks the food as eaten, checks for completion, then flies the food into the
 * character and back to its start.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Hello;
using Hello.Validation;

using Random = UnityEngine.Random;

public class RoomS02R02 : BaseRoom
{
	protected EatFoodController character;

	private DropElement dropTarget;
	private tk2dUIItem characterButton;

	protected string[] names = "FoodGrassGRP,FoodIcecreamGRP,FoodWormsGRP,FoodShrimpsGRP,FoodSausagesGRP"
		.Split(new char[] { ',' });
	
	protected string charName = "*/OliviaGRP";
	
	protected bool randomizeFoodPreference = true;

	protected override void OnValidateComponent(ValidationResultHandler pResultHandler)
	{
		base.OnValidateComponent(pResultHandler);

		character = GetElement<EatFoodController>(charName);
		moveCharacter = GetElement<MoveTargetS01R01>(charName);
		dropTarget = GetElement<DropElement>(charName);
		characterButton = GetElement<tk2dUIItem>(charName);
		
		EdibleThing[] allEdibleThings = GetComponentsInChildren<EdibleThing>();
		Hello.Collections.ListDeck<EdibleThing> deckOfFood = new Hello.Collections.ListDeck<EdibleThing>(allEdibleThings);
		int foodToFind = Random.Range(2, UnityEngine.Mathf.Min(4, allEdibleThings.Length + 1));
		allTastyEdibles = new EdibleThing[foodToFind];
		for(int i = 0; i < foodToFind; i++)
		{
			allTastyEdibles[i] = deckOfFood.Draw();
		}
		
		// The foods that must be eaten are every child EdibleThing whose taste is Yummy.
		allTastyEdibles = GetComponentsInChildren<EdibleThing>().FindAll(x => x.taste == EdibleThing.Taste.Yummy);
		
		dragElements = GetElements<DragElement>("*/Content/DinnerTable/", names);
		GetElements<MoveS01R01>("*/Content/DinnerTable/", names);
	}

	private EdibleThing[] allTastyEdibles;
	/// <summary>
	/// Maps each Yummy food to whether it has been eaten. It is rebuilt in EnterRoom, so progress
	/// starts over on each visit.
	/// </summary>
	private Dictionary<EdibleThing, bool> collectedThings;


	private Dictionary<string, DragElement> dragElements;
	private MoveTargetS01R01 moveCharacter;

	public override void EnterRoom()
	{
		ResumeRoom();
		moveCharacter.SnapToAbove();

		// This += must be matched by the -= in LeaveRoom, or each re-entry adds another handler
		// and one click makes the character dance several times.
		characterButton.OnClick += OnClickedCharacter;
		dropTarget.onDropElement =	OnDropElement;
		dragElements.ForEachValue(x =>
		{
			x.DroppedOnNothing = OnDropElementOnNothing;
		});

		collectedThings = new Dictionary<EdibleThing, bool>();
		foreach (EdibleThing tastyEdible in allTastyEdibles)
		{
			collectedThings.Add(tastyEdible, false);
		}
	}

	public override void RoomIsReady()
	{
		moveCharacter.ToStart(1);
		character.StartCharacter();
	}

	public override void LeaveRoom()
	{
		PauseRoom();

		dropTarget.onDropElement = null;
		characterButton.OnClick -= OnClickedCharacter;
		dragElements.ForEachValue(x =>
		{
			x.DroppedOnNothing = null;
		});
	}

	private void OnClickedCharacter()
	{
		character.Dance();
	}

	private void OnDropElement(DragElement pDragElement, DropElement pDropElement)
	{
		var foodController = pDragElement.GetComponent<EdibleThing>();
		// A dropped object without an EdibleThing is treated like Yucky food: it is refused and
		// sent back to its start.
		if (foodController == null || foodController.taste == EdibleThing.Taste.Yucky)
		{
			character.RefuseFood();
			pDragElement.GetComponent<MoveS01R01>().ToStart();
		}
		else
		{
			collectedThings[foodController] = true;
			character.ChewFood();
			if (isCompleted)
			{
				// After completion, each further good food has a one in four chance of a dance,
				// because the int Range(0, 4) yields 0 to 3.
				if (UnityEngine.Random.Range(0, 4) == 0)
				{
					character.Dance();
				}
			}
			else
			{
				if(CheckEatAllTheGoodThings())
				{
					character.Dance();
					CompleteObjectives();
				}
			}
			var move = pDragElement.GetComponent<MoveS01R01>();
			// The food shrinks to a thousandth of its size while moving to the drop target in 0.5
			// seconds. It then stays hidden for 2 seconds and returns to its start at full scale
			// in 0.5 seconds.
			RenvaTra.ChainReaction.ChainReaction reaction = move.ScaleAndMoveTo(pDropElement.transform.position, UnityEngine.Vector3.one*0.001f, 0.5f);
			reaction.AddDelay(2);
			reaction.AddAction(()=> move.ToStartWithScale(UnityEngine.Vector3.one, 0.5f));
		}
	}

	private void OnDropElementOnNothing(DragElement obj)
	{
		obj.GetComponent<MoveS01R01>().ToStart();
	}

	private bool CheckEatAllTheGoodThings()
	{
		// A true Sad flag blocks completion even when every food has been eaten.
		if(character.character.GetBool("Sad"))
		{
			UnityEngine.Debug.Log("Still sad");
			return false;
		}
		// Any uneaten food fails the check. With no Yummy foods the loop is empty, so the method
		// returns true unless Sad is set.
		foreach (KeyValuePair<EdibleThing, bool> item in collectedThings)
		{
			if(item.Value == false)
			{
				UnityEngine.Debug.Log(item.Key.name + " is false");
				return false;
			}
		}
		return true;
	}
}
