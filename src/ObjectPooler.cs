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
		for (int i = 0; i < this.pooledObjects.Count; i++)
		{
			if (!this.pooledObjects[i].activeInHierarchy && this.pooledObjects[i].tag == tag)
			{
				return this.pooledObjects[i];
			}
		}
		foreach (ObjectPooler.ObjectPoolItem current in this.itemsToPool)
		{
			if (current.objectToPool.tag == tag && current.shouldExpand)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(current.objectToPool);
				if (parent != null)
				{
					gameObject.transform.SetParent(parent, false);
				}
				else
				{
					gameObject.transform.SetParent(base.transform, false);
				}
				gameObject.SetActive(false);
				this.pooledObjects.Add(gameObject);
				return gameObject;
			}
		}
		return null;
	}
}
