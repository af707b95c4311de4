/*
 * Fetches a settings JSON from a fixed URL, stores it in PlayerPrefs under a cache key, then
 * starts a DynamicContentData.SetContent coroutine on the cached text. When there is no network or
 * the request times out, a bundled default settings resource replaces the cache instead. Load must
 * be called first: it stores the session and the timeout. Update then polls the request each
 * frame.
 */
using RalneTor;
using UnityEngine;

public class DynamicContentLoader : MonoBehaviour
{
	private const string DEFAULT_SETTINGS_PATH = "default_settings";
	private const string DYNAMIC_CONTENT_JSON_CACHE_KEY = "dynamicContentCache";
	private const string SETTINGS_URL = "https://content.example/live/Ocean_Adventure/settings.json";

	public bool hasTimedOut = false;

	private ApplicationSession _session;
	private float timeoutDuration;
	private float startLoadingTime;
	private WWW www;

	public void ResetLoader ()
	{
		hasTimedOut = false;
		www = null;
	}

	public void Update()
	{
		// Nothing to do once timed out, with no pending request, or when the content has already
		// been loaded.
		if (hasTimedOut || www == null || _session.dynamicContentData.isLoaded)
		{
			return;
		}

		// A successful download overwrites the cache, so the latest good file is what
		// LoadFromCache and later language switches use.
		if (www != null && www.isDone && string.IsNullOrEmpty(www.error))
		{
			// Set the cache to latest downloaded file
			PlayerPrefs.SetString(DYNAMIC_CONTENT_JSON_CACHE_KEY, www.text);
			LoadFromCache();
			www = null;
		}
		else if ((Time.time - startLoadingTime) >= timeoutDuration)
		{
			Debug.LogWarning("Timeout when attempting to fetch dynamic content.");
			hasTimedOut = true;
			LoadDefaultSettings();
		}
	}

	public void Load(ApplicationSession pSession, float pTimeoutDuration)
	{
		_session = pSession;
		timeoutDuration = pTimeoutDuration;

		LoadFromInternet();
	}

	private void LoadFromInternet()
	{
		startLoadingTime = Time.time;

		if (string.IsNullOrEmpty(SETTINGS_URL) || (Application.internetReachability == NetworkReachability.NotReachable))
		{
			LoadDefaultSettings();
			return;
		}

		www = new WWW(SETTINGS_URL);
	}

	private void LoadDefaultSettings()
	{
		Debug.Log("Loading default settings from: " + DEFAULT_SETTINGS_PATH);

		TextAsset file = (Resources.Load(DEFAULT_SETTINGS_PATH, typeof(TextAsset)) as TextAsset);
		// The bundled text is written into the cache, so a later LoadFromCache, for example after
		// a language change, reads the defaults.
		PlayerPrefs.SetString(DYNAMIC_CONTENT_JSON_CACHE_KEY, file.text);
		LoadFromCache();
	}

	public bool isLoaded
	{
		get
		{
			return (_session != null && _session.dynamicContentData != null)
				&& _session.dynamicContentData.isLoaded;
		}
	}

	/// <returns><c>true</c>, if json was loaded from cache successfully, <c>false</c> otherwise.</returns>
	public bool LoadFromCache()
	{
		string json = PlayerPrefs.GetString(DYNAMIC_CONTENT_JSON_CACHE_KEY);
		if (string.IsNullOrEmpty(json))
		{
			Debug.LogWarning("When getting dynamic content JSON file from \"" + SETTINGS_URL + "\": " + www.error);
			// We don't want to try again, since it failed and the cache is empty.
			_session.dynamicContentData.isLoaded = true;
			return false;
		}

		// Parses the cached JSON for the current language, so a language switch can reload content
		// without fetching again.
		StartCoroutine(_session.dynamicContentData.SetContent(Globalizer.CurrentLanguage, JSONNode.CreateFromString(json)));
		return true;
	}
}
