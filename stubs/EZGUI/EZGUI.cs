// Stand-in for EZ GUI / SpriteManager 2: a scroll list of items made from prefabs, whose selection calls a
// method of a script by name (set in the inspector, here by the host); packed sprites remember the
// animation they play. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIListItem : MonoBehaviour
{
	public object data;
	public object Data { get { return data; } set { data = value; } }
}

public class UIScrollList : MonoBehaviour
{
	public Vector2 viewableArea;
	public float itemSpacing;
	/// <summary>The script and method called when an item is selected, as set in the inspector.</summary>
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvokeOnSelect = "";

	readonly List<UIListItem> m_Items = new List<UIListItem>();
	public IReadOnlyList<UIListItem> Items { get { return m_Items; } }
	public UIListItem SelectedItem { get; private set; }
	public float ScrollPosition { get { return 0f; } }

	public UIListItem CreateItem(GameObject prefab) { return CreateItem(prefab, null); }
	public UIListItem CreateItem(GameObject prefab, string text)
	{
		GameObject go = (GameObject)Instantiate(prefab);
		go.transform.parent = transform;
		go.transform.position = transform.position + transform.right * (m_Items.Count * (1f + itemSpacing));
		UIListItem item = go.GetComponent<UIListItem>() ?? go.AddComponent<UIListItem>();
		m_Items.Add(item);
		return item;
	}

	public void RemoveItem(UIListItem item, bool destroy)
	{
		m_Items.Remove(item);
		if (SelectedItem == item) SelectedItem = null;
		if (destroy) Destroy(item.gameObject);
	}

	public void ClearList(bool destroy)
	{
		foreach (UIListItem item in m_Items.ToArray()) RemoveItem(item, destroy);
	}

	/// <summary>Host side: the player taps the item at index.</summary>
	public void Select(int index)
	{
		SelectedItem = m_Items[index];
		if (scriptWithMethodToInvoke != null)
			scriptWithMethodToInvoke.GetType().GetMethod(methodToInvokeOnSelect,
				System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)
				?.Invoke(scriptWithMethodToInvoke, null);
	}
}

public class PackedSprite : MonoBehaviour
{
	/// <summary>The animation playing, for the host's screen record.</summary>
	public string PlayingAnim { get; private set; }
	public void PlayAnim(string name) { PlayingAnim = name; }
}
