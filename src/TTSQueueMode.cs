/// <summary>
/// Defines two queue modes, Flush and Add, valued zero and one.
/// </summary>
public enum TTSQueueMode
{
	Flush,
	Add,
}
