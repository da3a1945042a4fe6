/*
 * Builds and animates the sprite for one aircraft or rocket, picked by the type in its
 * AircraftData. The constructor puts the body and any rotor blades into a child container called
 * inner. It then registers HandleUpdate to run each frame. HandleUpdate sways inner for floating
 * types, spins the blades and, for rockets, spawns exhaust particles while flyAmount is positive.
 * CreateShadow and GoToMode are called from outside: one builds a matching shadow the caller must
 * place, the other tints the body and blades for sleep or disco.
 */
using UnityEngine;

public class Aircraft : FContainer
{
    public AircraftData data;

    /// <summary>
    /// Holds the body and blades so HandleUpdate can sway them together by moving inner, while the
    /// aircraft's own position stays put.
    /// </summary>
    public FContainer inner;
    public FSprite mainSprite;

    public AircraftType type;

    private bool isSmallHeli;

    /// <summary>
    /// The blade sprite rotates inside this container, and the container is squashed vertically, so
    /// the spinning blade draws as a flat ellipse seen from the side.
    /// </summary>
    public FContainer topBladesContainer;
    public FSprite topBlades;

    public FContainer topBlades2Container;
    public FSprite topBlades2;

    public FSprite tailBlades;

    /// <summary>
    /// When false, HandleUpdate returns at once, so swaying, blade spin and exhaust all stop and
    /// inner keeps its last offset.
    /// </summary>
    public bool shouldAnimate = true;

    /// <summary>
    /// Read only as a switch in HandleUpdate: any value above zero makes rockets emit exhaust, and
    /// zero or less stops it.
    /// </summary>
    private float _flyAmount;

    /// <summary>
    /// Set only for the two rocket types and left null otherwise; the owner must add it to the
    /// display, because the aircraft never adds it itself.
    /// </summary>
    public FParticleSystem particleSystem;

    /// <summary>
    /// One definition reused for every exhaust particle: HandleUpdate overwrites its fields before
    /// each AddParticle call.
    /// </summary>
    public FParticleDefinition pdA;

