/*
 * Marker property attribute with no data, applied to FontDatabase.language.
 */
using UnityEngine;

public class SupportedLanguageAttribute : PropertyAttribute
{
	public SupportedLanguageAttribute ()
	{
	}
}
