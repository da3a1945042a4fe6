/*
 * Tells the player that a disco party started (isStarting true) or ended. It is shown before build
 * toasts, and a queued disco toast of the same kind is not queued twice.
 */
using UnityEngine;

public class DiscoToast : Toast
{
	public bool isStarting;
	
	public DiscoToast (bool isStarting)
	{
		this.isStarting = isStarting;
		priority = 2;
		
		if(isStarting)
		{
			Setup("DISCO PARTY TIME!", new Color(0.85f, 0.3f, 0.8f));
		}
		else
		{
			Setup("THE DISCO PARTY IS OVER", new Color(0.45f, 0.35f, 0.6f));
		}
	}
	
	public override bool CheckEqual (Toast toast)
	{
		if(this == toast) return true;
		
		DiscoToast discoToast = toast as DiscoToast;
		return discoToast != null && discoToast.isStarting == isStarting;
	}
}
