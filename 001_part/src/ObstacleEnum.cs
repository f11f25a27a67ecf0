/// <summary>
/// Lists obstacle kinds in three enums, SurfaceObstacles, EntireObstacles and DeepObstacles. As
/// plain enums, their values count from 0 in the order written, so cage is 0 and barrelsswithLeave
/// is 5.
/// </summary>
public static class ObstacleEnum
{
    public enum SurfaceObstacles
    {
        cage,
        barrel,
        buoy,
        island,
        wood,
        barrelsswithLeave
    }
    public enum EntireObstacles
    {
        seaStars,
        rotatedseaStars,
        fishes,
        spikyLeave
    }
    public enum DeepObstacles
    {
        planeWing,
        tallRock,
        bigRock,
        fingerRock,
        greenLeave,
        triGreenLeave,
        thinGreenleave,
        yellowLeave,
        pinkLeave
    }
    public static void getOBstaclNumber(string obsName)
    {

    }
    public static void getOBstaclName(int obsNum)
    {

    }

}
