// Stand-in for RXTweenChain (Futile framework's RX utilities): tweens added in order and played one
// after another, each starting when the one before completes.
using System.Collections.Generic;

public class RXTweenChain
{
	private class Link
	{
		public object target;
		public float duration;
		public TweenConfig config;
	}

	private readonly List<Link> _links = new List<Link>();

	public RXTweenChain Add(object target, float duration, TweenConfig config)
	{
		_links.Add(new Link { target = target, duration = duration, config = config });
		return this;
	}

	public void Play()
	{
		PlayLink(0);
	}

	private void PlayLink(int index)
	{
		if (index >= _links.Count) return;
		Link link = _links[index];
		// A killed tween never completes, so killing stops the rest of the chain too
		link.config.onComplete((AbstractTween tween) => PlayLink(index + 1));
		Go.to(link.target, link.duration, link.config);
	}
}
