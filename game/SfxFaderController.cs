/*
 * Fader controllers, also run in edit mode, register in a static list and push a color to their
 * layer's screen fader. The applied color takes this controller's RGB but the highest alpha of all
 * controllers on that layer.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class SfxFaderController : MonoBehaviour
{
	public SfxLayerType m_layer = SfxLayerType.ScreenFader0;													/// layer
	public Color		m_color = Color.clear;																	/// color w/ Alpha

	Color m_prevColor = Color.clear;
	Color m_appliedColor = Color.clear;

	// static

	public static int s_count = 0;
	public static List<SfxFaderController> s_activeFaderControllers = new List<SfxFaderController>();

	// Process

	void Awake()
	{
		++s_count;
		s_activeFaderControllers.Add(this);
	}

	void OnDestroy()
	{
		s_count = Mathf.Max(0, s_count - 1);
		s_activeFaderControllers.Remove(this);
	}

	void Start ()
	{
		m_appliedColor = StaticSetFaderColor(m_layer, m_color);
	}

	static Color StaticSetFaderColor(SfxLayerType layer, Color color)
	{
		float alpha = 0f;
		// With alphas 0.3 and 0.8 on one layer, the fader gets 0.8 whichever controller changed.
		foreach (SfxFaderController con in s_activeFaderControllers)
		{
			if (con.m_layer != layer)
			{
				continue;
			}

			if (alpha < con.m_color.a)
			{
				alpha = con.m_color.a;
			}
		}

		Color cc = new Color(color.r, color.g, color.b, alpha);
		SfxScreenFader.GetInstance(layer).SetColorNow(cc);

		return cc;
	}

	void UpdateInEditMode()
	{
		Update();
	}

	void Update()
	{
		// Also reruns while the applied color differs from its own, as when a higher alpha from
		// another controller overrides it.
		if (m_prevColor != m_color || m_appliedColor != m_color)
		{
			m_prevColor = m_color;

			m_appliedColor = StaticSetFaderColor(m_layer, m_color);
		}
	}
}
