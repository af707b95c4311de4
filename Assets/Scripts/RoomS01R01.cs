/*
 * Matching room: five characters stand in Content, and their silhouettes sit under DropTarget. One
 * silhouette at a time is the target, drawn from a deck of the names. Dropping the matching
 * character shows the target shaded normally, sends the character below the scene, and draws the
 * next target after 2 seconds of _logic time. A wrong drop plays a No reaction and sends the
 * character back. Objectives complete the first time every target has been matched. EnterRoom
 * attaches the handlers that LeaveRoom detaches.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoomS01R01 : BaseRoom
{
    #region Private Variables

    /// <summary>
    /// Each name serves both as the child object name under Content and under DropTarget and as the
    /// dictionary key.
    /// </summary>
    private string[] names = "OliviaGRP,WallyGRP,JenGRP,TinaGRP,FrankGRP".Split(new char[] { ',' });

    #endregion

    #region Public Variables

    public Shader shiluetteShader;

    public Shader normalShader;

    public Color32 shiluetteColor;

    #endregion

    #region Protected Variables

    /// <summary>
    /// Keyed by target silhouette and rebuilt in EnterRoom. An entry never returns to false once
    /// matched.
    /// </summary>
    private Dictionary<YesNoController, bool> hasMatched;
    private DropElement dropTarget;

    private YesNoController targetCharacter;

    private Hello.Collections.ListDeck<string> randomNames;
    private Dictionary<string, YesNoController> characters;
    private Dictionary<string, YesNoController> targetCharacters;
    private Dictionary<string, tk2dUIItem> characterButtons;

    #endregion

    #region Event Handlers

    protected override void OnValidateComponent(Hello.Validation.ValidationResultHandler pResultHandler)
    {
        base.OnValidateComponent(pResultHandler);

        dropTarget = this.GetElement<DropElement>("*/DropTarget");

        characters = this.GetElements<YesNoController>("Content/", this.names); 
        characterButtons = this.GetElements<tk2dUIItem>("Content/", this.names);
        targetCharacters = this.GetElements<YesNoController>("*/DropTarget/", this.names);
        this.GetElements<MoveS01R01>("Content/", this.names); 
        this.GetElements<MoveTargetS01R01>("*/DropTarget/", this.names); 

        // Every draggable character lifts by 2 on Z and returns to its start when dropped on
        // nothing.
        this.GetElements<DragElement>("Content/", this.names).ForEachValue((x) =>
        {
            x.DragOffsetZ = 2f;
            x.DroppedOnNothing = this.DroppedOnNothing;
        });
    }

    public override void EnterRoom()
    {
        // Characters start below the scene. RoomIsReady later moves each one to its start after a
        // random delay of up to 1 second.
        this.characters.ForEachValue(x => x.GetComponent<MoveS01R01>().SnapToBelow());

        this.hasMatched = new Dictionary<YesNoController, bool>();
        // Every silhouette starts darkened, above the scene and unmatched.
        this.targetCharacters.ForEachValue((chr) =>
        {
            this.SetShader(chr, shiluetteShader);
            chr.GetComponent<MoveTargetS01R01>().SnapToAbove();
            this.hasMatched.Add(chr, false);
        });
        this.randomNames = new Hello.Collections.ListDeck<string>(this.names);
        this.characterButtons.ForEachValue((x) =>
        {
            x.OnClickUIItem += this.OnClickedCharacter;
        });

        // Plain assignment, so this replaces any handler set earlier.
        this.dropTarget.onDropElement = this.OnDropElement;

        this.ResumeRoom();
        // On the first entry targetCharacter is still null, so every silhouette is stopped.
        this.HideOthers();
    }

    public override void RoomIsReady()
    {
        this.characters.ForEachValue(x =>
        {
            x.StartCharacter();
            x.GetComponent<MoveS01R01>().ToStartFromDisappearWithDelay(Random.Range(0f, 1f));
        });

        // The first target is drawn before every silhouette is started again.
        this.ChangeCharacter();

        this.targetCharacters.ForEachValue((chr) => chr.StartCharacter());
    }

    private void HideOthers()
    {
        this.targetCharacters.ForEachValue((chr) =>
        {
            if (chr != this.targetCharacter)
            {
                chr.StopCharacter();
            }
        });
    }

    private void ChangeCharacter()
    {
        this.ChangeTargetCharacter(this.randomNames.Draw());
    }

    public override void LeaveRoom()
    {
        this.PauseRoom();
        this.dropTarget.onDropElement = null;
        this.characterButtons.ForEachValue((x) =>
        {
            x.OnClickUIItem -= this.OnClickedCharacter;
        });
    }

    private void ChangeTargetCharacter(string pCharacterName)
    {
        if (this.targetCharacter != null)
        {
            // The previous target leaves to the right before the new one moves in.
            this.targetCharacter.GetComponent<MoveTargetS01R01>().ToRight(0f, 1f);
        }

        // The drawn name must match a direct child of the drop target.
        this.targetCharacter = this.dropTarget.transform.FindChild(pCharacterName).GetComponent<YesNoController>();
        this.targetCharacter.GetComponent<MoveTargetS01R01>().ToStart(1f);

        // Silhouetted again even if this character was matched before, since a name can come up
        // again.
        this.SetShader(this.targetCharacter, this.shiluetteShader);
        this.targetCharacter.StartCharacter();
    }

    protected override void Update()
    {
        base.Update();
    }
    #endregion

    #region Private Methods

    /// <summary>
    /// Choose silhouette for characters
    /// </summary>
    /// <param name="character">Character to change shader</param>
    /// <param name="shader">Shader to use</param>
    private void SetShader(YesNoController character, Shader shader)
    {
        // Renderers tagged NoSilhouette are shown only with the silhouette shader. Every other
        // renderer gets the given shader plus the silhouette color or white. Renderer.materials
        // returns this renderer's own material instances, so other objects are unaffected.
        character.GetComponentsInChildren<Renderer>().ForEach((rend) =>
        {
            if (shader == this.shiluetteShader)
            {
                foreach (var mat in rend.materials)
                {
                    // The tag check sits inside the material loop, so a tagged renderer with no
                    // materials is left unchanged.
                    if (rend.tag.Equals("NoSilhouette"))
                    {
                        rend.enabled = true;
                    }
                    else
                    {
                        mat.shader = shader;
                        mat.SetColor("_Color", shiluetteColor);
                    }
                }
            }
            else
            {
                foreach (var mat in rend.materials)
                {
                    if (rend.tag.Equals("NoSilhouette"))
                    {
                        rend.enabled = false;
                    }
                    else
                    {
                        mat.shader = shader;
                        mat.SetColor("_Color", Color.white);
                    }
                    
                }
            }
        });
    }

    /// <summary>
    /// Start the tap animation on the clicked character
    /// </summary>
    private void OnClickedCharacter(tk2dUIItem button)
    {
        // Taps are ignored while the character is moving or away from its start position.
        if (button.gameObject.GetComponent<MoveS01R01>().IsAtStartPosition)
        {
            button.gameObject.GetComponent<YesNoController>().Tap();
        }
    }

    /// <summary>
    /// Receive message of drop element for target character match.
    /// Respond to success drop if the element match with the target, and fail otherwise.
    /// </summary>
    /// <param name="pDragElement">Character that is getting dragged into the box</param>
    /// <param name="pDropElement">Box</param>
    private void OnDropElement(DragElement pDragElement, DropElement pDropElement)
    {
        if (targetCharacter != null)
        {
            // The dragged character and its silhouette match by GameObject name.
            if (pDragElement.name == targetCharacter.name)
            {
                // Correct action, reaction to drop the character
                targetCharacter.Yes();
                this.SetShader(targetCharacter, normalShader);

                pDragElement.GetComponent<MoveS01R01>().DisappearBelowScene();
                this.hasMatched[targetCharacter] = true;
                // Completion fires once, but later correct drops still animate and draw new
                // targets.
                if (!isCompleted && this.HasMatchedAllCharacters())
                {
                    this.CompleteObjectives();
                }

                // Clearing first leaves only one pending target change, even after rapid correct
                // drops.
                _logic.Clear();
                _logic.AddDelay(2f);
                _logic.AddAction(ChangeCharacter);
            }
            else
            {
                // False action, character notifies that it is disgusted with the action
                pDragElement.GetComponent<YesNoController>().No();
                pDragElement.GetComponent<MoveS01R01>().ToStart();
            }
        }
        else
        {
            Debug.LogWarning("No targetCharacter set!");
        }
    }

    /// <summary>
    /// Check if every character has been matched at least once
    /// </summary>
    /// <returns>True if all characters have been matched </returns>
    private bool HasMatchedAllCharacters()
    {
        // hasMatched has one key for each entry of targetCharacters, set in EnterRoom, so the
        // lookup needs EnterRoom to have run.
        foreach (YesNoController character in this.targetCharacters.Values)
        {
            if (!this.hasMatched[character])
            {
                return false;
            }
        }
        return true;
    }

    private void DroppedOnNothing(DragElement pDragElement)
    {
        pDragElement.GetComponent<MoveS01R01>().ToStart();
    }

    #endregion

    public override void AboutToLeaveRoom()
    {
        if (this.targetCharacter != null)
        {
            // Adds the mover to Content characters if they lack it, so that the current target and
            // every character leave to the right.
            this.targetCharacter.gameObject.GetOrAddComponent<MoveTargetS01R01>().ToRight(0f, 1f);
        }

        foreach (var characterEntry in this.characters)
        {
            characterEntry.Value.gameObject.GetOrAddComponent<MoveTargetS01R01>().ToRight(0f, 1f);
        }
    }
}
