/*
 * Holds a start-lot callback that ZooSection calls once lot indices exist, and visitor groups
 * sized by how full the zoo is.
 */
using System;
using UnityEngine;

public class ZooSectionCommand
{
    public Func<int> startIndexFunc;
    
    public ZooSectionCommand(Func<int> startIndexFunc)
    {
        this.startIndexFunc = startIndexFunc;
    }
}

public class VisitorGroup
{
    public RXRect rect;
    public int count;

    public VisitorGroup (int count, RXRect rect)
    {
        // Scales count by 1 plus the zoo's fill ratio. 10 with 5 of 20 animals gives floor(12.5) =
        // 12.
        this.count = Mathf.FloorToInt(count * (1 + Core.zooData.GetZooAnimalCount() / (float)Core.zooData.GetMaxPossibleAnimalsInZoo()));
        this.rect = rect;
    }
}
