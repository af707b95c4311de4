/*
 * Holds the sound path strings and two inspector-set audio settings in one asset, loaded once from
 * Resources and shared through Instance. Each static field's name is its own path with the slashes
 * turned into underscores and "Sfx" as the prefix. LoadableSounds hands out all of these paths as
 * an array that is written out by hand. Adding a sound therefore takes both a new field and a
 * matching entry in that array. Otherwise the new path is never returned. The static paths live in
 * code rather than in the asset, because Unity does not serialize static fields. Only ButtonClick
 * and MenuMusic come from the loaded asset's data.
 */
using UnityEngine;
using Hello.Validation;

public class AudioDatabase : ValidatableScriptableObject
{
	/// <summary>
	/// The fields are ordinary static strings rather than const or readonly. LoadableSounds reads
	/// them at the moment it is called, so any reassignment shows up in the next array it returns.
	/// </summary>
	public static string Sfx_Bedroom_AlarmClock = "Sfx/Bedroom/AlarmClock";
	public static string Sfx_Bedroom_Giggle = "Sfx/Bedroom/Giggle";
	public static string Sfx_Bedroom_LampClick = "Sfx/Bedroom/LampClick";
	public static string Sfx_Bedroom_Mutter = "Sfx/Bedroom/Mutter";
	public static string Sfx_Bedroom_Plant = "Sfx/Bedroom/Plant";
	public static string Sfx_Bedroom_Snore = "Sfx/Bedroom/Snore";
	public static string Sfx_Bedroom_ToyCar = "Sfx/Bedroom/ToyCar";
	/// <summary>
	/// Paths are grouped by the folder segment after "Sfx/", and the fields are listed
	/// alphabetically within and across groups.
	/// </summary>
	public static string Sfx_Bubbles_Bubbles = "Sfx/Bubbles/Bubbles";
	public static string Sfx_Bubbles_Bubbling = "Sfx/Bubbles/Bubbling";
	public static string Sfx_Bubbles_Pop = "Sfx/Bubbles/Pop";
	/// <summary>
	/// Per-character clips are grouped under one folder. The character's name begins the last path
	/// segment, and the reaction follows it.
	/// </summary>
	public static string Sfx_Characters_FrankGiggle = "Sfx/Characters/FrankGiggle";
	public static string Sfx_Characters_FrankNo = "Sfx/Characters/FrankNo";
	public static string Sfx_Characters_FrankYes = "Sfx/Characters/FrankYes";
	public static string Sfx_Characters_JenGiggle = "Sfx/Characters/JenGiggle";
	public static string Sfx_Characters_JenNo = "Sfx/Characters/JenNo";
	public static string Sfx_Characters_JenYes = "Sfx/Characters/JenYes";
	public static string Sfx_Characters_OliviaEat = "Sfx/Characters/OliviaEat";
	public static string Sfx_Characters_OliviaGiggle = "Sfx/Characters/OliviaGiggle";
	public static string Sfx_Characters_OliviaHiccups = "Sfx/Characters/OliviaHiccups";
	public static string Sfx_Characters_OliviaInking = "Sfx/Characters/OliviaInking";
	public static string Sfx_Characters_OliviaNo = "Sfx/Characters/OliviaNo";
	public static string Sfx_Characters_OliviaScared = "Sfx/Characters/OliviaScared";
	public static string Sfx_Characters_OliviaYes = "Sfx/Characters/OliviaYes";
	public static string Sfx_Characters_TinaGiggle = "Sfx/Characters/TinaGiggle";
	public static string Sfx_Characters_TinaNo = "Sfx/Characters/TinaNo";
	public static string Sfx_Characters_TinaYes = "Sfx/Characters/TinaYes";
	public static string Sfx_Characters_TinaYesOrGiggle = "Sfx/Characters/TinaYesOrGiggle";
	public static string Sfx_Characters_WallyGiggle = "Sfx/Characters/WallyGiggle";
	public static string Sfx_Characters_WallyNo = "Sfx/Characters/WallyNo";
	public static string Sfx_Characters_WallySad = "Sfx/Characters/WallySad";
	public static string Sfx_Characters_WallySneeze = "Sfx/Characters/WallySneeze";
	public static string Sfx_Characters_WallyYes = "Sfx/Characters/WallyYes";
	/// <summary>
	/// This path and Sfx_Giggle sit directly under "Sfx/" with no subfolder, so their field names
	/// have only two parts.
	/// </summary>
	public static string Sfx_Click = "Sfx/Click";
	public static string Sfx_Dressing_Dressing = "Sfx/Dressing/Dressing";
	public static string Sfx_Drums_All = "Sfx/Drums/All";
	public static string Sfx_Drums_BassDrum = "Sfx/Drums/BassDrum";
	public static string Sfx_Drums_BottleLeft = "Sfx/Drums/BottleLeft";
	public static string Sfx_Drums_BottleRight = "Sfx/Drums/BottleRight";
	public static string Sfx_Drums_Cymbal = "Sfx/Drums/Cymbal";
	public static string Sfx_Drums_CymbalRide = "Sfx/Drums/CymbalRide";
	public static string Sfx_Drums_CymbalStar = "Sfx/Drums/CymbalStar";
	public static string Sfx_Drums_HiHat = "Sfx/Drums/HiHat";
	public static string Sfx_Drums_Shaker01 = "Sfx/Drums/Shaker01";
	public static string Sfx_Drums_Shaker02 = "Sfx/Drums/Shaker02";
	public static string Sfx_Drums_Shaker03 = "Sfx/Drums/Shaker03";
	public static string Sfx_Drums_SnareDrum = "Sfx/Drums/SnareDrum";
	public static string Sfx_Eat_All = "Sfx/Eat/All";
	public static string Sfx_Eat_Long = "Sfx/Eat/Long";
	public static string Sfx_Eat_No = "Sfx/Eat/No";
	public static string Sfx_Eat_OliviaDislikeFood = "Sfx/Eat/OliviaDislikeFood";
	public static string Sfx_Eat_Short = "Sfx/Eat/Short";
	/// <summary>
	/// The numbered paths differ only in their suffix, so a caller can pick one by index from a
	/// list of these fields.
	/// </summary>
	public static string Sfx_FishJam_FishJam_1 = "Sfx/FishJam/FishJam_1";
	public static string Sfx_FishJam_FishJam_2 = "Sfx/FishJam/FishJam_2";
	public static string Sfx_FishJam_FishJam_3 = "Sfx/FishJam/FishJam_3";
	public static string Sfx_FishJam_FishJam_4 = "Sfx/FishJam/FishJam_4";
	public static string Sfx_Giggle = "Sfx/Giggle";
	public static string Sfx_Jamming_Jam_Frank = "Sfx/Jamming/Jam_Frank";
	public static string Sfx_Jamming_Jam_Jen = "Sfx/Jamming/Jam_Jen";
	public static string Sfx_Jamming_Jam_Olivia = "Sfx/Jamming/Jam_Olivia";
	public static string Sfx_Jamming_Jam_Tina = "Sfx/Jamming/Jam_Tina";
	public static string Sfx_Jamming_Jam_Wally = "Sfx/Jamming/Jam_Wally";
	public static string Sfx_Jamming_Pitch_Wally = "Sfx/Jamming/Pitch_Wally";
	/// <summary>
	/// Music is kept under the "Sfx/" root like every other entry here. As a result, LoadableSounds
	/// returns it alongside the effects.
	/// </summary>
	public static string Sfx_Music_Menu = "Sfx/Music/Menu";
	public static string Sfx_Paint_Paint = "Sfx/Paint/Paint";
	public static string Sfx_Pinball_Pinball1 = "Sfx/Pinball/Pinball1";
	public static string Sfx_Pinball_Pinball2 = "Sfx/Pinball/Pinball2";
	public static string Sfx_Rings_Ring1 = "Sfx/Rings/Ring1";
	public static string Sfx_Rings_Ring2 = "Sfx/Rings/Ring2";
	public static string Sfx_Rings_Ring3 = "Sfx/Rings/Ring3";
	public static string Sfx_Rings_Ring4 = "Sfx/Rings/Ring4";
	public static string Sfx_Rings_Ring5 = "Sfx/Rings/Ring5";
	public static string Sfx_Rings_RingCompletion = "Sfx/Rings/RingCompletion";
	public static string Sfx_Rings_Spin = "Sfx/Rings/Spin";
	/// <summary>
	/// The double underscore segments in these field names come straight from the underscores
	/// already present in the path's last segment.
	/// </summary>
	public static string Sfx_ShowTime_Show_Time_Applause = "Sfx/ShowTime/Show_Time_Applause";
	public static string Sfx_ShowTime_Show_Time_Frank = "Sfx/ShowTime/Show_Time_Frank";
	public static string Sfx_ShowTime_Show_Time_Jen = "Sfx/ShowTime/Show_Time_Jen";
	public static string Sfx_ShowTime_Show_Time_Olivia = "Sfx/ShowTime/Show_Time_Olivia";
	public static string Sfx_ShowTime_Show_Time_Tina = "Sfx/ShowTime/Show_Time_Tina";
	public static string Sfx_ShowTime_Show_Time_Wally = "Sfx/ShowTime/Show_Time_Wally";
	public static string Sfx_Tools_Clean = "Sfx/Tools/Clean";
	public static string Sfx_Tools_DropDrum = "Sfx/Tools/DropDrum";
	public static string Sfx_Tools_DropGeneric = "Sfx/Tools/DropGeneric";
	public static string Sfx_Tools_DropMic = "Sfx/Tools/DropMic";
	public static string Sfx_Tools_NextRoom = "Sfx/Tools/NextRoom";
	public static string Sfx_Tools_Sponge = "Sfx/Tools/Sponge";
	public static string Sfx_Tools_Swish = "Sfx/Tools/Swish";
	public static string Sfx_Tools_Toothbrush = "Sfx/Tools/Toothbrush";
	/// <summary>
	/// Unity serializes these public instance fields into the asset, so their values come from the
	/// loaded AudioDatabase and not from code.
	/// </summary>
	public AudioSetting ButtonClick;
	public AudioSetting MenuMusic;
#region singleton
	/// <summary>
	/// This caches the asset after the first successful load, so later Instance calls skip
	/// Resources.Load.
	/// </summary>
	static AudioDatabase _instance;
	public static AudioDatabase Instance {
		get {
			// Unity's overloaded == also treats a destroyed asset as null. In that case the
			// property reloads it from Resources.
			if(_instance == null) {
				// If no asset exists at this path, or it is not an AudioDatabase, the `as` cast
				// yields null. That null is returned, and the load is tried again on the next
				// access.
				_instance = Resources.Load("Singletons/AudioDatabase") as AudioDatabase;
			}
			
			return _instance;
		}
	}
#endregion
	/// <summary>
	/// This override adds nothing to pResultHandler, so validating this asset reports no results.
	/// </summary>
	public override void OnValidateObject(ValidationResultHandler pResultHandler) {
	}

