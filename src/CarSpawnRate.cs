/// <summary>
/// The range of seconds between two cars of one spawner.
/// </summary>
public static class CarSpawnRate {
	public static float minTime = 1f;
	public static float maxTime = 3f;
}
