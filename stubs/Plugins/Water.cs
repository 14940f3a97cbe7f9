// Stand-in for the water renderer: it draws nothing and records the mode it is asked to draw in.
using UnityEngine;

public class Water : MonoBehaviour
{
	public enum WaterMode { Simple, Reflective, Refractive }

	public WaterMode m_WaterMode;
	public int LastDrawnMode = -1;

	public void RefrehWater(int mode)
	{
		LastDrawnMode = mode;
	}
}
