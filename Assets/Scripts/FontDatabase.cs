/*
 * Asset pairing one language value with normal and large tk2d fonts.
 */
using UnityEngine;
using Hello;

public class FontDatabase : ScriptableObject
{
	[SupportedLanguage]
	public string language;
	public tk2dFont fontNormal;
	public tk2dFont fontLarge;
}
