/// <summary>
/// Serializable pair of float bounds; the constructor does not check that min is at most max.
/// </summary>
[System.Serializable]
public struct Range
{

	public float min;
	public float max;

	public Range(float min, float max)
	{
		this.min=min;
		this.max=max;
	}
}