	/// <summary>
	/// A new array is built on every access, so a caller can modify the one it receives without
	/// affecting other callers. Each access still allocates a fresh 87-element array.
	/// </summary>
	public string[] LoadableSounds { get {
			// It holds every static path field once, in declaration order. The trailing comments
			// repeat each path's value for reading.
			return new string[]{
				Sfx_Bedroom_AlarmClock, //Sfx/Bedroom/AlarmClock
				Sfx_Bedroom_Giggle, //Sfx/Bedroom/Giggle
				Sfx_Bedroom_LampClick, //Sfx/Bedroom/LampClick
				Sfx_Bedroom_Mutter, //Sfx/Bedroom/Mutter
				Sfx_Bedroom_Plant, //Sfx/Bedroom/Plant
				Sfx_Bedroom_Snore, //Sfx/Bedroom/Snore
				Sfx_Bedroom_ToyCar, //Sfx/Bedroom/ToyCar
				Sfx_Bubbles_Bubbles, //Sfx/Bubbles/Bubbles
				Sfx_Bubbles_Bubbling, //Sfx/Bubbles/Bubbling
				Sfx_Bubbles_Pop, //Sfx/Bubbles/Pop
				Sfx_Characters_FrankGiggle, //Sfx/Characters/FrankGiggle
				Sfx_Characters_FrankNo, //Sfx/Characters/FrankNo
				Sfx_Characters_FrankYes, //Sfx/Characters/FrankYes
				Sfx_Characters_JenGiggle, //Sfx/Characters/JenGiggle
				Sfx_Characters_JenNo, //Sfx/Characters/JenNo
				Sfx_Characters_JenYes, //Sfx/Characters/JenYes
				Sfx_Characters_OliviaEat, //Sfx/Characters/OliviaEat
				Sfx_Characters_OliviaGiggle, //Sfx/Characters/OliviaGiggle
				Sfx_Characters_OliviaHiccups, //Sfx/Characters/OliviaHiccups
				Sfx_Characters_OliviaInking, //Sfx/Characters/OliviaInking
				Sfx_Characters_OliviaNo, //Sfx/Characters/OliviaNo
				Sfx_Characters_OliviaScared, //Sfx/Characters/OliviaScared
				Sfx_Characters_OliviaYes, //Sfx/Characters/OliviaYes
				Sfx_Characters_TinaGiggle, //Sfx/Characters/TinaGiggle
				Sfx_Characters_TinaNo, //Sfx/Characters/TinaNo
				Sfx_Characters_TinaYes, //Sfx/Characters/TinaYes
				Sfx_Characters_TinaYesOrGiggle, //Sfx/Characters/TinaYesOrGiggle
				Sfx_Characters_WallyGiggle, //Sfx/Characters/WallyGiggle
				Sfx_Characters_WallyNo, //Sfx/Characters/WallyNo
				Sfx_Characters_WallySad, //Sfx/Characters/WallySad
				Sfx_Characters_WallySneeze, //Sfx/Characters/WallySneeze
				Sfx_Characters_WallyYes, //Sfx/Characters/WallyYes
				Sfx_Click, //Sfx/Click
				Sfx_Dressing_Dressing, //Sfx/Dressing/Dressing
				Sfx_Drums_All, //Sfx/Drums/All
				Sfx_Drums_BassDrum, //Sfx/Drums/BassDrum
				Sfx_Drums_BottleLeft, //Sfx/Drums/BottleLeft
				Sfx_Drums_BottleRight, //Sfx/Drums/BottleRight
				Sfx_Drums_Cymbal, //Sfx/Drums/Cymbal
				Sfx_Drums_CymbalRide, //Sfx/Drums/CymbalRide
				Sfx_Drums_CymbalStar, //Sfx/Drums/CymbalStar
				Sfx_Drums_HiHat, //Sfx/Drums/HiHat
				Sfx_Drums_Shaker01, //Sfx/Drums/Shaker01
				Sfx_Drums_Shaker02, //Sfx/Drums/Shaker02
				Sfx_Drums_Shaker03, //Sfx/Drums/Shaker03
				Sfx_Drums_SnareDrum, //Sfx/Drums/SnareDrum
				Sfx_Eat_All, //Sfx/Eat/All
				Sfx_Eat_Long, //Sfx/Eat/Long
				Sfx_Eat_No, //Sfx/Eat/No
				Sfx_Eat_OliviaDislikeFood, //Sfx/Eat/OliviaDislikeFood
				Sfx_Eat_Short, //Sfx/Eat/Short
				Sfx_FishJam_FishJam_1, //Sfx/FishJam/FishJam_1
				Sfx_FishJam_FishJam_2, //Sfx/FishJam/FishJam_2
				Sfx_FishJam_FishJam_3, //Sfx/FishJam/FishJam_3
				Sfx_FishJam_FishJam_4, //Sfx/FishJam/FishJam_4
				Sfx_Giggle, //Sfx/Giggle
				Sfx_Jamming_Jam_Frank, //Sfx/Jamming/Jam_Frank
				Sfx_Jamming_Jam_Jen, //Sfx/Jamming/Jam_Jen
				Sfx_Jamming_Jam_Olivia, //Sfx/Jamming/Jam_Olivia
				Sfx_Jamming_Jam_Tina, //Sfx/Jamming/Jam_Tina
				Sfx_Jamming_Jam_Wally, //Sfx/Jamming/Jam_Wally
				Sfx_Jamming_Pitch_Wally, //Sfx/Jamming/Pitch_Wally
				Sfx_Music_Menu, //Sfx/Music/Menu
				Sfx_Paint_Paint, //Sfx/Paint/Paint
				Sfx_Pinball_Pinball1, //Sfx/Pinball/Pinball1
				Sfx_Pinball_Pinball2, //Sfx/Pinball/Pinball2
				Sfx_Rings_Ring1, //Sfx/Rings/Ring1
				Sfx_Rings_Ring2, //Sfx/Rings/Ring2
				Sfx_Rings_Ring3, //Sfx/Rings/Ring3
				Sfx_Rings_Ring4, //Sfx/Rings/Ring4
				Sfx_Rings_Ring5, //Sfx/Rings/Ring5
				Sfx_Rings_RingCompletion, //Sfx/Rings/RingCompletion
				Sfx_Rings_Spin, //Sfx/Rings/Spin
				Sfx_ShowTime_Show_Time_Applause, //Sfx/ShowTime/Show_Time_Applause
				Sfx_ShowTime_Show_Time_Frank, //Sfx/ShowTime/Show_Time_Frank
				Sfx_ShowTime_Show_Time_Jen, //Sfx/ShowTime/Show_Time_Jen
				Sfx_ShowTime_Show_Time_Olivia, //Sfx/ShowTime/Show_Time_Olivia
				Sfx_ShowTime_Show_Time_Tina, //Sfx/ShowTime/Show_Time_Tina
				Sfx_ShowTime_Show_Time_Wally, //Sfx/ShowTime/Show_Time_Wally
				Sfx_Tools_Clean, //Sfx/Tools/Clean
				Sfx_Tools_DropDrum, //Sfx/Tools/DropDrum
				Sfx_Tools_DropGeneric, //Sfx/Tools/DropGeneric
				Sfx_Tools_DropMic, //Sfx/Tools/DropMic
				Sfx_Tools_NextRoom, //Sfx/Tools/NextRoom
				Sfx_Tools_Sponge, //Sfx/Tools/Sponge
				Sfx_Tools_Swish, //Sfx/Tools/Swish
				Sfx_Tools_Toothbrush, //Sfx/Tools/Toothbrush
			};
		}}
}
