/*
 * Walks forward through a generated list of localization keys for one story room. Next advances
 * the index and returns the localized phrase, while Current repeats the last phrase.
 */
using UnityEngine;

public class StoryDialogueDatabase : ScriptableObject
{
	public int storyID;
	public int roomID;
	public int dialogueParts = 3;
	public string[] dialoguePartsArray;

	private int _index = -1;
	private string currentItem = string.Empty; 

	/// <summary>
	/// For an empty array this is already true at index -1, since -1 &gt;= -1.
	/// </summary>
	public bool isComplete { get { return _index >= dialoguePartsArray.Length - 1; } }

	public void Rebuild (int pStoryID, int pRoomID, int pDialogueParts)
	{
		storyID = pStoryID;
		roomID = pRoomID;
		dialogueParts = pDialogueParts;

		// A negative part count is clamped to an empty array, and the loop below then does not
		// run. With story 2, room 1 and 3 parts, the keys are "Story-2.1-1", "Story-2.1-2" and
		// "Story-2.1-3".
		dialoguePartsArray = new string[Mathf.Max(0, dialogueParts)];

		for(int i = 0; i < dialogueParts; i++) {
			dialoguePartsArray[i] = string.Format("Story-{0}.{1}-{2}", this.storyID, this.roomID, i+1);
		}
		Debug.Log(base.name + " rebuilt: " + dialoguePartsArray.Length);
	}

	public void Reset()
	{
		// With the index back at -1, the next call to Next returns element 0. currentItem is not
		// cleared, so Current still returns the last phrase.
		_index = -1;
	}

	public void Disable()
	{
		// 999 is past the end of any array shorter than 1000 entries. That makes isComplete true
		// and makes Next return null.
		_index = 999;
	}

	public DialogueData Current()
	{
		// This returns null until Next has produced an item at least once.
		if (string.IsNullOrEmpty(currentItem)) {
			return null;
		}

		return new DialogueData() { text = Globalizer.GetLocalizedPhrase(currentItem), index = _index };
	}
	
	public DialogueData Next()
	{
		// This uses the same test as isComplete. At the last index, Next returns null and leaves
		// the index and currentItem unchanged.
		if (_index >= dialoguePartsArray.Length - 1) {
			return null;
		}

		_index++;
		currentItem = dialoguePartsArray[_index];
		return new DialogueData() { text = Globalizer.GetLocalizedPhrase(currentItem), index = _index };
	}
}

public class DialogueData
{
	public string text;
	public int index;
}
