/// <summary>
/// Three values kept together (an opponent, the action it takes and its skill).
/// </summary>
public class Tuple<T1, T2, T3>
{
	public T1 First { get; private set; }
	public T2 Second { get; private set; }
	public T3 Third { get; private set; }

	public Tuple(T1 first, T2 second, T3 third)
	{
		First = first;
		Second = second;
		Third = third;
	}
}

public static class Tuple
{
	public static Tuple<T1, T2, T3> New<T1, T2, T3>(T1 first, T2 second, T3 third)
	{
		return new Tuple<T1, T2, T3>(first, second, third);
	}
}
