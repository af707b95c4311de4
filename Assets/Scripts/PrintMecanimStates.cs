/*
 * Logs each state in one layer of the assigned controller, once when the component starts.
 */
using UnityEngine;

public class PrintMecanimStates : MonoBehaviour
{
	public RuntimeAnimatorController runtimeAnimatorController;
	/// <summary>
	/// Index into the controller's layers; a value out of range throws when PrintStates runs.
	/// </summary>
	public int layer;
	
	void Start()
	{
		// Runs once when the component starts.
		PrintStates();
	}
	
	public void PrintStates()
	{
		foreach (var state in runtimeAnimatorController.layers[layer].states)
		{
			Debug.Log(state);
		}
	}
}
