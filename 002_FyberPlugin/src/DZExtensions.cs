/*
 * Adds a completion handler that destroys the tween's target, cast to DZDestroyable, and returns
 * the config for chaining.
 */
using UnityEngine;

/// <summary>
/// MILELIX extensions.
/// </summary>
public static class DZExtensions
{
	/// <summary>
	/// Destroys things when complete. 
	/// </summary>
	public static TweenConfig destroyWhenComplete(this TweenConfig config)
	{
		config.onComplete((AbstractTween tween) => {
							  ((tween as Tween).target as DZDestroyable).Destroy();
		});
		return config;
	}
	
}
