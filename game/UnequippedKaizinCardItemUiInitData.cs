using UnityEngine;
/// <summary>
/// Carries the list index; Init casts to this type, so other init data leaves data null and Init
/// throws.
/// </summary>
public class UnequippedKaizinCardItemUiInitData : IUiInitData
{ // class start

	public int _index;
	
	public UnequippedKaizinCardItemUiInitData( int index )
	{ // constructor start
	
		_index = index;
		
	} // constructor end

} // class end
