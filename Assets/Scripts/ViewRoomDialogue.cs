using Hello.Validation;
using UnityEngine;

/// <summary>
/// The story text shown over a room: the room's dialogue parts, one a tap on the box. The room
/// reads while it shows; after the last part it hides.
/// </summary>
public class ViewRoomDialogue : View
{
    private tk2dTextMesh _text;
    private StoryDialogueDatabase _dialogue;
    private BaseRoom _room;

    protected override void OnValidateComponent(ValidationResultHandler pResultHandler)
    {
        base.OnValidateComponent(pResultHandler);
        _text = GetElement<tk2dTextMesh>("Box/Text");
        var box = GetElement<tk2dUIItem>("Box");
        box.GetComponent<BoxCollider2D>().size = new Vector2(20f, 4f);
        box.transform.localPosition = new Vector3(0f, -8f, 0f);
        box.OnClick += ShowNextPart;
    }

    public void ShowDialogue(BaseRoom pRoom)
    {
        _room = pRoom;
        _dialogue = ScriptableObject.CreateInstance<StoryDialogueDatabase>();
        _dialogue.name = "Dialogue";
        _dialogue.Rebuild(pRoom.info.storyID, pRoom.info.roomID, _dialogue.dialogueParts);
        Show();
        ShowNextPart();
    }

    private void ShowNextPart()
    {
        var part = _dialogue.Next();
        _room.isReading = part != null;
        if (part == null)
        {
            Hide();
            return;
        }
        _text.text = part.text;
        _text.Commit();
    }

    public void UpdateFont()
    {
        _text.font = Globalizer.CurrentFontNormal.data;
        _text.Commit();
    }
}
