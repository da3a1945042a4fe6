/*
 * Draws a party ball that hangs from a scrolling pole, cycles through three ball frames,
 * re-scatters three translucent light shafts behind it and tilts the whole container toward the
 * zoo's spring position. The constructor builds children in draw order: shafts first so the ball
 * covers their tops, then the pole last. It then hooks Update to run every frame.
 */
using System;
using UnityEngine;

public class DiscoBall : FContainer {
	private FAtlasElement[] _ballElements;
	
	private FRepeatMeshSprite _poleSprite;
	private FSprite _ballSprite;
	
	private FSprite[] _lightShafts = new FSprite[3];
	
	private FContainer _lightShaftHolder;
	
	private int _frame;
	
	/// <summary>
	/// Last tilt in radians from Atan2, kept public; rotation holds the same value converted to
	/// degrees plus 90.
	/// </summary>
	public float angle;
	
	public DiscoBall() {
		_ballElements = new FAtlasElement[] {
			Futile.atlasManager.GetElementWithName("Region/Disco/disco_ball/ball0"),
			Futile.atlasManager.GetElementWithName("Region/Disco/disco_ball/ball1"),
			Futile.atlasManager.GetElementWithName("Region/Disco/disco_ball/ball2")
		};
		
		_lightShaftHolder = new FContainer();
		AddChild(_lightShaftHolder);
		_lightShaftHolder.y = -25f;
		
		AddNewLightShafts();
		
		AddChild(_ballSprite = new FSprite(_ballElements[0]));
		_ballSprite.y = _lightShaftHolder.y;
		
		AddChild(_poleSprite = new FRepeatMeshSprite("Region/Disco/disco_ball/pole", 2, 50));
		// With anchorY at 1 the pole's top edge sits at y 37 and the pole extends downward toward
		// the ball.
		_poleSprite.anchorY = 1;
		_poleSprite.y = 37;
		
		ListenForUpdate(Update);
	}
	
	private void AddNewLightShafts() {
		for (int i = 0; i < 3; i++) {
			if (_lightShafts[i] == null) {
				DZDebug.Log("Creating light shaft");
				_lightShafts[i] = new FSprite("Region/Disco/disco_ball/light_shaft");
				_lightShafts[i].SetAnchor(0.5f, 1);
				_lightShaftHolder.AddChild(_lightShafts[i]);
			}
			// Each shaft gets a random tilt between -120 and 120 degrees. It sits 12 units from
			// the ball centre along that tilt plus 90, so the shafts fan out around the ball.
			float angle = RXRandom.Range(0, 240) - 120;
			float angle2 = angle + 90;
			Vector2 pos = RXMath.GetOffsetFromAngle(angle2, 12);
			
			 _lightShafts[i].SetPosition(pos);
			_lightShafts[i].rotation = angle;
			_lightShafts[i].alpha = RXRandom.Range(0.3f, 0.75f);
		}
	}
	
	private void Update() {
		_poleSprite.scrollX -= 0.1f;
		
		// Every fifth frame advances to the next of the three ball frames, wrapping back to the
		// first.
		if (Time.frameCount % 5 == 0) {
			_frame = (_frame + 1) % _ballElements.Length;
			_ballSprite.element = _ballElements[_frame];
		}
		
		// Every seventh frame the existing shafts are re-placed; sprites are only created on the
		// first call.
		if (Time.frameCount % 7 == 0) {
			AddNewLightShafts();
		}
		
		if (ZooSection.instance != null) {
			float dx = ZooSection.instance.springX - ZooSection.instance.worldContainer.x;
			// Worked example: dx of 0 gives Atan2(-130, 0) = -90 degrees, so rotation is 0 and the
			// ball hangs straight; dx of 130 gives -45 degrees and rotation 45.
			angle = Mathf.Atan2(-130, dx);
			rotation = angle * Mathf.Rad2Deg + 90;
		}
	}
}
