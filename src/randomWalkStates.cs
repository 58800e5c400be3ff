/// <summary>
/// Movement states for random walking: idle, walk and run.
/// </summary>
public enum randomWalkStates{
	Idle,
	Walk,
	Run
}
