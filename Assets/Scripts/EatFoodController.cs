using UnityEngine;

/// <summary>
/// A character being fed. A refusal makes it Sad until eatCount good bites have been chewed; the
/// Sad bool clears once the last of them has been chewed.
/// </summary>
public class EatFoodController : BaseCharacterController
{
    public int eatCount;
    public float chewTime = 1f;

    private float _happyAt = float.MaxValue;

    public void Dance()
    {
        character.SetTrigger("Dance");
    }

    public void ChewFood()
    {
        character.SetTrigger("Chew");
        if (character.GetBool("Sad") && --eatCount <= 0)
        {
            eatCount = 0;
            _happyAt = Time.time + chewTime;
        }
    }

    public void RefuseFood()
    {
        character.SetTrigger("No");
        character.SetBool("Sad", true);
        _happyAt = float.MaxValue;
        if (eatCount < 1)
        {
            eatCount = 1;
        }
    }

    private void Update()
    {
        if (Time.time >= _happyAt)
        {
            _happyAt = float.MaxValue;
            character.SetBool("Sad", false);
        }
    }
}
