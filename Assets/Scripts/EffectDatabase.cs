/*
 * Declares an effect attribute that carries a prefab Transform, plus a Resources-loaded singleton
 * asset listing particle effect paths.
 */
using UnityEngine;
using Hello.Validation;

public class EffectAttribute : GameAttribute
{
	/// <summary>
	/// This is assigned in the inspector, and EffectAttribute's validation does not check it.
	/// </summary>
	public Transform Prefab;

	public override void OnValidateAttribute (ValidationResultHandler pResultHandler)
	{

	}
}

public class EffectDatabase : ValidatableScriptableObject
{
	public static string Effects_Particles_BubblesLarge = "Effects/Particles/BubblesLarge";
	public static string Effects_Particles_BubblesPath = "Effects/Particles/BubblesPath";

	#region singleton
	static EffectDatabase _instance;
	public static EffectDatabase Instance {
		get {
			// Unlike AudioDatabase, a failed load here is logged. Because null is never cached,
			// each access while the asset is missing retries the load and logs again.
			if(_instance == null) {
				_instance = Resources.Load("Singletons/EffectDatabase") as EffectDatabase;
				
				if(_instance == null) {
					Debug.Log("Singletons/EffectDatabase not found");
				}
			}
			
			return _instance;
		}
	}
	#endregion

	public override void OnValidateObject(ValidationResultHandler pResultHandler) {

	}

	/// <summary>
	/// This returns a fresh two-element array built from the static path fields on each call.
	/// </summary>
	public string[] Loadables { get {
			return new string[]{
				Effects_Particles_BubblesLarge,
				Effects_Particles_BubblesPath,
			};
		}}
}
