using System;

// A range of whole numbers to pick a random count from.
[Serializable]
public class IntRange
{
	public int m_Min;
	public int m_Max;

	public IntRange(int min, int max)
	{
		m_Min = min;
		m_Max = max;
	}

	// A random count from m_Min to m_Max, both included.
	public int Random
	{
		get { return UnityEngine.Random.Range(m_Min, m_Max + 1); }
	}
}
