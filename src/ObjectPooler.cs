/*
 * Hands out inactive game objects by tag, reusing pooled ones first and instantiating copies of
 * configured prefabs that allow expansion. The static sharedInstance is set in Awake, but the list
 * is created in Start, so calls must come after Start has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ObjectPooler : MonoBehaviour
{
	[Serializable]
	public class ObjectPoolItem
	{
		public int amountToPool;

		public GameObject objectToPool;

		public bool shouldExpand;
	}

	public static ObjectPooler sharedInstance;

	public List<ObjectPooler.ObjectPoolItem> itemsToPool;

	public List<GameObject> pooledObjects;

	private void Awake()
	{
		ObjectPooler.sharedInstance = this;
	}

	private void Start()
	{
		this.pooledObjects = new List<GameObject>();
	}

	public GameObject GetPooledObject(string tag, Transform parent = null)
	{
		// Returns the first inactive object with the tag; objects the caller has activated stay in
		// the list but are skipped.
		for (int i = 0; i < this.pooledObjects.Count; i++)
		{
			if (!this.pooledObjects[i].activeInHierarchy && this.pooledObjects[i].tag == tag)
			{
				return this.pooledObjects[i];
			}
		}
		foreach (ObjectPooler.ObjectPoolItem item in this.itemsToPool)
		{
			// The first expandable item in list order whose prefab tag matches is used.
			if (item.objectToPool.tag == tag && item.shouldExpand)
			{
				GameObject pooledObject = UnityEngine.Object.Instantiate<GameObject>(item.objectToPool);
				// The parent argument applies only to new copies; reused objects keep their
				// current parent.
				if (parent != null)
				{
					pooledObject.transform.SetParent(parent, false);
				}
				else
				{
					pooledObject.transform.SetParent(base.transform, false);
				}
				// New copies come back inactive, like reused ones, so the caller activates them.
				pooledObject.SetActive(false);
				this.pooledObjects.Add(pooledObject);
				return pooledObject;
			}
		}
		// Null when nothing free has the tag and no expandable prefab matches.
		return null;
	}
}
