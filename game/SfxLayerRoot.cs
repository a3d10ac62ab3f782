/*
 * Moves its object to its layer's z position, but only when sfxLayer is assigned through the
 * property.
 */
using UnityEngine;

public class SfxLayerRoot : MonoBehaviour
{
	[SerializeField]
	SfxLayerType m_sfxLayer = SfxLayerType.Sprite1;

	public SfxLayerType sfxLayer
	{
		get { return m_sfxLayer; }
		set
		{
			m_sfxLayer = value;
			_SetZPosToLayer(m_sfxLayer);
		}
	}

	void _SetZPosToLayer(SfxLayerType layer)
	{
		float zPos = SfxUtil.GetSfxLayerZPosition(layer);

		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(pos.x, pos.y, zPos);
	}
}
