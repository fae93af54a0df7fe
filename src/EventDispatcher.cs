/*
 * Maps event type strings to lists of callbacks. DispatchEvent calls every listener for that type
 * in the order they were added, passing the type and this dispatcher, and does nothing for a type
 * with no listeners. Adding the same callback twice makes it run twice.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventDispatcher : MonoBehaviour {
	
	private Dictionary<string, List<EventCallback>> _eventListeners = new Dictionary<string, List<EventCallback>>();
	
	public void AddEventListener( string eventType, EventCallback callback )
	{
		if( !_eventListeners.ContainsKey( eventType ) ) {
			_eventListeners.Add( eventType, new List<EventCallback>() );
		}
		
		List<EventCallback> callbackList = _eventListeners[eventType];
		callbackList.Add( callback );
		
	}
	
	public void DispatchEvent( string eventType )
	{
		if( _eventListeners.ContainsKey( eventType ) ) {
			List<EventCallback> callbackList = _eventListeners[eventType];
			
			foreach( EventCallback ec in callbackList ) {
				ec( eventType, this );
			}
		}
	}
}
