/*
 * Runs a ring room where the character is given the view manager and rings report when they are
 * activated. Activating two different rings completes the objectives. The rings are disabled at
 * validation, enabled with a callback on entry and disabled again on leaving.
 */
using System.Collections.Generic;
using Hello;
using Hello.Validation;
using RenvaTra.ChainReaction;
using UnityEngine;

public class RoomS04R02 : BaseRoom
{
	private YesNoController jen;

	protected override void OnValidateComponent(ValidationResultHandler pResultHandler)
	{
		base.OnValidateComponent(pResultHandler);
		jen = GetElement<YesNoController>("*/JenGRP");
		GetElement<GoWithTheFlow>("*/JenGRP");
		
		GetComponentsInChildren<RingInTheFlow>(true).ForEach(x => x.enabled=false);
	}

	private Dictionary<RingInTheFlow, bool> collectedRings;

	public override void EnterRoom()
	{
		ResumeRoom();
		// This is rebuilt on each entry, so ring progress resets. Because rings are keys, repeat
		// activations of one ring count only once.
		collectedRings = new Dictionary<RingInTheFlow, bool>();
		GetComponentsInChildren<RingInTheFlow>(true).ForEach(x => 
		{
			x.enabled = true;
			x.ActivatedRing = OnActivatedRing;
			collectedRings.Add(x, false);
		});

		jen.GetComponent<GoWithTheFlow>().SetViewManager(session.viewManager);
		jen.StartCharacter();
	}

	public override void LeaveRoom()
	{
		PauseRoom();
		
		jen.GetComponent<GoWithTheFlow>().LeaveRoom();
		
		
		GetComponentsInChildren<RingInTheFlow>(true).ForEach(x => 
		{
			x.enabled = false;
			x.ActivatedRing = null;
		});
		
		jen.StopCharacter();
	}

	private void OnActivatedRing(RingInTheFlow pRing)
	{
		// After completion, further activations are ignored, so count == 2 fires
		// CompleteObjectives only once.
		if(isCompleted) 
		{
			return;
		}
		collectedRings[pRing] = true;
		int count = 0;
		foreach(KeyValuePair<RingInTheFlow, bool> ringAndValue in collectedRings)
		{
			if(ringAndValue.Value)
			{
				count++;
			}
		}
		
		if(count == 2)
		{
			CompleteObjectives();
		}
		
		
	}
}
