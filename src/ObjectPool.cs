/*
 * Keeps inactive clones of one template for reuse: the constructor pre-makes `capacity` clones,
 * GetOne hands out the oldest spare or makes a new clone when none is left, and users return
 * objects through RecycleObject.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class ObjectPool {
	private GameObject template;
	public List<Object> unusedObjects;
	public ObjectPool(GameObject template, int capacity) {
		this.template = template;
		// Typed as Object so subclasses can cast what GetOne returns.
		unusedObjects = new List<Object>(capacity);
		for (int i = 0; i < capacity; i++) {
			GameObject go = Clone(template);
			unusedObjects.Add(go);
		}
	}
	private GameObject Clone(GameObject original) {
		GameObject go = GameObject.Instantiate(template, Vector3.zero, Quaternion.identity) as GameObject;
		go.SetActive(false);
		go.layer = original.layer;
		// Clones share the template's layer and parent, so they appear in the same part of the
		// hierarchy.
		go.transform.parent = original.transform.parent;
		return go;
	}
	public void RecycleObject(GameObject obj)
	{
		// Null returns are ignored; the caller must deactivate the object itself.
		if (obj != null) {
			unusedObjects.Add(obj);
		}
	}
	protected Object GetOne() {
		Object one = null;
		if(unusedObjects.Count > 0) {
		one = unusedObjects[0];
		unusedObjects.RemoveAt(0);
		} else {
		one = Clone(template);
		}
		return one;
	}

}
