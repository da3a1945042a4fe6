/*
 * Spawns, moves and pools the cars of one lane. Removed cars go to deadCars and are reused by
 * CreateCar. Spawning runs only after Start, while isOpen is false and shouldMakeCars is true.
 * After a random 0 to 2 s start delay, cars appear at random intervals, which are longer after
 * game over. Every car is also added to BusGame.instance.liveCars, and RemoveCar takes it out
 * again.
 */
using System.Collections.Generic;
using UnityEngine;

public class LiveLane
{
    public int index;
    public float posY;

    public List<LiveCar> cars = new List<LiveCar>(5);

    public FContainer container;

    public bool hasStarted;
    public float timeUntilCreate;

    public float timeUntilNextCar;

    public bool isOpen = true;
    public bool shouldMakeCars = true;

    public List<LiveCar> deadCars = new List<LiveCar>(5);

    public bool isGameOver;

    public LiveLane(int index, float posY, FContainer container)
    {
        this.index = index;
        this.posY = posY;
        this.container = container;
    }

    public void Start()
    {
        // Guards against repeated calls so the start delay is drawn only once.
        if (hasStarted) return;
        hasStarted = true;
        timeUntilCreate = RXRandom.Range(0, 2);
    }

    public void Advance()
    {
        // Creating new cars for the lane
        if (isOpen == false && hasStarted == true && shouldMakeCars == true)
        {
            timeUntilCreate -= Time.deltaTime;
            if (timeUntilCreate < 0)
            {
                // timeUntilNextCar starts at 0, so the first car appears as soon as the start
                // delay runs out.
                timeUntilNextCar -= Time.deltaTime;

                if (timeUntilNextCar < 0)
                {
                    if (isGameOver == true)
                    {
                        timeUntilNextCar = RXRandom.Range(1.2f, 2);
                    }
                    else
                    {
                        timeUntilNextCar = RXRandom.Range(0.70f, 1.90f);
                    }
                    CreateCar();
                }
            }
        }

        // Advancing live cars in our lane
        for (int i = cars.Count - 1; i >= 0; i--)
        {
            LiveCar car = cars[i];
            car.Advance();
            // Cars are dropped once they leave the visible strip on either side.
            if (car.x < -20 || car.x > BusConfig.WIDTH + 30)
            {
                RemoveCar(car);
            }
        }
    }


    public LiveCar CreateCar()
    {
        LiveCar newCar;
        if (deadCars.Count > 0)
        {
            newCar = deadCars.Pop();
        }
        else
        {
            newCar = new LiveCar();
        }
        newCar.Setup(this);

        // After game over, cars enter from the left edge instead of the right.
        if(isGameOver == true)
        {
            newCar.x = -20;
        }
        else
        {
            newCar.x = BusConfig.WIDTH + 20;
        }
        newCar.y = posY;
        // Gives speeds from 0.81 to 0.945.
        newCar.speed = RXRandom.Range(0.9f, 1.05f) * 0.9f;

        cars.Add(newCar);
        container.AddChild(newCar);
        BusGame.instance.liveCars.Add(newCar);
        return newCar;
    }


    public void HandleCarExplode(LiveCar explodedCar)
    {
        // Explodes every car with a smaller x, the ones to its left.
        for (int i = cars.Count - 1; i >= 0; i--) 
        {
            LiveCar car = cars[i];
            if (car.x < explodedCar.x) car.Explode();
        }

        // Holds off the next spawn for 2 s after an explosion.
        timeUntilNextCar = 2;
    }

    public void RemoveCar(LiveCar car)
    {
        // Detaches the car fully before pooling. Setup assigns a lane again on reuse.
        car.lane = null;
        cars.Remove(car);
        car.RemoveFromContainer();
        BusGame.instance.liveCars.Remove(car);
        deadCars.Add(car);
    }

}
