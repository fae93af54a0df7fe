/// <summary>
/// Handler for a GUIItem event; GUIItem passes 0 as the event type.
/// </summary>
public delegate void GUICallbackType( GUIItem item, int eventType );
