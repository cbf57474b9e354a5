/*
 * Keeps a capped pool of TapEnemy objects under this transform and switches them on at requested
 * positions. The arrays sp1, sp2, scales, radius, centers and rate are all indexed by type, so
 * type must be valid in every one of them (three entries by default). The first GetInstance reuses
 * an inactive enemy and retypes it only when its type differs. It instantiates a new one only when
 * none is free and the pool is under maxCount; otherwise the request is dropped. The tagged
 * overload never reuses and always instantiates, again only while under maxCount.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EnemyPool : MonoBehaviour
{
	public GameObject prefab;

	public int maxCount = 20;

	List<TapEnemy> pooledObjectList = new List<TapEnemy>();

	[SerializeField]
	Sprite[] sp1;

	[SerializeField]
	Sprite[] sp2;

	[SerializeField]
	float[] scales = new float[] { 100,150,150 };

	[SerializeField]
	float[] radius = new float[]{ 50,30,40 };

	[SerializeField]
	Vector2[] centers = new Vector2[] { new Vector2 (0,-10), new Vector2 (0,-45), new Vector2 (0,-30) };

	[SerializeField]
	int[] rate = new int[]{5,3,2};

	public int GetActiveCount()
	{
		return pooledObjectList.Count(c => c.gameObject.activeSelf);
	}

	public void GetInstance(int type,float x,float yz)
	{
		// Drops entries whose objects were destroyed, which Unity's overloaded == reports as null.
		pooledObjectList.RemoveAll(obj => obj == null);

		foreach (TapEnemy o in pooledObjectList)
		{
			if (o.gameObject.activeSelf == false)
			{
				if(o.type != type){
					o.ChangeType(type,centers[type],radius[type],sp1[type],sp2[type],rate[type],scales[type]);
				}

				GameObject go = o.gameObject;
				// The single yz argument is passed as both the second and third coordinate.
				go.transform.positionXYZ(x,yz,yz);
				go.SetActive(true);
				return;
			}
		}

		if (pooledObjectList.Count < maxCount)
		{
			GameObject newObj = Instantiate(prefab) as GameObject;

			TapEnemy obj = newObj.GetComponent<TapEnemy>();
			obj.ChangeType(type,centers[type],radius[type],sp1[type],sp2[type],rate[type],scales[type]);
			newObj.transform.parent = transform;
			newObj.transform.setScaleXY(1.0f);
			newObj.transform.positionXYZ(x,yz,yz);
			newObj.SetActive(true);
			pooledObjectList.Add(obj);
		}
	}

	public void GetInstance(int type, string tag, float x,float yz)
	{
		pooledObjectList.RemoveAll(obj => obj == null);

		if (pooledObjectList.Count < maxCount)
		{
			GameObject newObj = Instantiate(prefab) as GameObject;
			
			TapEnemy obj = newObj.GetComponent<TapEnemy>();
			obj.ChangeType(type,centers[type],radius[type],sp1[type],sp2[type],rate[type],scales[type]);
			newObj.transform.parent = transform;
			newObj.tag = tag;
			newObj.transform.setScaleXY(1.0f);
			newObj.transform.positionXYZ(x,yz,yz);
			newObj.SetActive(true);
			pooledObjectList.Add(obj);
		}
	}


}
