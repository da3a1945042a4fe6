/// <summary>
/// An oncoming car with a mirrored sprite. Setup gives a reused car a new random sprite, and
/// Advance moves it by its speed relative to the game speed.
/// </summary>
public class WrongCar : FunkyEntity
{
    public WrongLane lane;

    FSprite sprite;

    public float speed;

    public WrongCar()
    {
        sprite = new FSprite(BusGame.instance.GetRandomCarElement());
        AddChild(sprite);       
        sprite.scaleX = -1;
        sprite.anchorY = 0.3f;
    }

    public void Setup(WrongLane lane)
    {
        this.lane = lane;
        sprite.element = BusGame.instance.GetRandomCarElement();
    }

    public override void Advance()
    {
        x += (speed - BusGame.instance.speed) * BusGame.fullDeltaTime;
    }

}
