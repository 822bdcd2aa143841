// The host's helpers for building a scene as the Unity editor would hold it: objects made inactive,
// their inspector values set, then the scene's root objects switched on in order.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Every root made through Obj waits inactive in the roots list until Finish, so all references and
/// inspector values on a whole scene are in place before any of its root objects is switched on.
/// </summary>
public static class Build
{
	/// <summary>
	/// One entry per parentless object made through Obj, in creation order, paired with whether
	/// Finish should switch it on.
	/// </summary>
	static readonly List<KeyValuePair<GameObject, bool>> roots = new List<KeyValuePair<GameObject, bool>>();

	public static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		var go = new GameObject(name);
		// A root is held inactive whatever the active argument says; e.g. Obj("Camera", null,
		// false) stays off even after Finish, while Obj("HUD") is switched on there.
		if (parent == null)
		{
			go.SetActive(false);
			roots.Add(new KeyValuePair<GameObject, bool>(go, active));
		}
		else
		{
			// Passing false keeps the child's local position, rotation and scale rather than
			// recomputing them to hold its world placement.
			go.transform.SetParent(parent.transform, false);
			// A child takes its flag at once, because its root above it is still inactive until
			// Finish.
			go.SetActive(active);
		}
		return go;
	}

	/// <summary>
	/// Made with new GameObject rather than Obj, so the object never enters the roots list and
	/// Finish never touches it.
	/// </summary>
	public static GameObject Prefab(string name)
	{
		return Engine.MakePrefab(new GameObject(name));
	}

	public static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
	{
		return Obj(name, parent, active).AddComponent<T>();
	}

	public static Text Label(string name, GameObject parent, string text = "")
	{
		var t = Add<Text>(name, parent);
		t.text = text;
		return t;
	}

	public static Image Img(string name, GameObject parent, bool active = true)
	{
		return Add<Image>(name, parent, active);
	}

	public static Button Btn(string name, GameObject parent, UnityAction onClick, bool active = true)
	{
		var b = Add<Button>(name, parent, active);
		if (onClick != null) b.onClick.AddListener(onClick);
		return b;
	}

	/// <summary>
	/// The underlying Button gets no click listener because Btn skips a null action. A null show or
	/// hide object gives an empty array rather than a null one.
	/// </summary>
	public static EventButton Nav(string name, GameObject parent, GameObject show, GameObject hide)
	{
		var b = Btn(name, parent, null).gameObject.AddComponent<EventButton>();
		b.Activate = show ? new[] { show } : new GameObject[0];
		b.Deactivate = hide ? new[] { hide } : new GameObject[0];
		return b;
	}

	public static Text Loc(string name, GameObject parent, string english, string russian)
	{
		var t = Label(name, parent);
		var l = t.gameObject.AddComponent<Localizator>();
		l.English = english;
		l.Russian = russian;
		return t;
	}

	public static Sprite Blank(string name) { return new Sprite { name = name }; }

	public static AnimationCurve Flat(float value) { return new AnimationCurve(new Keyframe(0f, value), new Keyframe(1f, value)); }

	/// <summary>
	/// List.Find gives null when no skill has that name, and casting null succeeds, so an unknown
	/// name yields null. A skill of another type throws InvalidCastException.
	/// </summary>
	public static T Skill<T>(string name) where T : BaseSkill { return (T)SkillList.GetAll().Find(s => s.name == name); }

	/// <summary>Switches on the root objects built since the last call, in the order they were made.</summary>
	public static void Finish()
	{
		// Iterates a copy, so roots created while these objects wake up do not break the loop.
		// Clear then drops those late roots without switching them on.
		foreach (var r in roots.ToArray())
			if (r.Value) r.Key.SetActive(true);
		roots.Clear();
	}
}
