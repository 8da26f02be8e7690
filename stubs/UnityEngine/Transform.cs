// Stands in for UnityEngine.Transform and RectTransform: position, rotation, scale and the parent/child tree.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentField;
		internal List<Transform> children = new List<Transform>();
		internal Vector3 lp;
		internal Quaternion lr = Quaternion.identity;
		internal Vector3 ls = Vector3.one;

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }

		public Vector3 position
		{
			get { return parentField == null ? lp : parentField.TransformPoint(lp); }
			set { lp = parentField == null ? value : parentField.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentField == null ? lr : parentField.rotation * lr; }
			set { lr = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value; }
		}
		/// <summary>
		/// A plain product of local scales that ignores rotation, unlike Unity, whose lossyScale
		/// comes from the world matrix and so differs under rotated, non-uniformly scaled parents.
		/// </summary>
		public Vector3 lossyScale { get { return parentField == null ? ls : Vector3.Scale(parentField.lossyScale, ls); } }
		public Vector3 up
		{
			get { return rotation * Vector3.up; }
			set { rotation = Quaternion.FromToRotation(Vector3.up, value); }
		}

		public Transform parent { get { return parentField; } set { SetParent(value, true); } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if ((object)p == (object)parentField) return;
			for (Transform t = p; t != null; t = t.parentField)
				if (t == this) { Debug.LogError("Can't make a transform its own child."); return; }
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			bool was = go.activeInHierarchy;
			SceneData oldScene = go.sceneData;
			if (parentField != null) parentField.children.Remove(this);
			else if (go.sceneData != null) go.sceneData.roots.Remove(go);
			parentField = p;
			if (p != null)
			{
				p.children.Add(this);
				if (p.go.sceneData != go.sceneData) go.SetScene(p.go.sceneData);
			}
			else if (go.sceneData != null) go.sceneData.roots.Add(go);
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				// Div gives 0 for a parent scale axis of 0, so the child's scale on that axis
				// collapses to 0 instead of becoming infinite.
				ls = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
			}
			if (oldScene == null && go.sceneData != null) go.Activate();
			else if (oldScene != null && go.sceneData == null) Engine.MakeAssetTree(go);
			else Engine.ActivationChanged(go, was);
		}

		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform next = null;
				foreach (Transform c in t.children) if (c.go.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public int GetSiblingIndex()
		{
			if (parentField != null) return parentField.children.IndexOf(this);
			return go.sceneData == null ? 0 : go.sceneData.roots.IndexOf(go);
		}
		public void SetSiblingIndex(int index)
		{
			if (parentField != null) Move(parentField.children, this, index);
			else if (go.sceneData != null) Move(go.sceneData.roots, go, index);
		}
		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

		static void Move<T>(List<T> list, T item, int index)
		{
			list.Remove(item);
			list.Insert(Math.Max(0, Math.Min(index, list.Count)), item);
		}

		public Vector3 TransformPoint(Vector3 position)
		{
			Vector3 p = lr * Vector3.Scale(ls, position) + lp;
			return parentField == null ? p : parentField.TransformPoint(p);
		}
		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 p = (parentField == null ? position : parentField.InverseTransformPoint(position)) - lp;
			p = Quaternion.Inverse(lr) * p;
			return new Vector3(Div(p.x, ls.x), Div(p.y, ls.y), Div(p.z, ls.z));
		}

		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			if (relativeTo == Space.Self) lr = lr * q;
			else rotation = q * rotation;
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		// Puts another kind of Transform (a RectTransform) in this one's place, keeping values and tree.
		internal void ReplaceWith(Transform t)
		{
			t.go = go;
			t.lp = lp; t.lr = lr; t.ls = ls;
			t.parentField = parentField;
			t.children = children;
			foreach (Transform c in children) c.parentField = t;
			if (parentField != null) parentField.children[parentField.children.IndexOf(this)] = t;
			go.components[go.components.IndexOf(this)] = t;
			go.tr = t;
			destroyed = true;
		}
	}

	public sealed class RectTransform : Transform
	{
		internal Vector2 aMin = new Vector2(0.5f, 0.5f), aMax = new Vector2(0.5f, 0.5f), piv = new Vector2(0.5f, 0.5f), size = new Vector2(100f, 100f);

		public Vector2 anchorMin { get { return aMin; } set { Vector2 a = anchoredPosition; aMin = value; anchoredPosition = a; } }
		public Vector2 anchorMax { get { return aMax; } set { Vector2 a = anchoredPosition; aMax = value; anchoredPosition = a; } }
		public Vector2 pivot { get { return piv; } set { Vector2 a = anchoredPosition; piv = value; anchoredPosition = a; } }
		public Vector2 sizeDelta { get { return size; } set { Vector2 a = anchoredPosition; size = value; anchoredPosition = a; } }

		// The point of the parent's rect that anchoredPosition is measured from.
		Vector2 AnchorPoint
		{
			get
			{
				RectTransform p = parentField as RectTransform;
				if (p == null) return Vector2.zero;
				Rect r = p.rect;
				return new Vector2(r.x + r.width * (aMin.x + (aMax.x - aMin.x) * piv.x), r.y + r.height * (aMin.y + (aMax.y - aMin.y) * piv.y));
			}
		}

		public Vector2 anchoredPosition
		{
			get { return (Vector2)lp - AnchorPoint; }
			set { Vector2 a = AnchorPoint; lp = new Vector3(a.x + value.x, a.y + value.y, lp.z); }
		}

		public Rect rect
		{
			get
			{
				RectTransform p = parentField as RectTransform;
				Vector2 s = size;
				if (p != null)
				{
					Rect r = p.rect;
					s = new Vector2(r.width * (aMax.x - aMin.x) + size.x, r.height * (aMax.y - aMin.y) + size.y);
				}
				return new Rect(-piv.x * s.x, -piv.y * s.y, s.x, s.y);
			}
		}

		public Vector2 offsetMin
		{
			get { Vector2 a = anchoredPosition; return new Vector2(a.x - size.x * piv.x, a.y - size.y * piv.y); }
			set
			{
				Vector2 d = value - offsetMin, a = anchoredPosition;
				size = size - d;
				anchoredPosition = new Vector2(a.x + d.x * (1f - piv.x), a.y + d.y * (1f - piv.y));
			}
		}
		public Vector2 offsetMax
		{
			get { Vector2 a = anchoredPosition; return new Vector2(a.x + size.x * (1f - piv.x), a.y + size.y * (1f - piv.y)); }
			set
			{
				Vector2 d = value - offsetMax, a = anchoredPosition;
				size = size + d;
				anchoredPosition = new Vector2(a.x + d.x * piv.x, a.y + d.y * piv.y);
			}
		}
	}
}
