/*
 * Stores per-story locked flags and per-room has-run flags in PlayerPrefs as 1 or 0 integers,
 * under keys formatted from story and room numbers. Bulk methods loop over stories 1 to unlockTo
 * and rooms 1 to ROOMS.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Hello;
using Hello.Validation;

public class RoomsDatabase : ScriptableObject
{
	const int unlockTo = 10;
	public const int STORIES = 10;
	public const int ROOMS = 3;

	/// <summary>
	/// Story 3, room 2 formats to "S03R02_HAS_RUN". The number is zero-padded to two digits, and
	/// larger numbers simply widen.
	/// </summary>
	const string ROOM_HAS_RUN = "S{0:00}R{1:00}_HAS_RUN";
	const string STORY_LOCKED = "S{0:00}_LOCKED";

	public RoomsDatabase()
	{
	}

	public void SetDefault()
	{
	}

	//locks all stories in the database up to 10
	//you can choose which stories do not get locked
	public void LockAll(int[] pDoNotLockStories = null)
	{
		List<int> doNotLock = new List<int>();

		if(pDoNotLockStories != null) {
			doNotLock.AddRange(pDoNotLockStories);
		}

		// The loop starts at 2, so story 1 is never locked by this method, even when
		// pDoNotLockStories is empty.
		for (int i = 2; i <= unlockTo; i++)
		{
			if (!doNotLock.Contains(i))
			{
				LockStory(i, true);
			}
		}
	}

	//unlocks all stories in the database
	public void UnlockAll()
	{
		for (int i = 1; i <= unlockTo; i++)
		{
			LockStory(i, false);
		}
	}

	public void ResetAllHasBeenRun()
	{
		// This clears 10 × 3 = 30 keys, covering stories 1–10 and rooms 1–3.
		for (int pStory = 1; pStory <= unlockTo; pStory++)
		{
			for (int pRoom = 1; pRoom <= ROOMS; pRoom++)
			{
				SetRoomHasRun(pStory, pRoom, false);
			}
		}
	}

	//sets all stories in the database to having been run
	public void SetAllHasBeenRun()
	{
		for (int pStory = 1; pStory <= unlockTo; pStory++)
		{
			for (int pRoom = 1; pRoom <= ROOMS; pRoom++)
			{
				SetRoomHasRun(pStory, pRoom, true);
			}
		}
	}

	public void LockStory(int pStory, bool pLocked)
	{
		PlayerPrefs.SetInt(string.Format(STORY_LOCKED, pStory), pLocked ? 1 : 0);
	}

	public void SetRoomHasRun(int pStory, int pRoom, bool pHasRun)
	{
		PlayerPrefs.SetInt(string.Format(ROOM_HAS_RUN, pStory, pRoom), pHasRun ? 1 : 0);
	}

	public bool CheckRoomHasRun(int pStory, int pRoom)
	{
		// A key that was never written reads as 0, so an unseen room counts as not run.
		return PlayerPrefs.GetInt(string.Format(ROOM_HAS_RUN, pStory, pRoom), 0) == 1;
	}

	public bool CheckStoryLocked(int pStory)
	{
		// With the default of 0, a story with no stored flag counts as unlocked.
		return PlayerPrefs.GetInt(string.Format(STORY_LOCKED, pStory), 0) == 1;
	}
}
