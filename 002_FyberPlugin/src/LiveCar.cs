/// <summary>
/// A pooled car in a bus-game lane that moves by its own speed minus the game speed each frame.
/// Setup readies a reused car with a new random sprite and cleared flags. Advance stops moving once
/// the car has exploded. The first time the car passes left of BUS_LEFT_X+10 while the game is not
/// over, it reports the pass, plays a sound, and pops a star that grows, rises and fades. Explode
/// notifies the lane, which explodes every car behind it.
/// </summary>
public class LiveCar : FunkyEntity
{
    public LiveLane lane;

    FSprite sprite;

    public float speed;

    public bool hasExploded;

    public bool hasPassed;

    public FSprite starSprite;

    public LiveCar()
    {
        sprite = new FSprite(BusGame.instance.GetRandomCarElement());
        AddChild(sprite);
        sprite.anchorY = 0.3f;

        starSprite = new FSprite("Extra/Particle_Star");
        AddChild(starSprite);
        starSprite.isVisible = false;
        starSprite.color = new UnityEngine.Color(1, 1, 0.3f, 0.9f);
    }

    public void Setup(LiveLane lane)
    {
        this.lane = lane;
        sprite.element = BusGame.instance.GetRandomCarElement();
        
        hasExploded = false;
        hasPassed = false;
    }

    public void Explode()
    {
        lane.HandleCarExplode(this);
        if (hasExploded == true) return;

        hasExploded = true;
    }

    public override void Advance()
    {
        if (hasExploded == true) return;

        // Cars slower than the game speed get a negative step, so they drift left toward the bus.
        x += (speed - BusGame.instance.speed) * BusGame.fullDeltaTime;

        if (hasPassed == false && x < BusConfig.BUS_LEFT_X + 10 && lane.isGameOver == false)
        {
            hasPassed = true;

            BusGame.instance.HandleCarPassed();

            FXPlayer.BusPassCar();

            // Stops any running star tween so the restarted animation starts from the reset
            // values.
            Go.killAllTweensWithTarget(starSprite);
            starSprite.isVisible = true;
            starSprite.scale = 0.5f;
            starSprite.y = 10;
            starSprite.alpha = 1;

            Go.to(starSprite, 0.6f, new TweenConfig()
                .scaleXY(1).alpha(0).y(starSprite.y + 7)
                .hideWhenComplete());
        }
    }
}
