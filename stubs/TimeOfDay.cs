// Stand-in for the time-of-day sky package: the sky holds its cycle (TOD_CycleParameters, from src/),
// and the horizon types that src/TOD_TimeOfDay.cs names. Nothing is drawn. Built with src/.
using UnityEngine;

public enum TOD_HorizonType
{
	Zero,
	Horizon
}

public class TOD_Sky : MonoBehaviour
{
	public TOD_CycleParameters Cycle = new TOD_CycleParameters();
}
