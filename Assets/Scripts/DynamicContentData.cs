/*
 * Holds the remote content for one language, parsed from a JSON node: a link URL, an image URL, a
 * downloaded texture and a list of story unlock dates. SetContent is a coroutine. It picks the
 * child keyed by the lowercased language, parses the dates, locks every story whose date is still
 * in the future, marks isLoaded, and then downloads the image with a 10-second timeout.
 * ClearContent resets all fields and disposes any pending request. HasContent is true only once a
 * texture has arrived.
 */
using System;
using System.Collections;
using System.Globalization;
using RalneTor;
using UnityEngine;

public class DynamicContentData
{
	public bool isLoaded = false;

	public string language = String.Empty;
	private ApplicationSession session = null;
	private string dynamicContentLinkUrl = String.Empty;
	private string dynamicContentImageUrl = String.Empty;
	private Texture2D texture;
	private DateTime[] unlockStoryDates;
	private JSONNode node;
	private WWW www = null;

	public DynamicContentData(ApplicationSession pSession)
	{
		session = pSession;
	}

	public void ClearContent()
	{
		isLoaded = false;
		language = String.Empty;
		texture = null;
		dynamicContentLinkUrl = String.Empty;
		dynamicContentImageUrl = String.Empty;
		unlockStoryDates = null;
		node = null;
		if (www != null)
		{
			www.Dispose();
			www = null;
		}
	}

	public IEnumerator SetContent(string pLanguage, JSONNode pNode)
	{
		language = pLanguage;
		node = pNode;
		if (node == null)
		{
			// A null node, or a missing language entry, still sets isLoaded so that code waiting
			// on the flag can go on.
			isLoaded = true;
			yield break;
		}

		JSONNode data = node[language.ToLower()];
		if (data == null)
		{
			Debug.LogWarning(String.Format("Dynamic content JSON file does not contain node for language: {0}", language));
			isLoaded = true;
			yield break;
		}
		
		dynamicContentLinkUrl = data["dynamic_content_url"].asText;
		dynamicContentImageUrl = data["dynamic_content_image"].asText;
		// Dates format: yyyy-mm-dd
		var rawUnlockStoryDates = data["unlock_story_dates"].asText.Split(',');
		unlockStoryDates = new DateTime[rawUnlockStoryDates.Length];
		for (int i = 0; i < rawUnlockStoryDates.Length; i++)
		{
			// A "0" entry keeps the array default, DateTime.MinValue, and an unparsable one is set
			// to MinValue, so "0,abc" leaves both stories unlocked.
			if (!rawUnlockStoryDates[i].Equals("0"))
			{
				var valid = DateTime.TryParseExact(rawUnlockStoryDates[i], "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out unlockStoryDates[i]);
				if (!valid)
				{
					unlockStoryDates[i] = DateTime.MinValue;
				}
			}
		}

		UpdateLockedRooms();
		
		// isLoaded becomes true before the image download, so code waiting on it resumes while the
		// texture may still be missing; HasContent tells the two apart.
		isLoaded = true;
		
		if (!string.IsNullOrEmpty(dynamicContentImageUrl))
		{
			// Load texture from provided URL
			// Kept in a local too, so a later ClearContent or SetContent cannot swap the request
			// this coroutine waits on.
			WWW request = www = new WWW(dynamicContentImageUrl);

			float startFetchingTime = Time.time;
			float timeout = 10f;

			while (!request.isDone && (Time.time - startFetchingTime <= timeout))
			{
				yield return null;
			}

			// The wait loop ends either when the request is done or when more than 10 seconds have
			// passed; this test separates the two cases.
			if (Time.time - startFetchingTime > timeout)
			{
				Debug.LogWarning("When fetching dynamic content texture from URL \"" + dynamicContentImageUrl + "\": got timeout after " + timeout + " seconds.");
			}
			else if (String.IsNullOrEmpty(request.error))
			{
				texture = request.texture;
			}
			else
			{
				Debug.LogWarning("When fetching dynamic content texture from URL \"" + dynamicContentImageUrl + "\": " + request.error);
			}
			request.Dispose();
		}

		isLoaded = true;
	}

	private void UpdateLockedRooms()
	{
		for (int i = 0; i < unlockStoryDates.Length; i++)
		{
			var locked = (DateTime.Now.CompareTo(unlockStoryDates[i]) < 0);
			// Story IDs are 1-based: array index 0 is story 1. A story is locked while the current
			// local time is earlier than its date.
			session.roomsDatabase.LockStory(i+1, locked);
		}
	}

	public string GetURL()
	{
		return dynamicContentLinkUrl;
	}

	public Texture2D GetTexture()
	{
		return texture;
	}

	public DateTime[] GetUnlockStoryDates()
	{
		return unlockStoryDates;
	}

	public bool HasContent()
	{
		return texture != null;
	}
}