    /// <summary>
    /// Each branch sets the body sprite with anchorY 0, so its bottom edge sits at its y, and
    /// places blades relative to the body's width and height. An unmatched type only logs a message
    /// and leaves mainSprite unset.
    /// </summary>
    public Aircraft(AircraftData data)
    {
        this.data = data;

        this.type = data.type;

        inner = new FContainer();
        AddChild(inner);

        if (type == AircraftType.HotAirBalloon)
        {
            mainSprite = new FSprite("Region/Helipad/balloon/balloon");
            mainSprite.y = -2;
            mainSprite.anchorY = 0;
        }
        else if (type == AircraftType.Ultralight)
        {
            mainSprite = new FSprite("Region/Helipad/ultralight/ultralight");
            mainSprite.anchorY = 0;
            mainSprite.y = -2;

            this.topBladesContainer = new FContainer();
            // A scaleY of 0.3 flattens the rotor disc; the 7.5 degree start angle only offsets
            // where the spin begins.
            this.topBladesContainer.scaleY = 0.3f;
            this.topBlades = new FSprite("Region/Helipad/blades/top_blades");
            this.topBlades.rotation = 7.5f;
            this.topBladesContainer.AddChild(this.topBlades);

            this.tailBlades = new FSprite("Region/Helipad/blades/tail_blades");

            float tailX = 24;

            // Offsets are measured from the body's left edge (-width / 2) and from its top
            // (height), so with a body 40 wide the rotor hub sits at x = -20 + 9 = -11.
            this.topBladesContainer.SetPosition(-mainSprite.width / 2f + 9, mainSprite.height - 3);
            this.tailBlades.SetPosition(-mainSprite.width / 2f + tailX, mainSprite.height - 7);
        }
        else if (type ==AircraftType.SmallHeli)
        {
            mainSprite = new FSprite("Region/Helipad/smallchopper/small");
            mainSprite.anchorY = 0;
            mainSprite.y = -2;

            this.topBladesContainer = new FContainer();
            this.topBladesContainer.scaleY = 0.3f;
            this.topBlades = new FSprite("Region/Helipad/blades/top_blades");
            this.topBlades.rotation = 7.5f;
            this.topBladesContainer.AddChild(this.topBlades);

            this.tailBlades = new FSprite("Region/Helipad/blades/tail_blades");

            float tailX = 34;
       
            this.topBladesContainer.SetPosition(-mainSprite.width / 2f + 13, mainSprite.height - 3);
            this.tailBlades.SetPosition(-mainSprite.width / 2f + tailX, mainSprite.height - 12);
        }
        else if (type == AircraftType.LargeHeli)
        {
            mainSprite = new FSprite("Region/Helipad/largechopper/large");
            mainSprite.anchorY = 0;
            mainSprite.y = -2;

            this.topBladesContainer = new FContainer();
            this.topBladesContainer.scaleY = 0.3f;
            this.topBlades = new FSprite("Region/Helipad/blades/top_blades_big");
            this.topBlades.rotation = 7.5f;
            this.topBladesContainer.AddChild(this.topBlades);


            this.tailBlades = new FSprite("Region/Helipad/blades/tail_blades");

            float tailX = 45;

            this.topBladesContainer.SetPosition(-mainSprite.width / 2f + 17, mainSprite.height - 3);
            this.tailBlades.SetPosition(-mainSprite.width / 2f + tailX, mainSprite.height - 11);
        }
        else if (type == AircraftType.DualRotor)
        {
            mainSprite = new FSprite("Region/Helipad/dualrotor/dualrotor");
            mainSprite.anchorY = 0;
            mainSprite.y = -3;

            this.topBladesContainer = new FContainer();
            this.topBladesContainer.scaleY = 0.3f;
            this.topBlades = new FSprite("Region/Helipad/blades/top_blades_big");
            this.topBlades.rotation = 7.5f;
            this.topBladesContainer.AddChild(this.topBlades);

            this.topBlades2Container = new FContainer();
            this.topBlades2Container.scaleY = 0.3f;
            this.topBlades2 = new FSprite("Region/Helipad/blades/top_blades_big");
            this.topBlades2.rotation = 7.5f;
            this.topBlades2Container.AddChild(this.topBlades2);

            this.topBladesContainer.SetPosition(-mainSprite.width / 2f + 11, mainSprite.height - 5);
            // The second rotor is measured from the right edge instead (width / 2 - 7), so the two
            // rotors sit at opposite ends of the body.
            this.topBlades2Container.SetPosition(mainSprite.width / 2f - 7, mainSprite.height - 3);
        }
        else if (type == AircraftType.Blimp)
        {
            mainSprite = new FSprite("Region/Helipad/blimp/blimp");
            mainSprite.y = -2;
            mainSprite.anchorY = 0;
        }
        else if (type == AircraftType.Warper)
        {
            mainSprite = new FSprite("Region/Helipad/warper/warper");
            mainSprite.anchorY = 0;

            this.topBladesContainer = new FContainer();
            this.topBladesContainer.scaleY = 0.3f;
            this.topBlades = new FSprite("Region/Helipad/blades/top_blades");
            this.topBlades.rotation = 7.5f;
            this.topBladesContainer.AddChild(this.topBlades);
            this.topBladesContainer.SetPosition(-mainSprite.width / 2f + 22.5f, mainSprite.height - 1);
        }
        else if (type == AircraftType.Timeboni)
        {
            mainSprite = new FSprite("Region/Helipad/timeboni/timeboni");
            mainSprite.anchorY = 0;

            this.topBladesContainer = new FContainer();
            this.topBladesContainer.scaleY = 0.3f;
            this.topBlades = new FSprite("Region/Helipad/blades/top_blades");
            this.topBlades.rotation = 7.5f;
            this.topBladesContainer.AddChild(this.topBlades);
            this.topBladesContainer.SetPosition(-mainSprite.width / 2f + 23.5f, mainSprite.height - 3);
        }
        else if (type == AircraftType.FiftySeven)
        {
            mainSprite = new FSprite("Region/Helipad/fiftyseven/fiftyseven");
            mainSprite.anchorY = 0;
            mainSprite.y = -2;
            mainSprite.x = -3;

            this.topBladesContainer = new FContainer();
            this.topBladesContainer.scaleY = 0.3f;
            this.topBlades = new FSprite("Region/Helipad/blades/top_blades");
            this.topBlades.rotation = 7.5f;
            this.topBladesContainer.AddChild(this.topBlades);
            // This type and the next use fixed coordinates rather than ones derived from the body
            // size.
            this.topBladesContainer.SetPosition(-4.5f, 15);
        }
        else if (type == AircraftType.Gondola)
        {
            mainSprite = new FSprite("Region/Helipad/gondola/gondola");
            mainSprite.anchorY = 0;
            mainSprite.y = -2;
            mainSprite.x = 1;
            RXWatcher.Watch(mainSprite);

            this.topBladesContainer = new FContainer();
            this.topBladesContainer.scaleY = 0.3f;
            this.topBlades = new FSprite("Region/Helipad/blades/top_blades");
            this.topBlades.rotation = 7.5f;
            this.topBladesContainer.AddChild(this.topBlades);
            this.topBladesContainer.SetPosition(1.5f, 32f);
            RXWatcher.Watch(this.topBladesContainer);
        }
        else if (type == AircraftType.MoonRocket)
        {
            mainSprite = new FSprite("Region/LaunchPad/moon/rocket");
            mainSprite.anchorY = 0;
            mainSprite.y = 0;
            mainSprite.x = 0;


            // Up to 50 particles can be live at once in this system.
            this.particleSystem = new FParticleSystem(50);

            this.pdA = new FParticleDefinition("Extra/Particle_Dots");
        }
        else if (type == AircraftType.MarsRocket)
        {
            mainSprite = new FSprite("Region/LaunchPad/mars/rocket");
            mainSprite.anchorY = 0;
            mainSprite.y = 6;
            mainSprite.x = -1;

            this.particleSystem = new FParticleSystem(50);

            this.pdA = new FParticleDefinition("Extra/Particle_Dots");
        }
        else
        {
            DZDebug.Log("Error: Invalid aircraft type!");
        }

        // Body first, then the blades, so the blades draw over the body.
        inner.AddChild(mainSprite);

        if (this.topBladesContainer != null)
        {
            inner.AddChild(this.topBladesContainer);
        }

        if (this.topBlades2Container != null)
        {
            inner.AddChild(this.topBlades2Container);
        }

        if (this.tailBlades != null)
        {
            inner.AddChild(this.tailBlades);
        }

        // From here HandleUpdate runs every frame for as long as this container is listening.
        ListenForUpdate(HandleUpdate);
    }


