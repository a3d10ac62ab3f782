using UnityEngine;
/// <summary>
/// Carries the deck slot index; Init casts to this type, so any other init data leaves data null
/// and Init throws.
/// </summary>
public class EquippedKaizinCardItemUiInitData : IUiInitData
{ // class start

	public int _index;
	
	public EquippedKaizinCardItemUiInitData( int index )
	{ // constructor start
	
		_index = index;
		
	} // constructor end

} // class end
