/*
 * Keeps a list of GUI items with one selected entry, moved by the Up and Down arrows or mouse
 * hover, and runs the selected item's onEnter on Return. The first item added starts selected, and
 * the selection wraps at both ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class ButtonList {
	
	private List<GUIItem> _items;
	private int _selectedIndex;
	
	public ButtonList ()
	{
		_items = new List<GUIItem>();
	}
	
	public int selectedIndex
	{
		get {
			return _selectedIndex;
		}
		set {
			// The old item is cleared before clamping, so the list must not be empty.
			_items[_selectedIndex].isSelected = false;
			
			_selectedIndex = value;
			// Wrap example: with 3 items, setting 3 gives 0 and setting -1 gives 2.
			if( _selectedIndex >= _items.Count ) {
				_selectedIndex = 0;
			} else if( _selectedIndex < 0 ) {
				_selectedIndex = _items.Count-1;
			}
			
			_items[_selectedIndex].isSelected = true;
		}
	}
	
	public void AddItem( GUIItem item ) 
	{
		if( _items.Count == 0 ) item.isSelected = true;
		item.onMouseOverCallback = new GUICallbackType( onItemMouseOver );
		_items.Add( item );
	}
	
	public void Update()
	{
		if( Input.GetKeyUp( KeyCode.DownArrow ) ) {
			selectedIndex++;
		} else if( Input.GetKeyUp( KeyCode.UpArrow ) ) {
			selectedIndex--;
		}
		
		if( Input.GetKeyUp( KeyCode.Return ) ) {
			_items[selectedIndex].onEnter();
		}
	}
	
	public void Draw()
	{
		GUI.FocusControl( _items[selectedIndex].name );
		foreach( GUIItem item in _items ) {
			item.Draw();
		}
	}
	
	public void onItemMouseOver( GUIItem callbackTarget, int eventType )
	{
		// IndexOf returns -1 for an item not in the list, which the setter wraps to the last item.
		selectedIndex = _items.IndexOf( callbackTarget );
	}
}
