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
}