    /// <summary>
    /// Returns a new, unparented container. Two types set a bottom anchor and an x offset that
    /// matches their body's x, and the rockets are shifted up a few units. An unknown type returns
    /// an empty container after logging.
    /// </summary>
    public FContainer CreateShadow()
    {
        FContainer shadow = new FContainer();

        if (type == AircraftType.HotAirBalloon)
        {
            FSprite sprite = new FSprite("Region/Helipad/balloon/shadow");
            shadow.AddChild(sprite);
        }
        else if (type == AircraftType.Ultralight)
        {
            FSprite sprite = new FSprite("Region/Helipad/ultralight/shadow");
            shadow.AddChild(sprite);
        }
        else if (type == AircraftType.SmallHeli)
        {
            FSprite sprite = new FSprite("Region/Helipad/smallchopper/shadow");
            shadow.AddChild(sprite);
        }
        else if (type == AircraftType.LargeHeli)
        {
            FSprite sprite = new FSprite("Region/Helipad/largechopper/shadow");
            shadow.AddChild(sprite);
        }
        else if (type == AircraftType.DualRotor)
        {
            FSprite sprite = new FSprite("Region/Helipad/dualrotor/shadow");
            shadow.AddChild(sprite);
        }
        else if (type == AircraftType.Blimp)
        {
            FSprite sprite = new FSprite("Region/Helipad/blimp/shadow");
            shadow.AddChild(sprite);
        }
        else if (type == AircraftType.Warper)
        {
            FSprite sprite = new FSprite("Region/Helipad/warper/shadow");
            shadow.AddChild(sprite);
        }
        else if (type == AircraftType.Timeboni)
        {
            FSprite sprite = new FSprite("Region/Helipad/timeboni/shadow");
            shadow.AddChild(sprite);
        }
        else if (type == AircraftType.FiftySeven)
        {
            FSprite sprite = new FSprite("Region/Helipad/fiftyseven/shadow");
            sprite.SetAnchor(0.5f, 0f);
            sprite.SetPosition(-3, -2);
            shadow.AddChild(sprite);
        }
        else if (type == AircraftType.Gondola)
        {
            FSprite sprite = new FSprite("Region/Helipad/gondola/shadow");
            sprite.SetAnchor(0.5f, 0);
            sprite.SetPosition(1, -4f);
            shadow.AddChild(sprite);
            RXWatcher.Watch(sprite);
        }
        else if (type == AircraftType.MoonRocket)
        {
            FSprite sprite = new FSprite("Region/LaunchPad/moon/rocket_shadow");
            shadow.AddChild(sprite);

            sprite.SetPosition(0, 7);
        }
        else if (type == AircraftType.MarsRocket)
        {
            FSprite sprite = new FSprite("Region/LaunchPad/mars/rocket_shadow");
            shadow.AddChild(sprite);

            sprite.SetPosition(-1, 6);
        }
        else
        {
            DZDebug.Log("Error: Invalid aircraft type when trying to create shadow.");
        }

        return shadow;
    }

