/*
 * Runs a room where tapping the character plays sounds and a reaction, and the third tap completes
 * the objectives. EnterRoom resets the tap counter and starts looping music. RoomIsReady brings
 * the character in and starts both tune particle systems. AboutToLeaveRoom adds an AudioFade and
 * calls FadeTo(0, 1) before LeaveRoom unhooks the tap handler.
 */
using System.Collections.Generic;
using Hello;
using Hello.Validation;
using UnityEngine;

public class RoomS05R02 : BaseRoom
{
    public AudioSetting SfxTina;
    public AudioSetting SfxTinaMusic;
    public AudioSetting SfxPop;
    private tk2dUIItem characterButton;
    private EdibleThing[] allTastyEdibles;
    private MoveTargetS01R01 moveCharacter;
    private Dictionary<EdibleThing, bool> collectedThings;
    private TinaFrontMovesController character;
    private ParticleSystem leftTunes;
    private ParticleSystem rightTunes;
    private int clickCount;

    protected override void OnValidateComponent(ValidationResultHandler pResultHandler)
    {
        base.OnValidateComponent(pResultHandler);
        moveCharacter = GetElement<MoveTargetS01R01>("*/TinaGRP");
        characterButton = GetElement<tk2dUIItem>("*/TinaGRP");
        character = GetElement<TinaFrontMovesController>("*/TinaGRP");
        leftTunes = GetElement<ParticleSystem>("*/LeftTuneParticlesGRP/TuneParticles/TunesParticles");
        rightTunes = GetElement<ParticleSystem>("*/RightTuneParticlesGRP/TuneParticles/TunesParticles");
    }
    public override void EnterRoom()
    {
        characterButton.OnClick += OnClickedCharacter;
        moveCharacter.SnapToAbove();
        // Reset on each entry so a revisit needs three fresh taps.
        clickCount = 0;

        var source = SfxTinaMusic.Play(Audio.Effects, 0, 1);
        // Looping keeps the music going for the whole visit; it is not stopped in this class, only
        // faded when leaving.
        source.loop = true;
        

        ResumeRoom();
    }

    public override void RoomIsReady()
    {
        moveCharacter.ToStart(1f);
        character.StartCharacter();
        leftTunes.Play();
        rightTunes.Play();
    }


    public override void AboutToLeaveRoom()
    {
        base.AboutToLeaveRoom();
        
        var sfxFade = this.GetOrAddComponent<AudioFade>();
        sfxFade.FadeTo(0, 1);
    }

    public override void LeaveRoom()
    {
        PauseRoom();
        characterButton.OnClick -= OnClickedCharacter;
    }

    void OnClickedCharacter()
    {
        character.Tap();

        if (SfxTina!=null)
            SfxTina.Play(0, 0.5f);

        if (SfxPop!=null)
            SfxPop.Play(0.3f, 1);

        // Pre-increment means the third tap (count becomes 3) completes; later taps pass 3 and
        // never match again, and isCompleted also blocks a repeat.
        if (++clickCount == 3 && !isCompleted)
        {
            CompleteObjectives();
        }

        Debug.Log("Clicked: " + clickCount);
    }
}
