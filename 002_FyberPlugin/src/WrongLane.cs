/*
 * Keeps at most two oncoming cars in a lane and pools the removed ones in deadCars. The
 * constructor seeds one car at a random x so the lane starts populated. Each Advance may spawn a
 * car: 60% per frame when the lane is empty. It spawns 10% per frame when one car has passed 70%
 * of the width. It then moves the cars and drops those past the left edge.
 */
using System.Collections.Generic;

public class WrongLane
{
    public int index;
    public float posY;

    public List<WrongCar> cars = new List<WrongCar>(5);

    public FContainer container;

    public float speedMultiplier = 1;

    public List<WrongCar> deadCars = new List<WrongCar>(5);

    public WrongLane(int index, float posY, FContainer container)
    {
        this.index = index;
        this.posY = posY;
        this.container = container;

        WrongCar startCar = CreateCar();
        // Overrides the spawn position set by CreateCar to place the first car somewhere on
        // screen.
        startCar.x = RXRandom.Range(0, BusConfig.WIDTH);
    }

    public void Advance()
    {
        // Creating new cars for the lane
        if (cars.Count == 0)
        {
            // With a 60% chance per call, an empty lane refills almost at once.
            if (RXRandom.Float() < 0.6f)
            {
                CreateCar();
            }
        }
        else if (cars.Count == 1)
        {
            WrongCar firstCar = cars[0];
            // A second car waits until the first has moved left of 70% of the width, which keeps
            // the pair spaced.
            if (firstCar.x < BusConfig.WIDTH * 0.7f)
            {
                if (RXRandom.Float() < 0.1f)
                {
                    CreateCar();
                }
            }
        }

        // Advancing wrong cars in our lane
        for (int i = cars.Count - 1; i >= 0; i--)
        {
            WrongCar car = cars[i];
            car.Advance();
            // Only the left edge is checked.
            if (car.x < -20)
            {
                RemoveCar(car);
            }
        }
    }

    public WrongCar CreateCar()
    {
        WrongCar newCar;
        if (deadCars.Count > 0)
        {
            newCar = deadCars.Pop();
        }
        else
        {
            newCar = new WrongCar();
        }
        newCar.Setup(this);
        cars.Add(newCar);
        container.AddChild(newCar);
        newCar.x = BusConfig.WIDTH + 20;
        newCar.y = posY;
        // Before speedMultiplier, this range is -0.6 to -0.84, so the car moves against the lane
        // direction.
        newCar.speed = RXRandom.Range(-0.5f, -0.7f) * speedMultiplier * 1.2f;


        return newCar;
    }

    public void RemoveCar(WrongCar car)
    {
        car.lane = null;
        cars.Remove(car);
        car.RemoveFromContainer();
        deadCars.Add(car);
    }
}
