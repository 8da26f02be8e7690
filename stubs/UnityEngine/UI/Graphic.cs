// Stands in for UnityEngine.UI's graphics: Graphic, MaskableGraphic, Image, Text, and the mesh effects
// Shadow and Outline. Plain holders of what they show; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		static Material s_DefaultMaterial;
		[SerializeField] Material m_Material;
		[SerializeField] Color m_Color = Color.white;
		[SerializeField] bool m_RaycastTarget = true;

		float m_FadeFrom, m_FadeStart, m_FadeDuration; // a CrossFadeAlpha under way
		bool m_FadeUnscaled;

		/// <summary>The colour given; while a CrossFadeAlpha runs, its alpha is on the way to the target.</summary>
		public virtual Color color
		{
			get
			{
				Color c = m_Color;
				float t = m_FadeDuration > 0f ? ((m_FadeUnscaled ? Time.unscaledTime : Time.time) - m_FadeStart) / m_FadeDuration : 1f;
				if (t < 1f) c.a = m_FadeFrom + (c.a - m_FadeFrom) * t;
				return c;
			}
			set { m_Color = value; m_FadeDuration = 0f; }
		}
		/// <summary>The material given, or the shared default UI material.</summary>
		public virtual Material material
		{
			get
			{
				if (m_Material != null) return m_Material;
				if (s_DefaultMaterial == null) s_DefaultMaterial = new Material { name = "Default UI Material" };
				return s_DefaultMaterial;
			}
			set { m_Material = value; }
		}
		public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }
		public RectTransform rectTransform { get { return transform as RectTransform; } }

		/// <summary>Plain: the colour's alpha goes to the target value over the duration.</summary>
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			m_FadeFrom = color.a;
			m_Color.a = alpha;
			m_FadeStart = ignoreTimeScale ? Time.unscaledTime : Time.time;
			m_FadeDuration = duration;
			m_FadeUnscaled = ignoreTimeScale;
		}
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic
	{
		[SerializeField] Sprite m_Sprite;
		[SerializeField] float m_FillAmount = 1f;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }

		/// <summary>Blank sprites have no pixel size, so the rectangle keeps its size.</summary>
		public void SetNativeSize() { }
	}

	public class Text : MaskableGraphic
	{
		[SerializeField] string m_Text = "";
		[SerializeField] Font m_Font;
		[SerializeField] int m_FontSize = 14;
		[SerializeField] FontStyle m_FontStyle = FontStyle.Normal;

		public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
		public Font font { get { return m_Font; } set { m_Font = value; } }
		public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
		public FontStyle fontStyle { get { return m_FontStyle; } set { m_FontStyle = value; } }
	}

	public abstract class BaseMeshEffect : UIBehaviour { }

	public class Shadow : BaseMeshEffect
	{
		[SerializeField] Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);
		[SerializeField] Vector2 m_EffectDistance = new Vector2(1f, -1f);
		[SerializeField] bool m_UseGraphicAlpha = true;

		public Color effectColor { get { return m_EffectColor; } set { m_EffectColor = value; } }
		public Vector2 effectDistance { get { return m_EffectDistance; } set { m_EffectDistance = value; } }
		public bool useGraphicAlpha { get { return m_UseGraphicAlpha; } set { m_UseGraphicAlpha = value; } }
	}

	public class Outline : Shadow { }
}
