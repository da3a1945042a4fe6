/*
 * Holds the layout and tuning constants for the bus section. Setup derives the screen-dependent
 * statics from Config and must run before any of them are read.
 */
using UnityEngine;

public class BusConfig
{
    public const float BUS_OFFSET_X = 120f;

    public const int NUM_LANES = 10;
    public const float LANE_HEIGHT = 12f;
    public const float SPEED = 2.2f;

    public const float BUS_TAP_SPEED_Y = 1.7f;
    public const float BUS_GRAVITY_Y = -0.1f;

    public const float BUS_HIT_WIDTH = 30f;
    public const float BUS_HIT_HEIGHT = 6f;

    public static float BUS_LEFT_X;

    public const int TAPS_TO_ACTIVATE = 3;
    public const float MAX_TIME_BETWEEN_TAPS = 4f;
    public static float WIDTH;
    public static float HEIGHT;
    public static float LIVE_ROAD_HEIGHT;

    public static float BOTTOM_HEIGHT;
    public static float TOP_HEIGHT;

    public static int NUM_WRONG_LANES;

    public static void Setup()
    {
        HEIGHT = Config.HEIGHT - Config.NAVBAR_HEIGHT;
        WIDTH = Config.WIDTH;

        BUS_LEFT_X = WIDTH - BUS_OFFSET_X;

        LIVE_ROAD_HEIGHT = 132f;
        float sideHeights = HEIGHT - LIVE_ROAD_HEIGHT;
        TOP_HEIGHT = sideHeights * 0.5f;
        BOTTOM_HEIGHT = sideHeights * 0.5f;

        // Adds two lanes to the whole lanes that fit in the top strip, then truncates. For
        // example, TOP_HEIGHT 100 gives 100/12 + 2 = 10.33, so 10.
        NUM_WRONG_LANES = (int)(TOP_HEIGHT / LANE_HEIGHT + 2);
    }
}
