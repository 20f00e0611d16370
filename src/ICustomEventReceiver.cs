/// <summary>
/// Contract for receivers of named custom events and their registration.
/// </summary>
public interface ICustomEventReceiver
{
	void CheckForIllegalCustomEvents();
	void ReceiveEvent(string customEventName);
	bool SubscribesToEvent(string customEventName);
	void RegisterReceiver();
	void UnregisterReceiver();
}