    /// <summary>
    /// Per-frame animation: type-specific sway or exhaust first, then blade rotation for whatever
    /// blades exist.
    /// </summary>
    private void HandleUpdate()
    {
        if (!shouldAnimate)
        {
            return;
        }

        if (type == AircraftType.HotAirBalloon)
        {
            // Sway is two sine waves on Time.time. Here y moves between -2 and 2 with a period of
            // about 6.3 s, and x moves between -3 and 3 over about 31.4 s (2π / 0.2).
            inner.y = Mathf.Sin(Time.time * 1.0f) * 2f;
            inner.x = Mathf.Sin(Time.time * 0.2f) * 3f;
        }
        else if (type == AircraftType.Blimp)
        {
            // Slower and larger than the balloon: y moves between -3 and 3 every 12.6 s, and x
            // between -2 and 2 every 62.8 s.
            inner.y = Mathf.Sin(Time.time * 0.5f) * 3f;
            inner.x = Mathf.Sin(Time.time * 0.1f) * 2f;
        }
        else if (type == AircraftType.Warper)
        {
            // A fast flutter: y moves between -1 and 1 every 0.9 s (2π / 7).
            inner.y = Mathf.Sin(Time.time * 7f) * 1f;
            inner.x = Mathf.Sin(Time.time * 0.5f) * 2f;
        }
        else if (type == AircraftType.Timeboni)
        {
            inner.y = Mathf.Sin(Time.time * 2f) * 1f;
            inner.x = Mathf.Sin(Time.time * 0.5f) * 2f;
        }
        else if (type == AircraftType.MoonRocket || type == AircraftType.MarsRocket)
        {
            if (this._flyAmount > 0)
            {
                // `i-- > 0` starting at 2 runs the body exactly twice, so two particles are
                // spawned each frame.
                int i = 2;
                while (i-- > 0)
                {
                    // Particles use the aircraft's own position, not inner's, so the particle
                    // system must share the aircraft's parent coordinates to line up under it.
                    float aircraftX = this.x;
                    float aircraftY = this.y;

                    this.pdA.x = aircraftX + RXRandom.Range(-6f, 6f);
                    this.pdA.y = aircraftY + 3f;
                    this.pdA.startRotation = RXRandom.Range(-180f, 180f);
                    this.pdA.endRotation = this.pdA.startRotation + RXRandom.Range(-180f, 180f);
                    this.pdA.startScale = 0.3f;
                    this.pdA.endScale = 0.5f;
                    this.pdA.speedX = RXRandom.Range(-8f, 8f);
                    // Range is given high-to-low, so speedY falls between -30 and -8, always
                    // negative, driving the exhaust away in the -y direction.
                    this.pdA.speedY = RXRandom.Range(-8f, -30f);
                    // Hue from 0 to 0.13 of the wheel (red to orange), full saturation and mostly
                    // opaque; the end color is the same with alpha 0, so each particle fades out
                    // over its 0.4–0.9 s life.
                    this.pdA.startColor = RXColor.ColorFromHSL(RXRandom.Range(0f, 0.13f), 1f, RXRandom.Range(0.5f, 0.7f), 0.9f);
                    this.pdA.endColor = this.pdA.startColor.CloneWithNewAlpha(0f);
                    this.pdA.lifetime = RXRandom.Range(0.4f, 0.9f);
                    this.particleSystem.AddParticle(this.pdA);
                }
            }
        }

        if (this.topBlades != null)
        {
            // Spin rate grows with height: at y = 0 it is 100 × 5 = 500 degrees per second, and at
            // y = 20 it is 100 × 15 = 1500. At y = -10 the factor reaches zero.
            this.topBlades.rotation += Time.deltaTime * 100f * (5 + this.y * 0.5f);
        }

        if (this.topBlades2 != null)
        {
            // The second rotor turns the opposite way at the same rate.
            this.topBlades2.rotation -= Time.deltaTime * 100f * (5 + this.y * 0.5f);
        }

        if (this.tailBlades != null)
        {
            // Tail blades exist only on types that also have top blades, and they copy the top
            // angle rather than keeping their own.
            this.tailBlades.rotation = this.topBlades.rotation;
        }
    }

    /// <summary>
    /// Chooses one tint from the pen mode and fades the body and every existing blade sprite to it
    /// over duration. zooMode does not affect the result.
    /// </summary>
    public void GoToMode(ZooMode zooMode, PenMode penMode, float duration)
    {
        UnityEngine.Color c;
        if (penMode == PenMode.Sleeping)
        {
            c = DZColors.SLEEP_TINT;
        }
        else if (penMode == PenMode.Discoing)
        {
            c = DZColors.DISCO_TINT;
        }
        else
        {
            c = UnityEngine.Color.white;
        }

        mainSprite.GoToColor(duration, c);

        if (this.topBlades != null)
        {
            this.topBlades.GoToColor(duration, c);
        }

        if (this.topBlades2 != null)
        {
            this.topBlades2.GoToColor(duration, c);
        }

        if (this.tailBlades != null)
        {
            this.tailBlades.GoToColor(duration, c);
        }
    }

    /// <summary>
    /// Only the sign of this value matters to the animation code here.
    /// </summary>
    public float flyAmount
    {
        get { return this._flyAmount; }
        set { this._flyAmount = value; }
    }
}
