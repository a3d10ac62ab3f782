/*
 * Plays the DNA code insert effect. It shows the icon at a world position, keeps a new destroy
 * callback only when one is given, and binds the icon into the effect's slot "1".
 */
using UnityEngine;

public class KaizinDnaCodeIconUiCtrl : SfxUiCtrl
{
	public UITexture	 _kaizinDnaCodeIconTx;
	
	public void UpdateAndActivate(string path, Vector3 position, int index, CallbackType cb)
	{
		Activate();
		
		if(cb != null)
		{
			_destroyCb = cb;
		}
		
		SpriteLoader.LoadSprite(_kaizinDnaCodeIconTx, path);
		
		_kaizinDnaCodeIconTx.transform.position = position;
		
		SfxContainer sfxContainer = SfxManager.instance.LoadSfxBySfxId("insert_kaizin_dna_code", SfxEventCb);
		sfxContainer.SetGameObjectSlot("1", _kaizinDnaCodeIconTx.gameObject);
	}
}
