/*
 * Lets the player feed Tina by releasing items from the 9_1_Things group. Each released item is
 * disabled, bursts bubbles, and shrinks while curving into the bowl. On arrival it makes Tina
 * react, raises the amount shown on the Gegg, and at five calls CompleteObjectives. Return then
 * queues the item's restore on a ChainReactionRunner after a random pause. Clicking Tina
 * alternates between two dances.
 */
using Hello;
using Hello.Collections;
using RenvaTra.ChainReaction;
using UnityEngine;

public class RoomS09R01 : BaseRoom
{
    public AudioSetting SfxJoy;

    private TinaFrontMovesController2 _character;
    private tk2dUIItem[] _items;
    private UnityEngine.Transform _bowl;
    private MoveTargetS01R01 moveTina;
    private tk2dUIItem _characterButton;
    /// <summary>
    /// Counts items that reached the bowl. It is zeroed only in OnValidateComponent, not on entry,
    /// so it carries across visits and the == 5 test fires only when the count first reaches 5.
    /// </summary>
    private int foodCount;
    private GeggController _gegg;
    /// <summary>
    /// Flipped on each tap so the two dances alternate.
    /// </summary>
    private bool danceItems1;

    protected override void OnValidateComponent(Hello.Validation.ValidationResultHandler pResultHandler)
    {
        base.OnValidateComponent(pResultHandler);
        _character = this.GetElement<TinaFrontMovesController2>("*/TinaFrontMovesGRP");
        _characterButton = this.GetElement<tk2dUIItem>("*/TinaFrontMovesGRP");
        moveTina = this.GetElement<MoveTargetS01R01>("*/TinaFrontMovesGRP");

        // Every tk2dUIItem under the group becomes a food item; MoveByCurve and DragElement are
        // added if missing so that the release handler can move it.
        _items = this.GetElement<Transform>("*/9_1_Things").gameObject.GetComponentsInChildren<tk2dUIItem>();
        _items.ForEach((x)=> { x.GetOrAddComponent<MoveByCurve>(); });

        _items.ForEach((x) => { x.GetOrAddComponent<DragElement>(); });

        // Registers the bubble effect and sound used in HandleOnReleaseDraggable with the
        // ResourceDependency component.
        this.GetOrAddComponent<ResourceDependency>().Set(new[] { EffectDatabase.Effects_Particles_BubblesLarge, AudioDatabase.Sfx_Bubbles_Bubbles });

        _gegg = this.GetElement<GeggController>("*/Content/GeggGRP");
        _bowl = this.GetElement<Transform>("*/BowlGRP");
        foodCount = 0;
    }

    public override void EnterRoom()
    {
        // Subscribed on entry and removed in LeaveRoom, so each visit holds one handler per item.
        _items.ForEach((x)=> { x.OnReleaseUIItem += HandleOnReleaseDraggable; });
        _gegg.StartCharacter();
        _characterButton.OnRelease += HandleOnRelease;
        moveTina.SnapToAbove();
        ResumeRoom();
    }

    private void HandleOnRelease()
    {
        SfxJoy.Play(0f, 1f);
        danceItems1 = !danceItems1;
        if (danceItems1)
        {
            _character.DanceItems1();
        }
        else
        {
            _character.DanceItems2();
        }
    }

    public override void RoomIsReady()
    {
        moveTina.ToStart(1f);
        _character.StartCharacter();
    }

    public override void LeaveRoom()
    {
        _items.ForEach((x)=> { x.OnReleaseUIItem -= HandleOnReleaseDraggable; });
        _character.StopCharacter();
        // The runner is created only when Return first runs, so it may be missing. When present,
        // its chain, which holds Return's queued restores, is cleared on leaving.
        var chainReaction = GetComponent<ChainReactionRunner>();
        if (chainReaction != null)
        {
            chainReaction.chain.Clear();
        }
        _characterButton.OnRelease -= HandleOnRelease;
        PauseRoom();
    }


    private void HandleOnReleaseDraggable(tk2dUIItem obj)
    {
        // Disabled for the trip; the action queued in Return enables it again.
        obj.enabled = false;
        Play(AudioDatabase.Sfx_Bubbles_Bubbles, 0f, 1f);
        Current.PlayParticle(EffectDatabase.Effects_Particles_BubblesLarge, obj.transform.position+new Vector3(0,0, -1) );
        // Puts the item at the bowl's depth before it moves, while the bubbles spawn at the item's
        // z minus 1.
        obj.transform.SetPositionZ(_bowl.transform.position.z);
        obj.GetOrAddComponent<Scale>().ScaleLocalTo(Vector3.zero, 1, Easing.EaseInExpo);
        // Targets a random x offset of -1 to 1 from the bowl and z minus 1, with the same second
        // argument 1 as the scale-down.
        obj.GetComponent<MoveByCurve>().MoveTo(_bowl.transform.position + new Vector3(UnityEngine.Random.Range(-1f, 1f), 0, -1), 1)
            .AddAction(() =>
            {
                _character.Tap();
                foodCount++;
                if (SfxJoy != null)
                {
                    SfxJoy.Play(0f, 1f);
                }
                _gegg.SetAmount(foodCount);
                if (foodCount == 5)
                {
                    CompleteObjectives();
                }
                // The item's restore is deferred to the chain rather than done at once.
                Return(obj);
            });
    }

    private void Return(tk2dUIItem obj)
    {
        var chainReaction = gameObject.GetOrAddComponent<ChainReactionRunner>();
        // Each return waits a random 0.5 to 1.5, then the item snaps back to its start and scales
        // up to full size.
        chainReaction.chain.AddDelay(UnityEngine.Random.Range(0.5f, 1.5f));
        chainReaction.chain.AddAction(() =>
        {
            obj.GetComponent<MoveByCurve>().SnapToStart();
            obj.GetOrAddComponent<Scale>().ScaleLocalTo(Vector3.one, 1, Easing.EaseOutQuad);
            obj.enabled = true;
        });

    }

    public override void AboutToLeaveRoom()
    {
        base.AboutToLeaveRoom();
    }
}
