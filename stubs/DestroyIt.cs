// Stand-in for the helpers of the destruction asset that BulbFlash calls (DestroyIt): an object's
// tags, held on it by a TagHolder component, the PoweredTag marker, and the two removal extensions.
using System.Collections.Generic;
using UnityEngine;

namespace DestroyIt
{
	public enum Tag { Powered }

	public class TagHolder : Component
	{
		public List<Tag> tags;
	}

	public class PoweredTag : Component { }

	public static class GameObjectExtensions
	{
		public static void RemoveTag (this GameObject go, Tag tag)
		{
			TagHolder holder = go.GetComponent<TagHolder> ();
			if (holder && holder.tags.Remove (tag))
				Debug.Log (go.name + ": tag " + tag + " removed");
		}

		public static void RemoveComponent<T> (this GameObject go) where T : Component
		{
			T component = go.GetComponent<T> ();
			if (component)
				Object.Destroy (component);
		}
	}
}
