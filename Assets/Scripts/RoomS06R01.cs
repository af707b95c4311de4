/*
 * Reuses RoomS02R02's food-room setup with five fixed food groups, the Wally character and no
 * randomized preference, then starts it refusing food with eatCount set to 2.
 */
using System;
using Hello.Validation;
using UnityEngine;

public class RoomS06R01 : RoomS02R02
{
    protected override void OnValidateComponent(ValidationResultHandler pResultHandler)
    {
        names = "CheeseGRP,CarrotGRP,CandyGRP,ShrimpGRP,CakeGRP".Split(',');
        charName = "*/WallyGRP";

        randomizeFoodPreference = false;
        base.OnValidateComponent(pResultHandler);
    }
    public override void RoomIsReady()
    {
        base.RoomIsReady();
        character.eatCount = 2;
        character.RefuseFood();
    }
}
