/// <summary>
/// Handler given an event type string and the dispatcher that raised it.
/// </summary>
public delegate void EventCallback( string eventType, EventDispatcher dispatcher );
