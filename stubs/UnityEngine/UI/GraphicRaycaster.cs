// Stands in for UnityEngine.UI.GraphicRaycaster: finds, topmost first, the active raycast-target graphics
// under it whose rectangle (plain: position +- sizeDelta/2 scaled by lossyScale) holds the pointer position.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(Canvas))]
	public class GraphicRaycaster : BaseRaycaster
	{
		public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
		{
			Vector2 e = eventData.position;
			Graphic[] graphics = GetComponentsInChildren<Graphic>();
			// later in the hierarchy is drawn on top
			for (int i = graphics.Length - 1; i >= 0; i--)
			{
				Graphic g = graphics[i];
				RectTransform rt = g.rectTransform;
				if (!g.raycastTarget || !g.isActiveAndEnabled || rt == null) continue;
				Vector3 p = rt.position, s = rt.lossyScale;
				Vector2 size = rt.sizeDelta;
				if (Math.Abs(e.x - p.x) <= size.x * Math.Abs(s.x) / 2f && Math.Abs(e.y - p.y) <= size.y * Math.Abs(s.y) / 2f)
					resultAppendList.Add(new RaycastResult { gameObject = g.gameObject });
			}
		}
	}
}
